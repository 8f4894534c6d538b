using System.Windows;
using ObsaLia.Counter.Services;
using ObsaLia.Counter.Views;

namespace ObsaLia.Counter;

public partial class App : Application
{
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        // Dispatcher exceptions are shown and marked handled, so the app keeps running; exceptions
        // from other threads are not caught here.
        DispatcherUnhandledException += OnUnhandledException;
        ShowSignIn();
    }

    /// <summary>
    /// Show the sign-in window — at startup and again when signing out (counter §10.7). When the
    /// user signs in, the register window opens and the sign-in window closes.
    /// </summary>
    public void ShowSignIn(string? message = null)
    {
        var login = new LoginWindow(message);
        login.SignedIn += OnSignedIn;
        // Exit only when the user closes this window themselves — not after a successful sign-in,
        // where SignedIn completes asynchronously (master data, setup) and would shut the app down.
        login.Closed += (_, _) => { if (!login.IsSignedIn) Shutdown(); };
        login.Show();
    }

    /// <summary>
    /// This is async void as an event handler, and every early return leaves the sign-in window
    /// open and reset.
    /// </summary>
    private async void OnSignedIn(LoginWindow login, CounterSession session)
    {
        // One-time counter setup per company on this machine.
        if (!session.Settings.IsCounterSetUp(session.Login.CompanyId) || session.Branch is null || session.Warehouse is null)
        {
            var setup = new SetupWindow(session) { Owner = login };
            if (setup.ShowDialog() != true) { login.ResetAfterCancelledSetup(); return; }
        }

        login.SetBusy("Loading items and customers…");
        var loadError = await session.LoadMasterDataAsync();
        if (loadError is not null) { login.ResetAfterCancelledSetup(loadError); return; }

        // The walk-in customer is checked only after master data has loaded, and setup is followed
        // by a reload so the newly chosen id can be resolved.
        if (!session.CustomersById.ContainsKey(session.Settings.WalkInCustomerId))
        {
            // The saved walk-in customer is gone (removed or deleted in the back office) — ask again.
            var setup = new SetupWindow(session) { Owner = login };
            if (setup.ShowDialog() != true) { login.ResetAfterCancelledSetup(); return; }
            loadError = await session.LoadMasterDataAsync();
            if (loadError is not null) { login.ResetAfterCancelledSetup(loadError); return; }
        }

        // The main window opens before the sign-in window closes, so at least one window stays
        // open and shutdown does not trigger.
        new MainWindow(session).Show();
        login.CloseSignedIn();
    }

    private void OnUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
        MessageBox.Show(e.Exception.Message, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Error);
        e.Handled = true;
    }
}
