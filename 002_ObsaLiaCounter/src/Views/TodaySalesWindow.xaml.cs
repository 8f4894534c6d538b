/*
 * Loads one day's counter invoices from the API, newest first, into the grid, and sums the
 * non-cancelled ones into a cash, credit and total line. The Return, Reprint, Preview and
 * double-click actions all work on the selected row. A return opens a modal ReturnWindow and
 * reloads the list when it is confirmed. Every load, print and return shares the _busy flag, which
 * SetBusy sets and clears along with the enabled state of the controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ObsaLia.Counter.Services;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Views;

/// <summary>Browse the counter's recent sales by date — re-print any invoice, or record a return for one.</summary>
public partial class TodaySalesWindow : Window
{
    private readonly CounterSession _session;
    private readonly PrintService   _print;
    /// <summary>
    /// While true, every handler returns at once, so a second click or date change during an await
    /// is dropped, not queued.
    /// </summary>
    private bool _busy;

    public TodaySalesWindow(CounterSession session, PrintService print)
    {
        InitializeComponent();
        _session = session;
        _print   = print;
        DateBox.SelectedDate = System.DateTime.Today;
    }

    private async void DateBox_Changed(object sender, SelectionChangedEventArgs e) => await LoadAsync();

    private async void Reload_Click(object sender, RoutedEventArgs e) => await LoadAsync();

    private async void MineOnly_Changed(object sender, RoutedEventArgs e) => await LoadAsync();

    private async Task LoadAsync()
    {
        // The finally below clears the flag even when the call returns early or throws.
        if (_busy) return;
        var date = DateBox.SelectedDate ?? System.DateTime.Today;
        SetBusy(true, "Loading…");
        try
        {
            var mine = MineOnlyBox.IsChecked == true;
            var result = await _session.Api.GetAsync<List<CounterInvoiceRow>>(
                $"api/counter/my-invoices?date={date:yyyy-MM-dd}&branchId={_session.Settings.BranchId}&mineOnly={(mine ? "true" : "false")}");
            // On failure the grid and summary are cleared, so rows from an earlier date are not
            // left showing beside the error.
            if (!result.Success || result.Data == null)
            {
                SalesGrid.ItemsSource = null;
                SummaryText.Text = "";
                SetStatus(string.IsNullOrEmpty(result.Message) ? "The sales could not be loaded." : result.Message, isError: true);
                return;
            }

            var rows = result.Data.OrderByDescending(r => r.VchDateTime).Select(r => new SaleRow(r)).ToList();
            SalesGrid.ItemsSource = rows;
            // The first row is preselected so Return and Print act on it without a click.
            if (rows.Count > 0) SalesGrid.SelectedIndex = 0;

            // Example: cash sales of 100 and 50, one credit sale of 30 and a cancelled cash sale
            // of 20 give "3 sales · cash 150.00 · credit 30.00 · total 180.00".
            var active = rows.Where(r => !r.IsCancelled).ToList();
            var cash   = active.Where(r => r.Row.InvoiceMode == InvoiceMode.Cash).Sum(r => r.Row.TotalAmountWithTax);
            var credit = active.Where(r => r.Row.InvoiceMode == InvoiceMode.Credit).Sum(r => r.Row.TotalAmountWithTax);
            SummaryText.Text = $"{active.Count} sales · cash {cash:N2} · credit {credit:N2} · total {(cash + credit):N2}";
            SetStatus(rows.Count == 0 ? "No sales on this day." : "");
        }
        finally { SetBusy(false); }
    }

    private SaleRow? SelectedRow => SalesGrid.SelectedItem as SaleRow;

    /// <summary>The return the counter recorded from this window (null if none).</summary>
    public CounterReturnResult? LastReturn { get; private set; }

    /// <summary>True when a return was recorded from this window.</summary>
    public bool ReturnPosted => LastReturn != null;

    private async void Return_Click(object sender, RoutedEventArgs e)
    {
        // The pattern both checks for a selection and binds the row.
        if (_busy || SelectedRow is not { } row) return;
        if (row.IsCancelled)
        {
            SetStatus($"{row.Row.FullVchNo} is cancelled.", isError: true);
            return;
        }

        var win = new ReturnWindow(_session, _print, row.Row.Id) { Owner = this };
        // Only a confirmed dialog records the result and reloads; each later return overwrites
        // LastReturn.
        if (win.ShowDialog() == true)
        {
            LastReturn = win.Result;
            await LoadAsync();
        }
    }

    private async void Reprint_Click(object sender, RoutedEventArgs e) => await PrintAsync(preview: false);

    private async void Preview_Click(object sender, RoutedEventArgs e) => await PrintAsync(preview: true);

    private async void SalesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e) => await PrintAsync(preview: true);

    private async Task PrintAsync(bool preview)
    {
        if (_busy || SelectedRow is not { } sale) return;
        if (!_session.Settings.PrintingOn)
        {
            SetStatus("Printing is turned off for this counter. Set up a printer in Settings.", isError: true);
            return;
        }
        SetBusy(true, preview ? "Opening preview…" : $"Printing {sale.Row.FullVchNo}…");
        try
        {
            var ok = await _print.PrintInvoiceAsync(sale.Row.Id, 0m, this, preview: preview);
            // The status reads "printed" only for a successful real print; after a preview or a
            // failed print it is cleared.
            SetStatus(preview || !ok ? "" : $"{sale.Row.FullVchNo} printed.");
        }
        catch (System.Exception ex)
        {
            // Catching here keeps the exception from escaping the async void handlers that call
            // this method.
            SetStatus(ex.Message, isError: true);
        }
        finally { SetBusy(false); }
    }

    private void SetBusy(bool busy, string? status = null)
    {
        _busy = busy;
        DateBox.IsEnabled = !busy;
        ReturnButton.IsEnabled = !busy;
        PreviewButton.IsEnabled = ReprintButton.IsEnabled = !busy;
        // A null cursor hands the cursor back to the window's default.
        Cursor = busy ? System.Windows.Input.Cursors.Wait : null;
        if (status != null) SetStatus(status);
    }

    private void SetStatus(string text, bool isError = false)
    {
        StatusText.Text = text;
        StatusText.Foreground = (Brush)FindResource(isError ? "BrushDanger" : "BrushMuted");
    }

    /// <summary>One sale row for display.</summary>
    public record SaleRow(CounterInvoiceRow Row)
    {
        /// <summary>
        /// Void counts as cancelled too, so such rows are left out of the summary and refused for
        /// returns.
        /// </summary>
        public bool IsCancelled => Row.Status is InvoiceStatus.Cancelled or InvoiceStatus.Void;
    }
}
