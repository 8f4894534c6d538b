/*
 * Collects the account password and a new four-digit PIN entered twice, checks them locally, then
 * posts them to the counter API's my-pin endpoint. On load it asks that same endpoint whether a
 * PIN already exists and, if so, appends a note to the info text. After a successful save, if the
 * session does not flag this PC's PIN device as its own, it offers to pair the PC for the branch
 * in settings. The window closes with DialogResult true once the PIN is saved, whether pairing is
 * declined, succeeds or fails.
 */
using System.Windows;
using System.Windows.Input;
using ObsaLia.Counter.Services;
using ObsaLia.Models.CounterModels;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Lets the signed-in user choose or change their PIN. The current account password is asked
/// again to do it.
/// </summary>
public partial class MyPinWindow : Window
{
    private readonly CounterSession _session;

    public MyPinWindow(CounterSession session)
    {
        InitializeComponent();
        _session = session;
        Loaded += async (_, _) =>
        {
            PasswordBox.Focus();
            // A failed lookup is ignored, so the note only appears when the call succeeds and
            // returns true.
            var existing = await _session.Api.GetAsync<bool>("api/counter/my-pin");
            if (existing.Success && existing.Data)
                InfoText.Text += " You already have a PIN: setting a new one replaces it.";
        };
    }

    private void Digits_PreviewTextInput(object sender, TextCompositionEventArgs e) =>
        // Accept ASCII digits, nothing else.
        e.Handled = !e.Text.All(char.IsAsciiDigit);

    private async void Save_Click(object sender, RoutedEventArgs e)
    {
        if (PasswordBox.Password.Length == 0)
        {
            ShowError("Enter your account password.");
            return;
        }
        // Digits are checked again here, since pasted text and spaces pass the typing filter above.
        if (PinBox.Password.Length != 4 || !PinBox.Password.All(char.IsAsciiDigit))
        {
            ShowError("The PIN must be exactly 4 digits.");
            return;
        }
        if (PinBox.Password != PinAgainBox.Password)
        {
            ShowError("The two PINs are not the same.");
            return;
        }

        // Disabled during the await so a second click cannot post the PIN twice; it is re-enabled
        // before the result is checked, so the clerk can retry after an error.
        SaveButton.IsEnabled = false;
        var result = await _session.Api.PostAsync<bool>("api/counter/my-pin", new CounterSetPinRequest
        {
            Password = PasswordBox.Password,
            Pin = PinBox.Password
        });
        SaveButton.IsEnabled = true;
        if (!result.Success)
        {
            // The server's message is shown as is, for example when the password is wrong.
            ShowError(result.Message);
            return;
        }

        if (_session.PinDeviceIsOurs)
        {
            MessageBox.Show(this, "Your PIN is set. Next time, tap your name on the sign-in screen and type it.",
                "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Information);
            DialogResult = true;
            return;
        }

        // The PIN is set, but this PC does not take PIN sign-in yet: offer to turn it on.
        var follow = MessageBox.Show(this,
            "Your PIN is set.\n\n" +
            "This PC is not set up for PIN sign-in yet, so the sign-in screen still asks for email " +
            $"and password. Turn on PIN sign-in for this PC now ({_session.Branch?.BranchName})?",
            "Fiscal Counter", MessageBoxButton.YesNo, MessageBoxImage.Question);
        if (follow == MessageBoxResult.Yes)
        {
            SaveButton.IsEnabled = false;
            // A null return means pairing succeeded; any other value is the error text shown
            // below.
            var pairError = await _session.PairThisPcAsync(_session.Settings.BranchId);
            SaveButton.IsEnabled = true;
            MessageBox.Show(this,
                pairError == null
                    ? "PIN sign-in is on for this PC. Next time, tap your name on the sign-in screen and type your PIN."
                    : "PIN sign-in could not be turned on:\n\n" + pairError + "\n\nYou can turn it on later in Settings.",
                "Fiscal Counter", MessageBoxButton.OK,
                pairError == null ? MessageBoxImage.Information : MessageBoxImage.Warning);
        }
        // Reached whether or not pairing was accepted or worked, because the PIN itself is already
        // saved.
        DialogResult = true;
    }

    private void ShowError(string message)
    {
        StatusText.Text = message;
        StatusText.Visibility = Visibility.Visible;
    }
}
