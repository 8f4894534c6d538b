/*
 * Runs the cashier's sale screen. Keyboard shortcuts, a scan box and grid events feed a
 * SalesViewModel that holds the lines; posts and estimates go through the session's API, and owned
 * modal dialogs handle search, customers, returns, reports and settings. Typed characters are
 * steered into the scan box, and a code is tried first as an exact item, then as a weighing-scale
 * label, and last through the item search dialog. Posting, saving an estimate and refreshing all
 * check and set _busy, so one request at a time. Expiry, sign-out and closing meet in Leave and
 * the closing overrides, which use _leaving and _sessionEnded so only one sign-in window appears
 * and a late reply is ignored.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Counter.Services;
using ObsaLia.Counter.ViewModels;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// Shared session: API client, settings, preferences and the cached items, customers and stock
    /// that every lookup here reads.
    /// </summary>
    private readonly CounterSession _session;
    /// <summary>
    /// Holds the lines, customer, tendered amount and totals; it is the DataContext, so the XAML
    /// bindings read it directly.
    /// </summary>
    private readonly SalesViewModel _sale;
    private readonly PrintService _print;
    /// <summary>
    /// Set while a post, an estimate save or a refresh awaits the server. Each of those returns
    /// early while it is set, and so does the return dialog, so a second F11, F12 or click cannot
    /// send a second request.
    /// </summary>
    private bool _busy;
    /// <summary>
    /// Set once by Leave. It stops a second sign-in window, lets OnClosing skip the unposted-sale
    /// question and makes OnClosed skip its own logout and shutdown.
    /// </summary>
    private bool _leaving;
    /// <summary>
    /// Set when the API reports an expired session. A post or estimate whose reply arrives after
    /// that stops before it clears the screen or deducts stock.
    /// </summary>
    private bool _sessionEnded;

    public MainWindow(CounterSession session)
    {
        InitializeComponent();

        _session = session;
        _sale = new SalesViewModel(session);
        _print = new PrintService(session);
        DataContext = _sale;
        // Removed again in Leave, so a window that has handed over to sign-in no longer reacts to
        // expiry.
        _session.Api.SessionExpired += OnSessionExpired;

        UpdateHeader();
        UpdatePostButtons();

        // F-key shortcuts: work wherever the keyboard focus is.
        AddShortcut(Key.F2, ModifierKeys.None, () => OpenItemSearch(ScanBox.Text));
        AddShortcut(Key.F3, ModifierKeys.None, ChooseCustomer);
        AddShortcut(Key.F4, ModifierKeys.None, () => { TenderedBox.Focus(); TenderedBox.SelectAll(); });
        // An async lambda passed as an Action runs as async void; the methods it calls guard
        // themselves with _busy.
        AddShortcut(Key.F5, ModifierKeys.None, async () => await RefreshDataAsync());
        AddShortcut(Key.F6, ModifierKeys.None, () => ShowItemInfo(ItemInfoWindow.Page.History));
        // A KeyBinding compares modifiers exactly, so Shift+F6 needs its own binding beside plain
        // F6.
        AddShortcut(Key.F6, ModifierKeys.Shift, () => ShowItemInfo(ItemInfoWindow.Page.Stock));
        AddShortcut(Key.F7, ModifierKeys.None, ShowTodaySales);
        AddShortcut(Key.F8, ModifierKeys.None, async () => await ShowReturnAsync());
        AddShortcut(Key.F9, ModifierKeys.None, ShowReports);
        AddShortcut(Key.F11, ModifierKeys.None, async () => await PostAsync(false));
        // F12 prints only when PrintAfterPost is on, and F11 always posts without printing,
        // matching the two buttons set up in UpdatePostButtons.
        AddShortcut(Key.F12, ModifierKeys.None, async () => await PostAsync(_session.Settings.PrintAfterPost));
        AddShortcut(Key.N, ModifierKeys.Control, ConfirmNewSale);
        AddShortcut(Key.E, ModifierKeys.Control, async () => await SaveEstimateAsync());

        // Focus is given once the window is loaded, so the first scan lands in the box without a
        // click.
        Loaded += (_, _) => FocusScan();

        // Scan-first cashier window: a barcode scanner works wherever focus is (an untouched
        // window, a grid row, the refresh button), so any character typed anywhere outside a
        // text box belongs in the scan box.
        PreviewTextInput += RedirectToScan;
    }

    /// <summary>
    /// Runs in the window's tunnelling preview phase, so it sees each character before the focused
    /// control does.
    /// </summary>
    private void RedirectToScan(object sender, TextCompositionEventArgs e)
    {
        // Text typed into any editable box stays there. Control characters, such as a scanner's
        // trailing carriage return, are left alone so the box's KeyDown still sees Enter.
        if (Keyboard.FocusedElement is System.Windows.Controls.TextBox or System.Windows.Controls.ComboBox or System.Windows.Controls.PasswordBox
            || string.IsNullOrEmpty(e.Text) || char.IsControl(e.Text[0]))
        {
            return;
        }

        ScanBox.Focus();
        // Focus went to the box before the character is placed. SelectedText replaces any
        // selection, so after FocusScan's select-all the first new character overwrites a leftover
        // code.
        ScanBox.SelectedText = e.Text;
        // The caret moves to the end so each following character of the scan is appended.
        ScanBox.CaretIndex = ScanBox.Text.Length;
        // Handled stops the character from also reaching the control that had focus.
        e.Handled = true;
    }

    /// <summary>
    /// RelayCommand wraps the plain delegate so it can serve as the KeyBinding's command.
    /// </summary>
    private void AddShortcut(Key key, ModifierKeys modifiers, Action action)
        => InputBindings.Add(new KeyBinding(new RelayCommand(action), key, modifiers));

    // ====================================================================================
    // Header and status
    // ====================================================================================

    private void UpdateHeader()
    {
        CompanyText.Text = _session.Login.CompanyName;
        // Branch and Warehouse may be null; the interpolation then shows an empty part between the
        // separators.
        CounterText.Text = $"{_session.Branch?.BranchName} · {_session.Warehouse?.WarehouseName} · {_session.Login.UserName}";
        // N0 groups thousands, so 12345 items shows as 12,345 in an English culture. The load time
        // is kept in UTC and shown as local hours and minutes.
        DataText.Text = $"{_session.Data.Items.Count:N0} items · {_session.Data.Customers.Count:N0} customers · " +
                        $"loaded {_session.Data.LoadedAtUtc.ToLocalTime():HH:mm}";
    }

    private void UpdatePostButtons()
    {
        // The main button mentions printing only when both the post-print preference and printing
        // are on. Only then does the separate post-only button appear; otherwise the main button
        // already posts without printing.
        var printing = _session.Settings.PrintAfterPost && _session.Settings.PrintingOn;
        PostPrintButton.Content = printing ? "Post and print (F12)" : "Post (F12)";
        PostOnlyButton.Visibility = printing ? Visibility.Visible : Visibility.Collapsed;
    }

    private void SetStatus(string text, bool isError = false)
    {
        StatusText.Text = text;
        // The colour comes from the window's resources by key: a danger brush for errors, a muted
        // one otherwise.
        StatusText.Foreground = FindResource(isError ? "BrushDanger" : "BrushMuted") as System.Windows.Media.Brush;
    }

    private void FocusScan()
    {
        ScanBox.Focus();
        ScanBox.SelectAll();
    }

    // ====================================================================================
    // Scanner and search
    // ====================================================================================

    private void ScanBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Trimmed once and used by both the plus/minus test and the Enter handling below.
        var code = ScanBox.Text.Trim();
        // Plus and minus adjust a quantity only while the box is empty. With text in it they fall
        // through and are typed normally, so a code containing '-' still reaches the box.
        if (code.Length == 0
            && e.Key is Key.Add or Key.OemPlus or Key.Subtract or Key.OemMinus) // Num + / Num -
        {
            // The target is the selected grid line, or the last line when nothing is selected.
            var line = LinesGrid.SelectedItem as SaleLineViewModel ?? _sale.Lines.LastOrDefault();

            if (line is not null)
            {
                var step = e.Key is Key.Add or Key.OemPlus ? 1 : -1;
                // A step that would leave zero or less is ignored. A qty of 1 cannot go down, and
                // 0.5 cannot either, since 0.5 - 1 is negative; removing a line takes Delete or
                // its remove button.
                if (line.Qty + step > 0)
                {
                    line.Qty += step;
                }
            }
            // Handled even when there is no line, so the sign is never typed into the empty box.
            e.Handled = true;
            return;
        }

        if (e.Key == Key.Down && _sale.Lines.Count > 0) // last line -> grid
        {
            LinesGrid.SelectedIndex = _sale.Lines.Count - 1;
            LinesGrid.Focus();
            e.Handled = true;
            return;
        }

        // Any other key is left to the text box as normal typing.
        if (e.Key != Key.Enter)
        {
            return;
        }

        // Enter is consumed even on an empty box, so nothing else acts on it.
        e.Handled = true;
        if (code.Length == 0)
        {
            return;
        }

        // "3*code" - quantity prefix.
        var qty = 1m;
        // "3*12345" gives qty 3 and code "12345", and "2.5*12345" gives 2.5, parsed in the current
        // culture. star > 0 means a leading '*' is no prefix. A zero or non-numeric prefix, as in
        // "0*12345", leaves the whole text as the code.
        var star = code.IndexOf('*');
        if (star > 0 && decimal.TryParse(code[..star], out var prefix) && prefix > 0)
        {
            qty = prefix;
            code = code[(star + 1)..].Trim();
        }

        // An exact match supplies both the item and the unit it is sold in, so that unit is used
        // rather than the base unit.
        if (_session.FindExact(code) is { } item)
        {
            AddLine(item.Item, item.UnitId, qty);
            ScanBox.Clear();
            return;
        }

        // Weighing-scale barcode: prefix + item code + value (weight or price).
        if (ScaleBarcode.TryParse(code, _session.Settings, out var label))
        {
            // Only reached when no exact code matched, so an item code that happens to look like a
            // scale label is still sold as an item.
            AddScaleLine(label);
            ScanBox.Clear();
            return;
        }

        // Nothing matched: the search dialog opens with the leftover code, and the prefix qty
        // travels with it.
        OpenItemSearch(code, qty);
    }

    /// <summary>
    /// A scale label: re-price the item by what the scale weighed, or enter the weight/litres when
    /// the barcode value is the weight itself.
    /// </summary>
    private void AddScaleLine(ScaleBarcode.Label label)
    {
        // Scale labels carry their own item code, looked up through FindScaleItem rather than
        // FindExact.
        var item = _session.FindScaleItem(label.ItemCode);
        if (item is null)
        {
            SetStatus($"Scale label: no item with code {label.ItemCode}.", true);
            return;
        }

        // A zero or negative label value is refused, and the message names price or weight to
        // match the setting.
        if (label.Value <= 0)
        {
            SetStatus($"Scale label for {item.ItemName} has no {(_session.Settings.ScaleValueIsPrice ? "price" : "weight")}.", true);
            return;
        }

        if (!_session.Settings.ScaleValueIsPrice)
        {
            // Here the label value is the weight or litres itself and becomes the qty in the base
            // unit; merge is off, as in the price case below.
            AddLine(item, item.BaseUnitId, label.Value, merge: false);
            return;
        }

        // The grid reprices from a qty typed into it, so add the line first (its row price is
        // the rate the customer's invoice would use), then turn the label price into a quantity.
        var added = _sale.AddItem(item, item.BaseUnitId, 1m, merge: false);
        var rate = added.Total;
        // An item with no price cannot turn a label price into a qty (it would divide by zero), so
        // the line just added is taken out again.
        if (rate <= 0)
        {
            _sale.RemoveLine(added);
            SetStatus($"{item.ItemName} has no price, so the label price cannot be turned into a quantity.", true);
            return;
        }

        // A label worth 12.50 on an item at 5.00 per unit gives 12.50 / 5.00 = 2.5. At 3.00 it
        // gives 4.1666…, rounded to 4.167, so the line total can differ from the label by a
        // fraction.
        added.Qty = Math.Round(label.Value / rate, 3);
        LinesGrid.SelectedItem = added;
        LinesGrid.ScrollIntoView(added);
        // The status turns red only when the line is short and the preference forbids negative
        // stock.
        SetStatus($"{added.ItemName} × {added.Qty:0.###} (label {label.Value:N2})",
            added.IsShort && !_session.Preference.AllowNegativeStock);
    }

    private void Search_Click(object sender, RoutedEventArgs e) => OpenItemSearch(ScanBox.Text);

    private void OpenItemSearch(string text, decimal qty = 1)
    {
        // The F2 shortcut still fires while a post or estimate has the window disabled; a line
        // added then would not be in the request.
        if (!IsEnabled)
        {
            return;
        }

        // Same prefix rule as the scan box, for F2 and the Search button, which pass the raw text.
        // From ScanBox_KeyDown the prefix is already stripped and the qty arrives as the argument.
        var star = text.IndexOf('*');
        if (star > 0 && decimal.TryParse(text[..star], out var prefix) && prefix > 0)
        {
            qty = prefix;
            text = text[(star + 1)..];
        }

        var search = new ItemSearchWindow(_session, text.Trim(), _sale.Customer) { Owner = this };
        if (search.ShowDialog() == true && search.SelectedItem is not null)
        {
            // A pick from search is added in its base unit, unlike a scanned code, which carries
            // its own unit.
            AddLine(search.SelectedItem, search.SelectedItem.BaseUnitId, qty);
            // The box is cleared only on a pick; after a cancel the typed text stays for another
            // try.
            ScanBox.Clear();
        }

        FocusScan();
    }

    private void AddLine(Item item, int unitId, decimal qty, bool merge = true)
    {
        var line = _sale.AddItem(item, unitId, qty, merge);
        LinesGrid.SelectedItem = line;
        LinesGrid.ScrollIntoView(line);
        // Short stock only changes the message and its colour; the line is added either way.
        var shortStock = line.IsShort && !_session.Preference.AllowNegativeStock;
        SetStatus(shortStock
            ? $"Not enough stock of {line.ItemName}: {line.OnHand:0.##} in hand."
            : $"{line.ItemName} × {line.Qty:0.###}",
            shortStock);
    }

    private void ShowItemInfo(ItemInfoWindow.Page page)
    {
        // Same target rule as plus/minus: the selected line, else the last one.
        var line = LinesGrid.SelectedItem as SaleLineViewModel ?? _sale.Lines.LastOrDefault();
        if (line is null)
        {
            SetStatus("Add or select a line first.", true);
            return;
        }

        new ItemInfoWindow(_session, line.Item, _sale.Customer, page) { Owner = this }.ShowDialog();
        FocusScan();
    }

    private void ItemHistory_Click(object sender, RoutedEventArgs e) => ShowItemInfo(ItemInfoWindow.Page.History);
    private void ItemStock_Click(object sender, RoutedEventArgs e) => ShowItemInfo(ItemInfoWindow.Page.Stock);

    private void RemoveLine_Click(object sender, RoutedEventArgs e)
    {
        // The remove button sits inside a row, so its DataContext is that row's line.
        if ((sender as FrameworkElement)?.DataContext is SaleLineViewModel line)
        {
            _sale.RemoveLine(line);
        }
        FocusScan();
    }

    private void LinesGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Keys aimed at an editor (the qty box, the unit dropdown) are not removal commands.
        var editing = e.OriginalSource is System.Windows.Controls.TextBox or System.Windows.Controls.ComboBox;

        if (e.Key == Key.Delete && !editing && LinesGrid.SelectedItem is SaleLineViewModel line)
        {
            // The index is read before removal so the selection can stay at the same place.
            var index = LinesGrid.SelectedIndex;
            _sale.RemoveLine(line);
            if (_sale.Lines.Count > 0)
            {
                // Selection moves to the row that took the removed one's place, or to the new last
                // row. Removing index 3 of 4 rows leaves 3 and selects index 2.
                LinesGrid.SelectedIndex = Math.Min(index, _sale.Lines.Count - 1);
            }
            else
            {
                // With the grid empty, focus goes back to scanning.
                FocusScan();
            }
            e.Handled = true;
        }
        else if (e.Key == Key.Escape && !editing)
        {
            // Escape outside an editor hands the keyboard back to the scan box.
            FocusScan();
            e.Handled = true;
        }
    }

    // ====================================================================================
    // Header buttons
    // ====================================================================================

    private void Customer_Click(object sender, RoutedEventArgs e) => ChooseCustomer();

    private void ChooseCustomer()
    {
        var search = new CustomerSearchWindow(_session) { Owner = this };
        if (search.ShowDialog() == true && search.SelectedCustomer is not null)
        {
            // The status shows the view model's text for the new customer.
            _sale.SetCustomer(search.SelectedCustomer);
            SetStatus("Customer: " + _sale.CustomerText);
        }
        FocusScan();
    }

    private void WalkIn_Click(object sender, RoutedEventArgs e)
    {
        // GetValueOrDefault yields null when the configured walk-in id is not in the cached
        // customers, so SetCustomer then receives null.
        _sale.SetCustomer(_session.CustomersById.GetValueOrDefault(_session.Settings.WalkInCustomerId));
        FocusScan();
    }

    private void TenderedBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            // Make the pending text update the bindings before posting.
            TenderedBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty)?.UpdateSource();
            // Handled so the Enter does nothing more; posting stays with F11, F12 or the buttons.
            e.Handled = true;
        }
    }

    // ====================================================================================
    // Post, new sale, refresh
    // ====================================================================================

    private async void PostPrint_Click(object sender, RoutedEventArgs e) => await PostAsync(_session.Settings.PrintAfterPost);
    private async void PostOnly_Click(object sender, RoutedEventArgs e) => await PostAsync(false);

    private async Task PostAsync(bool print)
    {
        // A post, estimate or refresh already in flight makes this a no-op.
        if (_busy)
        {
            return;
        }

        // Commit any cell being edited and any pending text box value.
        LinesGrid.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Cell, true);
        // A focused text box such as the tendered amount may still hold text its binding has not
        // read; this pushes it in.
        if (Keyboard.FocusedElement is System.Windows.Controls.TextBox focused)
        {
            focused.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty)?.UpdateSource();
        }
        // Totals are recomputed after the commits, so validation and the request both use the
        // final numbers.
        _sale.Recalculate();

        // Validate returns a message for the first problem it finds, or null when the sale can
        // post.
        if (_sale.Validate() is { } problem)
        {
            SetStatus(problem, isError: true);
            MessageBox.Show(this, problem, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        _busy = true;
        // Disabling the window blocks mouse input while the request is out; shortcuts check _busy
        // or IsEnabled themselves.
        IsEnabled = false;
        SetStatus("Posting…");

        try
        {
            // The request is built from the lines as they are now, before the await, so later
            // edits cannot change what was sent.
            var request = _sale.BuildRequest();
            var response = await _session.Api.PostAsync<CounterPostResult>("api/counter/invoice", request);
            if (_sessionEnded)
            {
                return; // the sign-in window has taken over; do not mark a sale as posted
            }
            // On any failure the lines stay on screen for another attempt.
            if (!response.Success || response.Data is null)
            {
                // Only a failure the API marks as "network" gets the retry advice; any other
                // failure is shown as a refusal.
                var text = response.ErrorDetails == "network"
                    ? $"{response.Message}\n\nThe sale is still on screen. Post it again when the connection is back: " +
                      "if the server already saved it, the same invoice is returned and nothing is posted twice."
                    : $"The sale was not posted.\n\n{response.Message}";
                SetStatus(response.Message, isError: true);
                MessageBox.Show(this, text, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var posted = response.Data;
            // Tendered counts only for a cash sale; otherwise 0 hides the change and goes to the
            // printer as 0.
            var tendered = _sale.IsCash ? _sale.Tendered : 0m;

            // The server returns the same invoice when the post is replayed; never deduct twice.
            if (!posted.IsDuplicate)
            {
                // Keep the cached picture of the warehouse in step with what this sale took out.
                foreach (var sold in _sale.Lines.Where(l => l.TracksStock))
                {
                    // Only stock-tracked lines are deducted, in base units, so a line sold in a
                    // larger unit takes off its converted qty.
                    _session.DeductStock(sold.Item.ItemId, sold.BaseQty);
                }
            }

            // The last-sale panel uses values captured above, so it still shows after the screen
            // is reset.
            ShowLastSale(posted, tendered);
            // The stock loop above reads _sale.Lines, so it has to run before the sale is reset.
            _sale.NewSale();
            SetStatus($"Invoice {posted.FullVchNo} posted ({posted.TotalAmountWithTax:N2}).");

            // Printing comes after the screen is reset; a print failure never undoes the post, and
            // the status says what happened.
            if (print && _session.Settings.PrintingOn)
            {
                SetStatus($"Invoice {posted.FullVchNo} posted. Printing…");
                try
                {
                    // False means nothing was printed without an error; the status then says "not
                    // printed".
                    var printed = await _print.PrintInvoiceAsync(posted.Id, tendered, this);
                    SetStatus(printed ? $"Invoice {posted.FullVchNo} posted and printed." : $"Invoice {posted.FullVchNo} posted (not printed).");
                }
                catch (ZatcaPrintBlockedException zatca)
                {
                    // A blocked print goes to the status line only, with no message box, and
                    // points to the reprint in Today's sales.
                    SetStatus($"Invoice {posted.FullVchNo} posted, not printed: {zatca.Message} Reprint it from Today's sales (F7).", isError: true);
                }
                catch (Exception ex)
                {
                    // Any other print error also shows a message box, since the cashier may be
                    // waiting for a receipt.
                    SetStatus($"Invoice {posted.FullVchNo} posted, but printing failed: {ex.Message}", isError: true);
                    MessageBox.Show(this, $"Invoice {posted.FullVchNo} is posted, but it could not be printed:\n\n{ex.Message}\n\nReprint it from Today's sales (F7).",
                        "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        finally
        {
            // Runs on every exit, the early returns included, so the window is never left disabled
            // or busy.
            _busy = false;
            IsEnabled = true;
            FocusScan();
        }
    }

    // ====================================================================================
    // Estimates (draft sales)
    // ====================================================================================

    private async void Estimate_Click(object sender, RoutedEventArgs e) => await SaveEstimateAsync();

    private async Task SaveEstimateAsync()
    {
        // Shares _busy with posting and refresh, so an estimate cannot go out while another
        // request is in flight.
        if (_busy)
        {
            return;
        }

        // Same committing as posting: a qty box still being edited must be read by the save.
        LinesGrid.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Cell, true);
        if (Keyboard.FocusedElement is System.Windows.Controls.TextBox focused)
        {
            focused.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty)?.UpdateSource();
        }
        // As when posting, totals are recomputed after the commits so the estimate uses the final
        // numbers.
        _sale.Recalculate();

        // ValidateEstimate applies the estimate's own rules, separate from Validate for invoices.
        if (_sale.ValidateEstimate() is { } problem)
        {
            SetStatus(problem, isError: true);
            MessageBox.Show(this, problem, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        // The window is disabled and busy for the estimate request just as for an invoice.
        _busy = true;
        IsEnabled = false;
        SetStatus("Saving the estimate…");

        try
        {
            var response = await _session.Api.PostAsync<CounterPostResult>("api/counter/estimate", _sale.BuildEstimateRequest());
            if (_sessionEnded)
            {
                return; // the sign-in window has taken over; do not mark the estimate as saved
            }
            // On failure the lines stay on screen; only a "network" failure gets the advice to
            // save again.
            if (!response.Success || response.Data is null)
            {
                var text = response.ErrorDetails == "network"
                    ? $"{response.Message}\n\nThe lines are still on screen. Save the estimate again when the connection is back: " +
                      "if the server already saved it, the same estimate is returned."
                    : $"The estimate was not saved.\n\n{response.Message}";
                SetStatus(response.Message, isError: true);
                MessageBox.Show(this, text, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Unlike an invoice, an estimate deducts no cached stock and does not fill the
            // last-sale panel.
            var saved = response.Data;

            // Like posting: the lines are saved, so the screen is free again for the next order.
            _sale.NewSale();
            SetStatus($"Estimate {saved.FullVchNo} saved ({saved.TotalAmountWithTax:N2}).");

            // Estimates print under the post-print preference and the estimate printer's own
            // switch, not PrintingOn.
            if (_session.Settings.PrintAfterPost && _session.Settings.EstimatePrinter.IsOn)
            {
                SetStatus($"Estimate {saved.FullVchNo} saved. Printing…");
                try
                {
                    // No result is checked here; any failure arrives as an exception.
                    await _print.PrintEstimateAsync(saved.Id, this);
                    SetStatus($"Estimate {saved.FullVchNo} saved and printed.");
                }
                catch (Exception ex)
                {
                    SetStatus($"Estimate {saved.FullVchNo} saved, but printing failed: {ex.Message}", isError: true);
                    MessageBox.Show(this, $"Estimate {saved.FullVchNo} is saved, but it could not be printed:\n\n{ex.Message}\n\n" +
                        "Print it from the web (Estimates).", "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        finally
        {
            // Runs on every exit, so the window is enabled again and the scan box focused.
            _busy = false;
            IsEnabled = true;
            FocusScan();
        }
    }

    private void ShowLastSale(CounterPostResult posted, decimal tendered)
    {
        LastSalePanel.Visibility = Visibility.Visible;
        // A replayed post that the server reported as a duplicate is marked as already posted.
        LastSaleText.Text = $"Last sale {posted.FullVchNo} · {posted.TotalAmountWithTax:N2}" +
                            (posted.IsDuplicate ? " (already posted)" : "");
        // Change is tendered minus total, never below zero: 100 on 82.40 shows 17.60, and 50 on
        // 82.40 shows 0.00. With nothing tendered the change line is hidden.
        LastChangeText.Text = tendered > 0 ? $"Change {Math.Max(0, tendered - posted.TotalAmountWithTax):N2}" : "";
        LastChangeText.Visibility = tendered > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void NewSale_Click(object sender, RoutedEventArgs e) => ConfirmNewSale();

    private void ConfirmNewSale()
    {
        // Ctrl+N still fires while a post or estimate has the window disabled; the sale in flight
        // must stay until it is done.
        if (!IsEnabled)
        {
            return;
        }

        // The question is asked only when there are lines to lose.
        if (_sale.HasLines && MessageBox.Show(this, "Clear the current sale?", "Fiscal Counter",
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        {
            return;
        }

        _sale.NewSale();
        SetStatus("New sale.");
        FocusScan();
    }

    private async void Refresh_Click(object sender, RoutedEventArgs e) => await RefreshDataAsync();

    private async Task RefreshDataAsync()
    {
        // The window stays enabled during a refresh, but _busy keeps posting and estimates from
        // starting meanwhile.
        if (_busy)
        {
            return;
        }
        _busy = true;
        SetStatus("Loading items, customers and stock…");
        try
        {
            // Returns an error message, or null when items, customers and stock were all loaded.
            var error = await _session.LoadMasterDataAsync();
            if (error is not null)
            {
                SetStatus(error, isError: true);
                return;
            }

            // Selling price and stock can both have changed.
            foreach (var line in _sale.Lines)
            {
                // Each line on screen picks up its item's on-hand figure from the reloaded cache.
                line.SetOnHand(_session.OnHand(line.Item.ItemId));
            }
            // The header counts and load time now match the new data.
            UpdateHeader();
            SetStatus("Data refreshed.");
        }
        finally
        {
            _busy = false;
            FocusScan();
        }
    }

    // ====================================================================================
    // Day, return, settings, sign-out
    // ====================================================================================

    private void TodaySales_Click(object sender, RoutedEventArgs e) => ShowTodaySales();

    private void ShowTodaySales()
    {
        var window = new TodaySalesWindow(_session, _print) { Owner = this };
        window.ShowDialog();
        // A return posted from inside Today's sales gets the same status and stock refresh as one
        // made with F8.
        if (window.ReturnPosted)
        {
            AfterReturnAsync(window.LastReturn);
        }
        FocusScan();
    }

    private void Reports_Click(object sender, RoutedEventArgs e) => ShowReports();

    private void ShowReports()
    {
        new ReportsWindow(_session) { Owner = this }.ShowDialog();
        FocusScan();
    }

    private async void Return_Click(object sender, RoutedEventArgs e) => await ShowReturnAsync();

    private async Task ShowReturnAsync()
    {
        // No return dialog opens while a post, estimate or refresh is running.
        if (_busy)
        {
            return;
        }
        var window = new ReturnWindow(_session, _print) { Owner = this };
        // Only a confirmed dialog has a result worth reporting.
        if (window.ShowDialog() == true)
        {
            await AfterReturnAsync(window.Result);
        }
        FocusScan();
    }

    private async Task AfterReturnAsync(CounterReturnResult? result)
    {
        // A null result skips the status text, but the stock refresh below still runs.
        if (result is not null)
        {
            SetStatus($"Return {result.FullVchNo} posted ({result.TotalAmountWithTax:N2}" +
                      $"{(result.Refunded ? ", paid back" : "")}).");
        }

        // The invoice returned goods: the cached stock picture is stale now.
        var error = await _session.RefreshStockAsync();
        // If the stock refresh fails, the lines keep their old on-hand figures.
        if (error is null)
        {
            foreach (var line in _sale.Lines)
            {
                line.SetOnHand(_session.OnHand(line.Item.ItemId));
            }
        }
    }

    private void MyPin_Click(object sender, RoutedEventArgs e)
    {
        new MyPinWindow(_session) { Owner = this }.ShowDialog();
        FocusScan();
    }

    private async void Settings_Click(object sender, RoutedEventArgs e)
    {
        // Branch and warehouse are captured before the dialog so a change can be detected
        // afterwards.
        var branch = _session.Settings.BranchId;
        var warehouse = _session.Settings.WarehouseId;
        var setup = new SetupWindow(_session) { Owner = this };
        if (setup.ShowDialog() != true)
        {
            return;
        }

        // Print settings may have changed, and with them the post buttons' text and visibility.
        UpdatePostButtons();
        if (branch != _session.Settings.BranchId || warehouse != _session.Settings.WarehouseId)
        {
            // The counter has been re-chosen: everything is for another place now.
            await RefreshDataAsync();
            // Reset after the refresh, because the lines belong to the old counter's prices and
            // stock.
            _sale.NewSale();
        }
        // Runs on every confirmed save, so a new branch or warehouse name shows even when the
        // refresh failed.
        UpdateHeader();
    }

    private async void SignOut_Click(object sender, RoutedEventArgs e)
    {
        if (_sale.HasLines && MessageBox.Show(this, "The current sale is not posted. Sign out anyway?",
                "Fiscal Counter", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        {
            return;
        }
        // The logout reply is not inspected; Leave runs whatever it returns.
        await _session.Api.PostAsync<bool>("api/company/tenant-logout");
        Leave(null);
    }

    // ====================================================================================
    // Expiry, closing
    // ====================================================================================

    private void OnSessionExpired() => Dispatcher.InvokeAsync(() =>
    {
        // Repeated expiry events after the first are ignored.
        if (_sessionEnded)
        {
            return;
        }
        // Set before Leave, so a post or estimate still awaiting its reply sees it and stops.
        _sessionEnded = true;
        Leave(_sale.HasLines
            ? "Your sign-in has ended. The sale on screen was not posted: sign in and enter it again."
            : "Your sign-in has ended. Please sign in again.");
    });

    private void Leave(string? message)
    {
        if (_leaving) return; // sign-out and expiry can both arrive here; one sign-in window only
        _leaving = true;
        // Unsubscribing here stops a later expiry event from reaching this window.
        _session.Api.SessionExpired -= OnSessionExpired;
        ((App)Application.Current).ShowSignIn(message);
        // Close runs OnClosing and OnClosed with _leaving already set, so neither asks again or
        // shuts the app down.
        Close();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        // When leaving for sign-in the question is skipped; the sign-out confirmation or the
        // expiry message has already covered the unposted sale.
        if (!_leaving && _sale.HasLines && MessageBox.Show(this,
                "The current sale is not posted. Close Fiscal Counter anyway?",
                "Fiscal Counter", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
        {
            // Cancelling keeps the window open with the sale intact.
            e.Cancel = true;
            return;
        }
        base.OnClosing(e);
    }

    protected override async void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        if (_leaving)
        {
            // The app must keep running for the sign-in window, so no logout or shutdown here.
            return; // the sign-in window has taken over
        }
        try
        {
            // A plain close still logs out of the tenant; any exception is swallowed so shutdown
            // always follows.
            await _session.Api.PostAsync<bool>("api/company/tenant-logout");
        }
        catch
        {
            // best effort
        }
        // Ends the application once the logout attempt is over, whether it worked or threw.
        Application.Current.Shutdown();
    }
}
