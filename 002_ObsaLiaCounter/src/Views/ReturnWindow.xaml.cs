/*
 * Runs a WPF dialog that loads a sold invoice from the counter API, lets the cashier choose a
 * return quantity for each line, and posts one credit-note request. LoadAsync fetches the invoice
 * and hands it to ShowSource. ShowSource rebuilds the ReturnRow list and draws a new request id.
 * Each row calls UpdateAmount whenever its clamped quantity changes. PostAsync gathers the rows
 * with a quantity above zero, asks for confirmation, posts them, reports how the refund went and
 * may print. The _busy flag, set through SetBusy, stops loading and posting from overlapping and
 * disables input while a call runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Counter.Services;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Views;

/// <summary>Returning goods already sold. The cashier finds the bill by number or by its QR code, ticks the lines that come back and how many, picks where the money goes → the server posts a credit note.</summary>
public partial class ReturnWindow : Window
{
    private readonly CounterSession _session;
    private readonly PrintService _print;
    private CounterReturnSource? _source;
    private List<ReturnRow> _rows = [];
    private Guid _requestId = Guid.NewGuid();   // one credit note per loaded invoice — a retry after a lost response finds it, never a second one
    /// <summary>
    /// True while a find or post call is in flight; LoadAsync, PostAsync and the Escape binding all
    /// check it.
    /// </summary>
    private bool _busy;

    /// <summary>The posted return when <see cref="DialogResult"/> is true.</summary>
    public CounterReturnResult? Result { get; private set; }

    /// <param name="invoiceId">A bill already known — searched for straight away.</param>
    public ReturnWindow(CounterSession session, PrintService print, int? invoiceId = null)
    {
        InitializeComponent();
        _session = session;
        _print = print;

        PayModeBox.ItemsSource = session.PayModes;
        // Uses the configured pay mode first, then the first cash mode; if neither exists nothing
        // is selected and PostAsync refuses a refund-now post.
        PayModeBox.SelectedValue = session.Settings.DefaultPayModeId ?? session.PayModes.FirstOrDefault(p => p.IsCash)?.Id;
        RefundNowBox.IsChecked = true;

        // F12 posts directly; PostAsync itself returns early while busy or before an invoice is
        // loaded.
        InputBindings.Add(new KeyBinding(new RelayCommand(async () => await PostAsync()), Key.F12, ModifierKeys.None));
        // The second delegate checks _busy, so Escape does not close the window in the middle of a
        // call.
        InputBindings.Add(new KeyBinding(new RelayCommand(Close, () => !_busy), Key.Escape, ModifierKeys.None));

        Loaded += async (_, _) =>
        {
            // The pattern is false for null, zero and negative ids, which fall through to focusing
            // the search box.
            if (invoiceId is > 0) await LoadAsync("invoiceId=" + invoiceId);
            else SearchBox.Focus();
        };
    }

    private async void Find_Click(object sender, RoutedEventArgs e) => await FindAsync();

    private async void SearchBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter) return;
        e.Handled = true;
        await FindAsync();
    }

    private async Task FindAsync()
    {
        var query = SearchBox.Text.Trim();
        if (query.Length == 0) { SetStatus("Type the invoice number or scan the receipt's QR code.", isError: true); return; }
        // Escaping keeps spaces, ampersands or other characters from scanned QR text from breaking
        // the query string.
        await LoadAsync("search=" + Uri.EscapeDataString(query));
    }

    private async Task LoadAsync(string query)
    {
        if (_busy) return;
        SetBusy(true, "Finding the invoice…");
        try
        {
            // The caller's fragment follows branchId, e.g. branch 3 and search "INV 12" give
            // "return-source?branchId=3&search=INV%2012".
            var response = await _session.Api.GetAsync<CounterReturnSource>(
                $"api/counter/return-source?branchId={_session.Settings.BranchId}&{query}");

            if (!response.Success || response.Data is null)
            {
                // Clearing the source on failure leaves no stale lines from a previous invoice
                // that could still be posted.
                ShowSource(null);
                SetStatus(string.IsNullOrEmpty(response.Message) ? "The invoice could not be found." : response.Message, isError: true);
                SearchBox.Focus();
                SearchBox.SelectAll();
                return;
            }
            ShowSource(response.Data);
        }
        finally { SetBusy(false); }
    }

    private void ShowSource(CounterReturnSource? source)
    {
        _source = source;
        // Every call, even a failed search, draws a new id, so only a retry without reloading
        // reuses the earlier RequestId.
        _requestId = Guid.NewGuid();
        // Each row gets UpdateAmount as its change callback, so the total and buttons follow every
        // quantity edit.
        _rows = source is null ? [] : source.Lines.Select(l => new ReturnRow(l, UpdateAmount)).ToList();
        LinesGrid.ItemsSource = _rows;

        if (source is null)
        {
            InvoiceText.Text = "Type the invoice number or scan the QR code on the receipt.";
            UpdateAmount();
            return;
        }

        SearchBox.Text = source.FullVchNo;
        InvoiceText.Text = $"{source.FullVchNo} · {source.VchDateTime:dd MMM yyyy HH:mm} · {source.CustomerName} · "
                          + $"{(source.InvoiceMode == InvoiceMode.Credit ? "Credit" : "Cash")} sale · {source.TotalAmountWithTax:N2}";

        (source.InvoiceMode == InvoiceMode.Credit ? CreditBox : RefundNowBox).IsChecked = true;   // cash bill → pay it back now; credit bill → the amount goes back on the account

        var returnable = _rows.Count(r => r.CanReturn);
        SetStatus(returnable == 0 ? "Everything on this invoice has already been returned." : "Enter the quantity that comes back on each line, or Return everything.");

        if (returnable == 1) _rows.First(r => r.CanReturn).ReturnQty = _rows.First(r => r.CanReturn).Line.RemainingQty;   // the common case — one item back — needs no grid work
        UpdateAmount();

        var first = _rows.FirstOrDefault(r => r.CanReturn);
        if (first is not null)
        {
            LinesGrid.SelectedItem = first;
            LinesGrid.CurrentCell = new DataGridCellInfo(first, LinesGrid.Columns[^1]);   // the quantity cell — the keyboard only, type the number and go
            LinesGrid.Focus();
        }
    }

    /// <summary>
    /// The setter clamps, so fully returned lines stay at 0; each change also fires UpdateAmount.
    /// </summary>
    private void All_Click(object sender, RoutedEventArgs e) { foreach (var r in _rows) r.ReturnQty = r.Line.RemainingQty; }

    private void None_Click(object sender, RoutedEventArgs e) { foreach (var r in _rows) r.ReturnQty = 0; }

    private void LinesGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        // Rows with nothing left to return refuse edits, so their quantity stays at 0.
        if (e.Row.Item is ReturnRow row && !row.CanReturn) e.Cancel = true;
    }

    /// <summary>The value of the returned goods at their original prices — NOT certain to be what gets paid back, the server works the refund amount out on its own.</summary>
    private void UpdateAmount()
    {
        // Unit price is the line's taxed amount divided by its quantity; a line of 4 for 100.00
        // with 3 coming back adds 75.00. A zero-quantity line adds nothing instead of dividing by
        // zero.
        var value = _rows.Sum(r => r.ReturnQty * (r.Line.Qty > 0 ? r.Line.LineAmountWithTax / r.Line.Qty : 0));
        AmountText.Text = value.ToString("N2");
        PostButton.IsEnabled = _rows.Any(r => r.ReturnQty > 0) && !_busy;
        // Both bulk buttons share one state, enabled only when some line can still be returned.
        AllButton.IsEnabled = NoneButton.IsEnabled = _rows.Any(r => r.CanReturn) && !_busy;
    }

    private void Refund_Changed(object sender, RoutedEventArgs e)
    {
        // The null check covers the handler firing while the XAML is still loading, before
        // PayModeBox is assigned.
        if (PayModeBox is not null) PayModeBox.IsEnabled = RefundNowBox.IsChecked == true;
    }

    private async void Post_Click(object sender, RoutedEventArgs e) => await PostAsync();

    private async Task PostAsync()
    {
        if (_busy || _source is null) return;
        // Commits a quantity still being typed in the grid, so it counts in the picks below.
        LinesGrid.CommitEdit(DataGridEditingUnit.Cell, true);

        var picks = _rows.Where(r => r.ReturnQty > 0).Select(r => new CounterReturnPick { InvoiceDetailId = r.Line.InvoiceDetailId, Qty = r.ReturnQty }).ToList();
        if (picks.Count == 0) { SetStatus("Enter the quantity that comes back.", isError: true); return; }

        var refundNow = RefundNowBox.IsChecked == true;
        // SelectedValue is not an int when no pay mode is chosen.
        if (refundNow && PayModeBox.SelectedValue is not int)
        {
            SetStatus("Choose the payment mode the money is paid back from.", isError: true);
            return;
        }
        // The prompt says "about" because the server works out the actual refund amount.
        var ask = refundNow
            ? $"Post the return and pay back about {AmountText.Text} ({(PayModeBox.SelectedItem as PaymentMode)?.ModeName})?"
            : $"Post the return and credit about {AmountText.Text} to {_source.CustomerName}'s account?";
        if (MessageBox.Show(this, ask, "Fiscal Counter", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

        SetBusy(true, "Posting the return…");
        try
        {
            // RequestId stays the same across retries until another invoice load draws a new one.
            var response = await _session.Api.PostAsync<CounterReturnResult>("api/counter/return", new CounterReturnRequest
            {
                RequestId = _requestId,
                VchDateTime = DateTime.Now,
                InvoiceId = _source.InvoiceId,
                BranchId = _session.Settings.BranchId,
                WarehouseId = _session.Settings.WarehouseId,
                Reason = string.IsNullOrWhiteSpace(ReasonBox.Text) ? null : ReasonBox.Text.Trim(),
                RefundNow = refundNow,
                PayModeId = refundNow ? PayModeBox.SelectedValue as int? : null,
                Lines = picks,
            });

            if (!response.Success || response.Data is null)
            {
                // Network failures get advice to post again, relying on the unchanged RequestId;
                // other failures only show the server's message.
                var message = response.ErrorDetails == "network"
                    ? response.Message + "\n\nPost it again when the connection is back: if the server already saved it, the same return is shown and nothing is posted twice."
                    : "The return was not posted.\n\n" + response.Message;
                SetStatus(response.Message, isError: true);
                MessageBox.Show(this, message, "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Result is set before the messages and printing, so it is filled in by the time the
            // dialog closes with true.
            Result = response.Data;
            var done = response.Data;
            var summary = $"Credit note {done.FullVchNo} posted for {done.TotalAmountWithTax:N2}" + (done.IsDuplicate ? " (already posted)" : "") + ".";
            // Three outcomes: refunded now, refund attempted but failed with the amount left on
            // the account, or credited to the account.
            if (done.Refunded) summary += $"\n\nPay back {done.TotalAmountWithTax:N2} to the customer (refund {done.RefundFullVchNo}).";
            else if (done.RefundError is not null) summary += $"\n\nThe money was NOT paid back: {done.RefundError}\nThe amount is on the customer's account; refund it on the web (Customer Credit Refund).";
            else summary += $"\n\nThe amount is credited to {_source.CustomerName}'s account.";
            MessageBox.Show(this, summary, "Fiscal Counter", MessageBoxButton.OK, done.RefundError is null ? MessageBoxImage.Information : MessageBoxImage.Warning);

            // Printing runs only when printing after posting is on and the credit-note printer is
            // switched on; a print failure is only reported, because the return is already posted.
            if (_session.Settings.PrintAfterPost && _session.Settings.CreditNotePrinter.IsOn)
            {
                try { await _print.PrintCreditNoteAsync(done.CreditNoteId, this); }
                catch (Exception ex) { MessageBox.Show(this, $"Credit note {done.FullVchNo} is posted, but it could not be printed:\n\n{ex.Message}", "Fiscal Counter", MessageBoxButton.OK, MessageBoxImage.Warning); }
            }
            // Setting DialogResult closes the dialog; the finally resets busy state only while the
            // window is still loaded.
            DialogResult = true;
        }
        finally { if (IsLoaded) SetBusy(false); }
    }

    private void SetBusy(bool busy, string? status = null)
    {
        _busy = busy;
        // Also disables the grid, so quantities cannot change while a request that uses them is
        // running.
        SearchBox.IsEnabled = LinesGrid.IsEnabled = !busy;
        // A null cursor returns the window to its inherited cursor.
        Cursor = busy ? Cursors.Wait : null;
        if (status != null) SetStatus(status);
        // Re-runs UpdateAmount so the Post and bulk buttons pick up the new _busy value.
        UpdateAmount();
    }

    private void SetStatus(string text, bool isError = false)
    {
        StatusText.Text = text;
        // Errors and normal notes differ only by the brush resource looked up here.
        StatusText.Foreground = (Brush)FindResource(isError ? "BrushDanger" : "BrushMuted");
    }

    /// <summary>One line of the bill on the pad: how much of it comes back now.</summary>
    public class ReturnRow : ObservableObject
    {
        private decimal _returnQty;
        /// <summary>
        /// Callback supplied by the window; it recomputes the total whenever the quantity really
        /// changes.
        /// </summary>
        private readonly Action _changed;

        public ReturnRow(CounterReturnLine line, Action changed)
        {
            Line = line;
            _changed = changed;
        }

        public CounterReturnLine Line { get; }

        /// <summary>False once nothing of the line is left to return.</summary>
        public bool CanReturn => Line.RemainingQty > 0;

        public decimal ReturnQty
        {
            get => _returnQty;
            set
            {
                // Keeps the quantity between 0 and what is left, e.g. 5 typed with 2 remaining
                // becomes 2, and -1 becomes 0.
                var clamped = Math.Clamp(value, 0, Line.RemainingQty);
                // When Set reports a change the owner recomputes totals; otherwise only the
                // binding is refreshed.
                if (Set(ref _returnQty, clamped)) _changed();
                else OnPropertyChanged();                  // typed back to the same number — the quantity cell must show the cut-off value, not what was typed
            }
        }
    }
}
