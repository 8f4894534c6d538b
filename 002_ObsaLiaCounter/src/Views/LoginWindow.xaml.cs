/*
 * Runs the counter's sign-in window, which has two modes: email and password against a server
 * address, or a PIN chosen from the users of a paired device. The constructor restores the saved
 * email and server and, once loaded, opens PIN mode when a device is paired and email mode
 * otherwise. Both paths lock the form with SetBusy, call ApiClient, and on failure unlock it with
 * ResetAfterCancelledSetup. On success they raise SignedIn with a new CounterSession and leave the
 * form locked. _pinMode decides which status text ShowStatus writes to, so each mode sets it
 * before showing any message.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using ObsaLia.Counter.Services;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.PosModels;
using System.Windows;
using System.Windows.Input;

namespace ObsaLia.Counter.Views;

public partial class LoginWindow : Window
{
    /// <summary>
    /// Loaded once per window and shared by both modes; each sign-in path and the PIN-device
    /// cleanup change it and call Save.
    /// </summary>
    private readonly ClientSettings _settings = ClientSettings.Load();
    private bool _pinMode;
    /// <summary>
    /// Set by SetBusy and cleared by ResetAfterCancelledSetup; while set, keypad presses and the
    /// auto-sign-in on a fourth digit are ignored.
    /// </summary>
    private bool _busy;

    public event Action<LoginWindow, CounterSession>? SignedIn;
    public bool IsSignedIn { get; private set; }

    private static string ClientUserAgent =>
        $"Fiscal Counter/{Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "1.0.0"} ({Environment.MachineName})";

    public LoginWindow(string? message = null)
    {
        InitializeComponent();

        EmailBox.Text = _settings.LastEmail ?? "";
        ServerBox.Text = _settings.ApiBaseUrl;
        UsePinButton.Visibility = _settings.HasPinDevice ? Visibility.Visible : Visibility.Collapsed;

        // The mode is picked on Loaded, so the async device lookup in PIN mode starts only after
        // the window's controls exist; the constructor's message is passed to whichever mode
        // opens.
        Loaded += async (_, _) =>
        {
            if (_settings.HasPinDevice)
                await ShowPinAsync(message);
            else
                ShowEmail(message);
        };
    }

    private void ShowEmail(string? message = null)
    {
        // Cleared before ShowStatus below, so the message goes to the email panel's StatusText.
        _pinMode = false;
        SignInButton.IsDefault = true;
        PinPanel.Visibility = Visibility.Collapsed;
        EmailPanel.Visibility = Visibility.Visible;
        SubtitleText.Text = "Sign in with your Fiscal email and password";
        if (!string.IsNullOrEmpty(message))
            ShowStatus(message, isError: true);
        // With a remembered email, the cursor goes straight to the password.
        if (string.IsNullOrEmpty(EmailBox.Text)) EmailBox.Focus();
        else PasswordBox.Focus();
    }

    private void UseEmail_Click(object sender, RoutedEventArgs e) => ShowEmail();

    private async void UsePin_Click(object sender, RoutedEventArgs e) => await ShowPinAsync();

    private async void SignIn_Click(object sender, RoutedEventArgs e)
    {
        var email = EmailBox.Text.Trim();
        var password = PasswordBox.Password;
        var serverUrl = ServerBox.Text.Trim();
        if (email.Length == 0 || password.Length == 0)
        {
            ShowStatus("Enter your email and password.", isError: true);
            return;
        }
        // Only an absolute URI passes; the server section is expanded so the bad field is visible.
        if (!Uri.TryCreate(serverUrl, UriKind.Absolute, out _))
        {
            ServerExpander.IsExpanded = true;
            ShowStatus("Enter a valid server address, e.g. https://api.example.com/", isError: true);
            return;
        }

        SetBusy("Signing in…");
        var api = new ApiClient(serverUrl);
        var response = await api.PostAsync<TenantLoginData>(
            "api/company/counter-login",
            new TenantLoginData { UserEmail = email, UserPassword = password, ClientUserAgent = ClientUserAgent });

        if (!response.Success || response.Data is null)
        {
            // Re-enables the form and shows the server's message, or a generic one when it is
            // empty.
            ResetAfterCancelledSetup(string.IsNullOrEmpty(response.Message) ? "Sign in failed." : response.Message);
            return;
        }

        // Settings are saved only after a successful login; the client's BaseUrl is stored, not
        // the raw typed text.
        _settings.LastEmail = email;
        _settings.ApiBaseUrl = api.BaseUrl;
        _settings.Save();

        api.SetSession(response.Data);
        PasswordBox.Clear();
        // The form stays busy after this; only ResetAfterCancelledSetup or CloseSignedIn end that
        // state.
        SignedIn?.Invoke(this, new CounterSession(_settings, api, response.Data));
    }

    // ---------- PIN mode ----------

    private async Task ShowPinAsync(string? message = null)
    {
        // Set first so every status message in this method lands in PinStatusText.
        _pinMode = true;
        SignInButton.IsDefault = false;
        EmailPanel.Visibility = Visibility.Collapsed;
        PinPanel.Visibility = Visibility.Visible;
        PinRetryButton.Visibility = Visibility.Collapsed;
        SubtitleText.Text = string.IsNullOrEmpty(_settings.PinBranchName)
            ? "Tap your name and type your PIN"
            : $"{_settings.PinBranchName} · tap your name and type your PIN";
        UsersList.ItemsSource = null;
        PinBox.Clear();

        var device = _settings.GetPinDevice();
        // No paired device: the stale pairing is cleared and saved, the PIN button hidden, and the
        // window falls back to email mode.
        if (device is null)
        {
            _settings.ClearPinDevice();
            _settings.Save();
            UsePinButton.Visibility = Visibility.Collapsed;
            ShowEmail("PIN sign-in must be set up again on this PC (Settings). Sign in with your email and password.");
            return;
        }

        ShowStatus("Loading…");
        var client = new ApiClient(_settings.ApiBaseUrl);
        var response = await client.SendAsDeviceAsync<CounterDeviceInfo>(
            HttpMethod.Get, "api/company/counter/device-info", device.Value);
        // While the request was running, the user may have switched to email mode; the result is
        // then dropped so it does not overwrite the email panel.
        if (!_pinMode) return; // user switched to email

        if (!response.Success || response.Data is null)
        {
            // A network failure keeps the pairing and offers Retry; any other failure clears the
            // pairing and falls back to email mode.
            if (response.ErrorDetails == "network")
            {
                ShowStatus(response.Message, isError: true);
                PinRetryButton.Visibility = Visibility.Visible;
                return;
            }
            _settings.ClearPinDevice();
            _settings.Save();
            UsePinButton.Visibility = Visibility.Collapsed;
            ShowEmail(string.IsNullOrEmpty(response.Message)
                ? "PIN sign-in is not available. Sign in with your email and password."
                : response.Message);
            return;
        }

        SubtitleText.Text = $"{response.Data.CompanyName} · {response.Data.BranchName}";
        UsersList.ItemsSource = response.Data.Users;
        // With no users, the window stays in PIN mode with an empty list and only the hint.
        if (response.Data.Users.Count == 0)
        {
            ShowStatus("Nobody has a PIN for this counter yet. Sign in with your email and password, then choose My PIN.");
            return;
        }
        ShowStatus(message ?? "", isError: message is not null);
        if (message is null) PinStatusText.Visibility = Visibility.Collapsed;
        // With one user, preselecting saves a tap; SelectionChanged then clears and focuses the
        // PIN box. Otherwise the list takes the focus.
        if (response.Data.Users.Count == 1) UsersList.SelectedIndex = 0;
        else UsersList.Focus();
    }

    private async void PinRetry_Click(object sender, RoutedEventArgs e) => await ShowPinAsync();

    private void UsersList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        if (UsersList.SelectedItem is null) return;
        PinBox.Clear();
        PinBox.Focus();
    }

    /// <summary>
    /// Blocks any typed text that is not all ASCII digits, so "7" passes while "a" is rejected.
    /// </summary>
    private void PinBox_PreviewTextInput(object sender, TextCompositionEventArgs e) =>
        e.Handled = !e.Text.All(char.IsAsciiDigit);

    private void Key_Click(object sender, RoutedEventArgs e)
    {
        // Caps the PIN at four digits; the button's Content is the digit it appends.
        if (_busy || PinBox.Password.Length >= 4) return;
        // Setting Password raises PasswordChanged, so the fourth keypad digit starts sign-in just
        // as typing does.
        PinBox.Password += (string)((System.Windows.Controls.Button)sender).Content;
    }

    private void ClearPin_Click(object sender, RoutedEventArgs e) => PinBox.Clear();

    private void BackPin_Click(object sender, RoutedEventArgs e)
    {
        // Drops the last digit, so "123" becomes "12"; an empty PIN is left alone.
        if (PinBox.Password.Length > 0)
            PinBox.Password = PinBox.Password[..^1];
    }

    private async void PinBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        // Auto-sign-in once a 4-digit PIN is entered.
        if (_busy || PinBox.Password.Length < 4) return;
        if (UsersList.SelectedItem is not CounterPinUser user)
        {
            ShowStatus("Tap your name first.", isError: true);
            PinBox.Clear();
            return;
        }
        await PinSignInAsync(user, PinBox.Password);
    }

    private async Task PinSignInAsync(CounterPinUser user, string pin)
    {
        // Checked again because the pairing may have been cleared since the list loaded;
        // ShowPinAsync then handles the missing device.
        var device = _settings.GetPinDevice();
        if (device is null)
        {
            await ShowPinAsync();
            return;
        }

        SetBusy($"Signing in {user.Name}…");
        var api = new ApiClient(_settings.ApiBaseUrl);
        var response = await api.SendAsDeviceAsync<TenantLoginData>(
            HttpMethod.Post, "api/company/counter/pin-login", device.Value,
            new PosPinLoginRequest { UserId = user.UserId, Pin = pin, ClientUserAgent = ClientUserAgent });

        if (!response.Success || response.Data is null)
        {
            ResetAfterCancelledSetup(string.IsNullOrEmpty(response.Message) ? "Sign in failed." : response.Message);
            return;
        }

        api.SetSession(response.Data);
        PinBox.Clear();
        SignedIn?.Invoke(this, new CounterSession(_settings, api, response.Data));
    }

    // ---------- shared ----------

    public void SetBusy(string message)
    {
        _busy = true;
        SignInButton.IsEnabled = false;
        // A chained assignment that disables all five inputs in both panels.
        PinBox.IsEnabled = UsersList.IsEnabled = EmailBox.IsEnabled = PasswordBox.IsEnabled = ServerBox.IsEnabled = false;
        ShowStatus(message);
    }

    /// <summary>Re-enables the form, optionally showing an error.</summary>
    public void ResetAfterCancelledSetup(string? error = null)
    {
        _busy = false;
        SignInButton.IsEnabled = true;
        PinBox.IsEnabled = UsersList.IsEnabled = EmailBox.IsEnabled = PasswordBox.IsEnabled = ServerBox.IsEnabled = true;
        if (error is not null) ShowStatus(error, isError: true);
        else (_pinMode ? PinStatusText : StatusText).Visibility = Visibility.Collapsed;
        if (_pinMode) { PinBox.Clear(); PinBox.Focus(); }
        else PasswordBox.Focus();
    }

    public void CloseSignedIn()
    {
        // Set before Close, so anything watching the close sees the window as signed in.
        IsSignedIn = true;
        Close();
    }

    private void ShowStatus(string message, bool isError = false)
    {
        // The current mode picks the target, so a call made before the mode flag changes writes to
        // the other panel.
        var target = _pinMode ? PinStatusText : StatusText;
        target.Text = message;
        target.Foreground = (System.Windows.Media.Brush)FindResource(isError ? "BrushDanger" : "BrushMuted");
        // An empty message hides the line instead of leaving a blank row.
        target.Visibility = string.IsNullOrEmpty(message) ? Visibility.Collapsed : Visibility.Visible;
    }
}
