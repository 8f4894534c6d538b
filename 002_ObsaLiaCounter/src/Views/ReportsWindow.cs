/*
 * Shows a list of report definitions grouped by section; picking one adjusts the date controls
 * and, unless a required customer is missing, runs it against the back end. RunAsync builds a
 * request from the dates, branch and optional customer, and Show turns the returned rows into
 * ReportLine cell arrays through each column's Value accessor, adding a totals line. The grid, CSV
 * export and printing all read the same _lines and _shown, so a report must be run successfully
 * before Export or Print will do anything. _busy blocks a second run while one is loading.
 */
using System.IO;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ObsaLia.Counter.Services;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.ReportModels;
using Microsoft.Win32;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Reports. Loads existing data from the back end, shows it in a grid and lets it be exported or printed.
/// </summary>
public partial class ReportsWindow : Window
{
    /// <summary>
    /// Holds the API client, login and branch details used for requests and for the printed header.
    /// </summary>
    private readonly CounterSession _session;
    /// <summary>
    /// Built once in the constructor; the same list backs the grouped report list for the window's
    /// lifetime.
    /// </summary>
    private readonly List<Report> _reports;

    /// <summary>
    /// The picked customer is kept across report changes and is sent with every report, not only
    /// customer-only ones; null means all customers.
    /// </summary>
    private Client? _customer;
    /// <summary>
    /// The report whose rows are in _lines; ClearGrid sets it back to null, and Export and Print
    /// refuse to run while it is null.
    /// </summary>
    private Report? _shown;
    /// <summary>
    /// Set and cleared only by SetBusy, which RunAsync wraps around the back-end call.
    /// </summary>
    private bool _busy;

    // Rows of whatever is on screen, kept so exporting and printing always agree with the grid.
    private List<ReportLine> _lines = [];
    /// <summary>
    /// Rebuilt after each successful run and reused by the printed header, so it describes the
    /// shown rows even if the date boxes have since changed.
    /// </summary>
    private string _shownPeriod = "";

    /// <summary>
    /// Drives display format, CSV format and alignment: Text, Date and DateTime are left-aligned,
    /// every other kind is right-aligned.
    /// </summary>
    private enum Kind { Text, Date, DateTime, Integer, Quantity, Money, Percent }

    /// <summary>
    /// Describes one output column of a report definition.
    /// </summary>
    private sealed class Column
    {
        /// <summary>
        /// Used as the grid header, the first CSV line and the shaded first print row.
        /// </summary>
        public string Header { get; init; } = "";
        public Kind Kind { get; init; }
        /// <summary>
        /// When set, the column is summed into the totals line that Show appends.
        /// </summary>
        public bool Total { get; init; }
        /// <summary>
        /// Zero means the column takes a star share of the remaining width, both in the grid and in
        /// the printed table.
        /// </summary>
        public double Width { get; init; }
        /// <summary>Reads this column's value out of a report row.</summary>
        public Func<object, object?> Value { get; init; } = _ => null;
    }

    /// <summary>
    /// One entry in the report list, pairing its columns with the call that fetches its rows.
    /// </summary>
    private sealed class Report
    {
        /// <summary>
        /// The grid groups reports by this property through the "Group" name in the constructor, so
        /// renaming it breaks the grouping.
        /// </summary>
        public string Group { get; init; } = "";
        public string Name { get; init; } = "";
        public string Description { get; init; } = "";
        public List<Column> Columns { get; init; } = [];
        /// <summary>
        /// When set, only the 'To' date is used, and the request's From and To dates are the same
        /// day.
        /// </summary>
        public bool AsOfOnly { get; private set; }
        /// <summary>
        /// When set, RunAsync refuses to run until a customer is picked, and the clear-customer
        /// button is disabled.
        /// </summary>
        public bool NeedsCustomer { get; private set; }
        /// <summary>Calls the back end; second item is an error message when the first is null.</summary>
        public required Func<ApiClient, CounterReportRequest, Task<(List<object>? Rows, string? Error)>> Load { get; init; }
        /// <summary>
        /// Sets the flag and returns the same object so it can be chained onto Def inside the list
        /// initializer.
        /// </summary>
        public Report AsOf() { AsOfOnly = true; return this; }
        /// <summary>
        /// Sets the flag and returns the same object so it can be chained onto Def inside the list
        /// initializer.
        /// </summary>
        public Report ForOneCustomer() { NeedsCustomer = true; return this; }
    }

    /// <summary>One row of the result grid.</summary>
    public sealed class ReportLine
    {
        /// <summary>
        /// Cell i holds the value of column i of the shown report; the grid binds to these by
        /// index.
        /// </summary>
        public object?[] Cells { get; init; } = [];
        /// <summary>
        /// Marks the appended totals line; the printed table draws it bold and shaded.
        /// </summary>
        public bool IsTotal { get; init; }
    }

    /// <summary>
    /// Builds the report definitions once, shows branch and customer, and sets both dates to today.
    /// </summary>
    public ReportsWindow(CounterSession session)
    {
        InitializeComponent();
        _session = session;
        _reports = BuildReports();

        // A missing branch gives an empty name after the separator rather than an exception.
        BranchText.Text = _session.Login.CompanyName + " · " + _session.Branch?.BranchName;
        FromBox.SelectedDate = ToBox.SelectedDate = DateTime.Today;
        // With no customer picked yet, the label reads "All customers".
        ShowCustomer();

        // A collection view over the definitions, so the list can show them under group headers.
        var view = new System.Windows.Data.ListCollectionView(_reports);
        view.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("Group"));
        ReportList.ItemsSource = view;
        // Selects the first definition so that Selected is not null when the user first presses
        // Run.
        ReportList.SelectedIndex = 0;

        Loaded += (_, _) => ReportList.Focus();
    }

    /// <summary>
    /// Null when nothing is selected.
    /// </summary>
    private Report? Selected => ReportList.SelectedItem as Report;

    /// <summary>
    /// Wraps a typed accessor into an object-based one; the cast to T throws if the rows passed in
    /// are of another type, so T must match the Def that uses the column.
    /// </summary>
    private static Column Col<T>(string header, Func<T, object?> value, Kind kind = Kind.Text, bool total = false,
        double width = 0) => new()
        {
            Header = header, Kind = kind, Total = total, Width = width,
            Value = o => value((T)o)
        };

    /// <summary>
    /// Posts the request to "api/counter/report/" plus the endpoint, expecting a list of T, and
    /// returns the rows as objects so the untyped columns can read them.
    /// </summary>
    private static Report Def<T>(string group, string name, string endpoint, string description, params Column[] columns)
        => new()
        {
            Group = group, Name = name, Description = description, Columns = [.. columns],
            Load = async (api, request) =>
            {
                var response = await api.PostAsync<List<T>>("api/counter/report/" + endpoint, request);
                // A failed call or null data yields null rows; an empty or missing server message
                // falls back to a fixed text.
                if (!response.Success || response.Data is null)
                    return ((List<object>?)null, response.Message is { Length: > 0 } m ? m : "The report could not be loaded.");
                return (response.Data.Cast<object>().ToList(), null);
            }
        };

    /// <summary>
    /// Defines every report with its group, endpoint, description and columns; the list order is
    /// the order shown within each group.
    /// </summary>
    private static List<Report> BuildReports()
    {
        return
        [
            // ---- Sales ---------------------------------------------------------------------------------------------

            Def<SalesSummaryRow>("Sales", "Daily Sales Summary", "sales-summary",
                "Sales of each day: before and after discounts, tax, returns and net sales (excluding tax).",
                Col<SalesSummaryRow>("Day", r => r.PeriodStart, Kind.Date, width: 110),
                Col<SalesSummaryRow>("Invoices", r => r.InvoiceCount, Kind.Integer, true, 80),
                Col<SalesSummaryRow>("Gross Sales", r => r.GrossSales, Kind.Money, true),
                Col<SalesSummaryRow>("Discount", r => r.Discount, Kind.Money, true),
                Col<SalesSummaryRow>("Sales", r => r.Sales, Kind.Money, true),
                Col<SalesSummaryRow>("Tax", r => r.Tax, Kind.Money, true),
                Col<SalesSummaryRow>("Sales + Tax", r => r.SalesWithTax, Kind.Money, true),
                Col<SalesSummaryRow>("Returns", r => r.Returns, Kind.Money, true),
                Col<SalesSummaryRow>("Net Sales", r => r.NetSales, Kind.Money, true)),

            Def<SalesByItemRow>("Sales", "Sales by Item", "sales-by-item",
                "Quantity (base units) and value of each item sold, less returns.",
                Col<SalesByItemRow>("Code", r => r.ItemCode, width: 100),
                Col<SalesByItemRow>("Item", r => r.ItemName),
                Col<SalesByItemRow>("Unit", r => r.BaseUnitCode, width: 60),
                Col<SalesByItemRow>("Qty Sold", r => r.QtySold, Kind.Quantity, true, 90),
                Col<SalesByItemRow>("Sales", r => r.Sales, Kind.Money, true, 110),
                Col<SalesByItemRow>("Avg Price", r => r.AveragePrice, Kind.Money, width: 90),
                Col<SalesByItemRow>("Qty Returned", r => r.QtyReturned, Kind.Quantity, true, 100),
                Col<SalesByItemRow>("Net Sales", r => r.NetSales, Kind.Money, true, 110),
                Col<SalesByItemRow>("Share", r => r.SharePercent, Kind.Percent, width: 70)),

            Def<SalesByGroupRow>("Sales", "Sales by Customer", "sales-by-customer",
                "Sales, tax and returns of each customer (excluding tax unless stated).",
                Col<SalesByGroupRow>("Code", r => r.GroupCode, width: 100),
                Col<SalesByGroupRow>("Customer", r => r.GroupName),
                Col<SalesByGroupRow>("Invoices", r => r.InvoiceCount, Kind.Integer, true, 80),
                Col<SalesByGroupRow>("Sales", r => r.Sales, Kind.Money, true, 110),
                Col<SalesByGroupRow>("Tax", r => r.Tax, Kind.Money, true, 100),
                Col<SalesByGroupRow>("Sales + Tax", r => r.SalesWithTax, Kind.Money, true, 110),
                Col<SalesByGroupRow>("Returns", r => r.Returns, Kind.Money, true, 100),
                Col<SalesByGroupRow>("Net Sales", r => r.NetSales, Kind.Money, true, 110),
                Col<SalesByGroupRow>("Share", r => r.SharePercent, Kind.Percent, width: 70)),

            Def<InvoiceDetailsRow>("Sales", "Invoice List", "invoice-details",
                "Every invoice with its total, amount paid and balance due.",
                Col<InvoiceDetailsRow>("Invoice", r => r.FullVchNo, width: 130),
                Col<InvoiceDetailsRow>("Date", r => r.VchDateTime, Kind.DateTime, width: 130),
                Col<InvoiceDetailsRow>("Customer", r => r.CustomerName),
                Col<InvoiceDetailsRow>("Status", r => r.StatusText, width: 100),
                Col<InvoiceDetailsRow>("Sales", r => r.Sales, Kind.Money, true, 100),
                Col<InvoiceDetailsRow>("Tax", r => r.Tax, Kind.Money, true, 90),
                Col<InvoiceDetailsRow>("Total", r => r.Total, Kind.Money, true, 100),
                Col<InvoiceDetailsRow>("Paid", r => r.Paid, Kind.Money, true, 100),
                Col<InvoiceDetailsRow>("Balance Due", r => r.BalanceDue, Kind.Money, true, 100)),

            Def<SalesReturnRow>("Sales", "Sales Returns", "sales-returns",
                "Credit notes (returns) with the invoice they return and any credit not yet used.",
                Col<SalesReturnRow>("Credit Note", r => r.FullVchNo, width: 130),
                Col<SalesReturnRow>("Date", r => r.VchDateTime, Kind.DateTime, width: 130),
                Col<SalesReturnRow>("Customer", r => r.CustomerName),
                Col<SalesReturnRow>("Invoice", r => r.InvoiceNo, width: 120),
                Col<SalesReturnRow>("Status", r => r.StatusText, width: 100),
                Col<SalesReturnRow>("Amount", r => r.Amount, Kind.Money, true, 100),
                Col<SalesReturnRow>("Tax", r => r.Tax, Kind.Money, true, 90),
                Col<SalesReturnRow>("Total", r => r.Total, Kind.Money, true, 100),
                Col<SalesReturnRow>("Unused Credit", r => r.Balance, Kind.Money, true, 100)),

            Def<PaymentReceivedRow>("Sales", "Payments Received", "payments-received",
                "Customer payments with payment mode and the account they went to.",
                Col<PaymentReceivedRow>("Receipt", r => r.FullVchNo, width: 130),
                Col<PaymentReceivedRow>("Date", r => r.VchDateTime, Kind.DateTime, width: 130),
                Col<PaymentReceivedRow>("Customer", r => r.CustomerName),
                Col<PaymentReceivedRow>("Payment Mode", r => r.PayModeName, width: 120),
                Col<PaymentReceivedRow>("Deposited To", r => r.DepositAccName, width: 140),
                Col<PaymentReceivedRow>("Received", r => r.AmountReceived, Kind.Money, true, 100),
                Col<PaymentReceivedRow>("Applied", r => r.AmountApplied, Kind.Money, true, 100),
                Col<PaymentReceivedRow>("Unused", r => r.Unused, Kind.Money, true, 90)),

            // ---- Customers -----------------------------------------------------------------------------------------

            Def<PartyBalanceRow>("Customers", "Customer Balances", "customer-balances",
                "What each customer owes at the end of the 'As of' date, after unused credits.",
                Col<PartyBalanceRow>("Code", r => r.PartyCode, width: 110),
                Col<PartyBalanceRow>("Customer", r => r.PartyName),
                Col<PartyBalanceRow>("Invoice Balance", r => r.DocumentBalance, Kind.Money, true, 130),
                Col<PartyBalanceRow>("Unused Credits", r => r.AvailableCredits, Kind.Money, true, 130),
                Col<PartyBalanceRow>("Net Balance", r => r.NetBalance, Kind.Money, true, 130)).AsOf(),

            Def<AgingSummaryRow>("Customers", "Customer Aging", "aging-summary",
                "Each customer's unpaid amount at the 'As of' date, by days overdue.",
                Col<AgingSummaryRow>("Code", r => r.PartyCode, width: 110),
                Col<AgingSummaryRow>("Customer", r => r.PartyName),
                Col<AgingSummaryRow>("Current", r => r.Current, Kind.Money, true, 100),
                Col<AgingSummaryRow>("1-15 Days", r => r.Bucket1, Kind.Money, true, 100),
                Col<AgingSummaryRow>("16-30 Days", r => r.Bucket2, Kind.Money, true, 100),
                Col<AgingSummaryRow>("31-45 Days", r => r.Bucket3, Kind.Money, true, 100),
                Col<AgingSummaryRow>("Over 45 Days", r => r.Bucket4, Kind.Money, true, 100),
                Col<AgingSummaryRow>("Total", r => r.Total, Kind.Money, true, 110)).AsOf(),

            Def<PartyLedgerRow>("Customers", "Customer Statement", "customer-statement",
                "Opening balance, every posting and the running balance of one customer.",
                Col<PartyLedgerRow>("Date", r => r.RowType == "Opening" ? null : r.TranDate, Kind.Date, width: 100),
                Col<PartyLedgerRow>("Type", r => r.RowType == "Opening" ? "Opening Balance" : r.RefType, width: 130),
                Col<PartyLedgerRow>("Document", r => r.DocumentNo, width: 130),
                Col<PartyLedgerRow>("Narration", r => r.Narration),
                Col<PartyLedgerRow>("Debit", r => r.Debit, Kind.Money, true, 110),
                Col<PartyLedgerRow>("Credit", r => r.Credit, Kind.Money, true, 110),
                Col<PartyLedgerRow>("Balance", r => r.Balance, Kind.Money, width: 120)).ForOneCustomer(),

            // ---- Tax -----------------------------------------------------------------------------------------------

            Def<TaxSummaryRow>("Tax", "Output Tax Summary", "output-tax",
                "Taxable sales and tax on invoices, by tax code.", TaxSummaryColumns()),

            Def<TaxSummaryRow>("Tax", "Sales Return Tax", "return-tax",
                "Taxable amount and tax on credit notes (returns), by tax code.", TaxSummaryColumns()),

            Def<TaxPartyRow>("Tax", "Tax by Customer", "tax-by-customer",
                "Taxable sales and tax of each customer with their VAT number, less returns.",
                Col<TaxPartyRow>("Customer", r => r.PartyName),
                Col<TaxPartyRow>("VAT No.", r => r.PartyVatNo, width: 140),
                Col<TaxPartyRow>("Documents", r => r.DocumentCount, Kind.Integer, true, 90),
                Col<TaxPartyRow>("Taxable", r => r.TaxableAmount, Kind.Money, true, 110),
                Col<TaxPartyRow>("Tax", r => r.TaxAmount, Kind.Money, true, 100),
                Col<TaxPartyRow>("Return Tax", r => r.ReturnTaxAmount, Kind.Money, true, 100),
                Col<TaxPartyRow>("Net Taxable", r => r.NetTaxableAmount, Kind.Money, true, 110),
                Col<TaxPartyRow>("Net Tax", r => r.NetTaxAmount, Kind.Money, true, 100)),

            Def<TaxDetailRow>("Tax", "Output Tax Details", "tax-details",
                "Each invoice and tax code with taxable amount and tax.",
                Col<TaxDetailRow>("Date", r => r.VchDateTime, Kind.DateTime, width: 130),
                Col<TaxDetailRow>("Invoice", r => r.DocumentNo, width: 130),
                Col<TaxDetailRow>("Customer", r => r.PartyName),
                Col<TaxDetailRow>("VAT No.", r => r.PartyVatNo, width: 130),
                Col<TaxDetailRow>("Tax Code", r => r.TaxName, width: 120),
                Col<TaxDetailRow>("Taxable", r => r.TaxableAmount, Kind.Money, true, 100),
                Col<TaxDetailRow>("Tax", r => r.TaxAmount, Kind.Money, true, 90),
                Col<TaxDetailRow>("Total", r => r.TotalAmount, Kind.Money, true, 100)),
        ];
    }

    /// <summary>
    /// Shared by the output-tax and return-tax reports, which both return TaxSummaryRow rows; each
    /// call builds new Column objects.
    /// </summary>
    private static Column[] TaxSummaryColumns() =>
    [
        Col<TaxSummaryRow>("Tax Code", r => r.TaxName),
        Col<TaxSummaryRow>("Rate", r => r.TaxRate, Kind.Percent, width: 70),
        Col<TaxSummaryRow>("Category", r => r.Category, width: 130),
        Col<TaxSummaryRow>("Documents", r => r.DocumentCount, Kind.Integer, true, 90),
        Col<TaxSummaryRow>("Taxable", r => r.TaxableAmount, Kind.Money, true, 120),
        Col<TaxSummaryRow>("Tax", r => r.TaxAmount, Kind.Money, true, 110),
        Col<TaxSummaryRow>("Total", r => r.TotalAmount, Kind.Money, true, 120)
    ];

    // -- Running the report ------------------------------------------------------------------------------------------

    private async void ReportList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Shows the report's title and description and hides the 'From' controls for as-of reports
        // before running it.
        var report = Selected;
        if (report is null) return;

        TitleText.Text = report.Name;
        DescriptionText.Text = report.Description;

        // Despite its name, this is the visibility for the 'From' date and month button: collapsed
        // for as-of reports, where one date is enough.
        var single = report.AsOfOnly ? Visibility.Collapsed : Visibility.Visible;
        FromLabel.Visibility = FromBox.Visibility = MonthButton.Visibility = single;
        ToLabel.Text = report.AsOfOnly ? "As of" : "To";
        // Disabled for customer-only reports, so the required customer cannot be removed while one
        // is selected.
        ClearCustomerButton.IsEnabled = !report.NeedsCustomer;

        // Clearing here also sets _shown to null, so the previous report's rows cannot be exported
        // or printed under the new title.
        if (report.NeedsCustomer && _customer is null)
        {
            ClearGrid();
            SetStatus("Choose a customer, then Run.");
            return;
        }

        await RunAsync();
    }

    private void Today_Click(object sender, RoutedEventArgs e) => FromBox.SelectedDate = ToBox.SelectedDate = DateTime.Today;

    /// <summary>
    /// Sets the range to the first day of the current month through today.
    /// </summary>
    private void Month_Click(object sender, RoutedEventArgs e)
    {
        FromBox.SelectedDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        ToBox.SelectedDate = DateTime.Today;
    }

    /// <summary>
    /// The picked customer is replaced only when the dialog returns true with a selection;
    /// cancelling keeps the previous one. Nothing is rerun until Run is pressed.
    /// </summary>
    private void Customer_Click(object sender, RoutedEventArgs e)
    {
        var search = new CustomerSearchWindow(_session) { Owner = this };
        if (search.ShowDialog() == true && search.SelectedCustomer is not null)
        {
            _customer = search.SelectedCustomer;
            ShowCustomer();
        }
    }

    /// <summary>
    /// Returns to all customers; the shown rows stay as they are until the next run.
    /// </summary>
    private void ClearCustomer_Click(object sender, RoutedEventArgs e)
    {
        _customer = null;
        ShowCustomer();
    }

    private void ShowCustomer() => CustomerText.Text = _customer?.ClientName ?? "All customers";

    private async void Run_Click(object sender, RoutedEventArgs e) => await RunAsync();

    /// <summary>
    /// Validates the dates and customer, loads the rows through the report's Load delegate, and
    /// shows either the rows or the error.
    /// </summary>
    private async Task RunAsync()
    {
        // The _busy check blocks a second, overlapping run started from the Run button while a
        // load is pending.
        if (_busy || Selected is not { } report) return;

        // An empty 'To' box counts as today, and an empty 'From' box counts as the 'To' date, so a
        // blank range becomes a single day.
        var to = (ToBox.SelectedDate ?? DateTime.Today).Date;
        // For as-of reports 'From' is ignored and set to 'To', so the date check below always
        // passes for them.
        var from = report.AsOfOnly ? to : (FromBox.SelectedDate ?? to).Date;
        if (to < from)
        {
            SetStatus("'To' date must be on or after 'From' date.", true);
            return;
        }
        if (report.NeedsCustomer && _customer is null)
        {
            SetStatus("Choose a customer for this report.", true);
            return;
        }

        var request = new CounterReportRequest
        {
            BranchId = _session.Settings.BranchId,
            FromDate = from,
            ToDate = to,
            CustomerId = _customer?.Id
        };

        // SetBusy runs before the try block, and finally re-enables the controls even if Load
        // throws.
        SetBusy(true, "Loading…");
        try
        {
            var (rows, error) = await report.Load(_session.Api, request);
            // Null rows mean failure; an empty list is a success and is shown as an empty grid.
            if (rows is null)
            {
                ClearGrid();
                SetStatus(error ?? "The report could not be loaded.", true);
            }
            else
            {
                Show(report, rows);
                // A single day shows one date, a range shows 'from – to', and as-of reports show
                // "As of" plus the date; the customer name is appended only when one is picked.
                _shownPeriod = (report.AsOfOnly ? $"As of {to:dd/MM/yyyy}" : from == to ? $"{from:dd/MM/yyyy}" : $"{from:dd/MM/yyyy} – {to:dd/MM/yyyy}")
                             + (_customer is null ? "" : " · " + _customer.ClientName);
                SetStatus(rows.Count == 0 ? "Nothing to show for this period." : $"{rows.Count:N0} rows · {_shownPeriod}");
            }
        }
        finally { SetBusy(false); }
    }

    /// <summary>
    /// Rebuilds the grid columns from the definition, then fills _lines from the rows and adds a
    /// totals line when there are rows and at least one totalled column.
    /// </summary>
    private void Show(Report report, List<object> rows)
    {
        ResultGrid.Columns.Clear();
        for (int c = 0; c < report.Columns.Count; c++)
        {
            var column = report.Columns[c];
            // Numbers of every non-text kind are right-aligned through the "CellRight" style.
            bool numeric = column.Kind is not (Kind.Text or Kind.Date or Kind.DateTime);
            // Each column binds to its index in Cells, so column order and cell order must stay
            // the same.
            ResultGrid.Columns.Add(new DataGridTextColumn
            {
                Header = column.Header,
                Binding = new System.Windows.Data.Binding($"Cells[{c}]") { StringFormat = DisplayFormat(column.Kind) },
                Width = column.Width > 0 ? new DataGridLength(column.Width) : new DataGridLength(1, DataGridLengthUnitType.Star),
                ElementStyle = (Style)FindResource(numeric ? "CellRight" : "CellText")
            });
        }

        // Each cell is read through the column's Value accessor; for example, the Customer
        // Statement shows a null date on its opening row, which displays blank.
        _lines = rows.Select(r => new ReportLine { Cells = report.Columns.Select(c => c.Value(r)).ToArray() }).ToList();
        if (rows.Count > 0 && report.Columns.Any(c => c.Total))
        {
            // A totals line at the foot, summed from the rows shown.
            var totals = report.Columns.Select((c, i) => c.Total ? (object?)_lines.Sum(l => Convert.ToDecimal(l.Cells[i] ?? 0m)) : null).ToArray();
            // The first column that is neither totalled nor numeric gets the "Total" label; in
            // Daily Sales Summary that is the Day column. When no such column exists, the line has
            // no label.
            int labelColumn = report.Columns.FindIndex(c => !c.Total && c.Kind is Kind.Text or Kind.Date or Kind.DateTime);
            if (labelColumn >= 0) totals[labelColumn] = "Total";
            _lines.Add(new ReportLine { Cells = totals, IsTotal = true });
        }

        // Binding the same list the export and print code read keeps all three in step.
        ResultGrid.ItemsSource = _lines;
        _shown = report;
    }

    /// <summary>
    /// Clears the grid and forgets the shown report, so Export and Print report that nothing has
    /// been run.
    /// </summary>
    private void ClearGrid()
    {
        ResultGrid.ItemsSource = null;
        ResultGrid.Columns.Clear();
        _lines = [];
        _shown = null;
    }

    /// <summary>
    /// Formats shared by grid bindings and printing. The quoted '%' is literal, so a stored 12.5
    /// shows as "12.5%" instead of being multiplied by 100. Quantities show up to three decimals
    /// without trailing zeros, so 2.5 gives "2.5" and 3 gives "3".
    /// </summary>
    private static string? DisplayFormat(Kind kind) => kind switch
    {
        Kind.Date => "dd/MM/yyyy",
        Kind.DateTime => "dd/MM/yyyy HH:mm",
        Kind.Integer => "N0",
        Kind.Quantity => "#,##0.###",
        Kind.Money => "N2",
        Kind.Percent => "0.0'%'",
        _ => null
    };

    /// <summary>
    /// Strings, such as the "Total" label, pass through unchanged; Text kinds have no format and
    /// fall back to ToString.
    /// </summary>
    private static string FormatCell(object? value, Kind kind) => value switch
    {
        null => "",
        string s => s,
        IFormattable f when DisplayFormat(kind) is { } fmt => f.ToString(fmt, System.Globalization.CultureInfo.CurrentCulture),
        _ => value.ToString() ?? ""
    };

    // -- Export ------------------------------------------------------------------------------------------------------

    private void Export_Click(object sender, RoutedEventArgs e)
    {
        // Only exports after a successful run; an empty result also has nothing to export.
        if (_shown is null || _lines.Count == 0)
        {
            SetStatus("Run a report first.", true);
            return;
        }

        var dialog = new SaveFileDialog
        {
            Filter = "CSV file (*.csv)|*.csv",
            FileName = $"{_shown.Name} {DateTime.Now:yyyy-MM-dd HHmm}.csv"
        };
        if (dialog.ShowDialog(this) != true) return;

        // I/O errors are shown in the status line instead of escaping the click handler.
        try
        {
            var csv = new StringBuilder();
            // Writes the header line, then every line in _lines, including the totals line.
            csv.AppendLine(string.Join(",", _shown.Columns.Select(c => Csv(c.Header))));
            foreach (var line in _lines)
                csv.AppendLine(string.Join(",", _shown.Columns.Select((c, i) => Csv(CsvValue(line.Cells[i], c.Kind)))));

            // The UTF8Encoding(true) writes a byte order mark so spreadsheet programs detect
            // UTF-8.
            File.WriteAllText(dialog.FileName, csv.ToString(), new UTF8Encoding(true));
            SetStatus("Saved " + Path.GetFileName(dialog.FileName) + ".");
        }
        catch (Exception ex)
        {
            SetStatus(ex.Message, true);
        }
    }

    /// <summary>
    /// Uses the invariant culture, with no thousands separators, so 1234.5 is written as "1234.5".
    /// Dates are written year-month-day, with the time only for DateTime columns.
    /// </summary>
    private static string CsvValue(object? value, Kind kind) => value switch
    {
        null => "",
        DateTime d => d.ToString(kind == Kind.DateTime ? "yyyy-MM-dd HH:mm" : "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => value.ToString() ?? ""
    };

    /// <summary>
    /// Quotes a field only when it contains a comma, quote or line break, doubling inner quotes:
    /// a,"b" becomes "a,""b""".
    /// </summary>
    private static string Csv(string text) =>
        text.IndexOfAny([',', '"', '\n', '\r']) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";

    // -- Printing ----------------------------------------------------------------------------------------------------

    private void Print_Click(object sender, RoutedEventArgs e)
    {
        // Only prints after a successful run.
        if (_shown is null || _lines.Count == 0)
        {
            SetStatus("Run a report first.", true);
            return;
        }

        var dialog = new PrintDialog();
        // Landscape is set before the dialog opens, so wide reports start in landscape and the
        // user can still change it.
        if (_shown.Columns.Count > 6) dialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
        if (dialog.ShowDialog() != true) return;

        try
        {
            // Lays the page out to the printer's printable area chosen in the dialog.
            var document = BuildPrintDocument(_shown, dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "Fiscal Counter - " + _shown.Name);
            SetStatus(_shown.Name + " sent to the printer.");
        }
        catch (Exception ex)
        {
            SetStatus(ex.Message, true);
        }
    }

    /// <summary>
    /// Builds a title, a subtitle with company, branch and period, a table of the shown lines and a
    /// footer with print time and user.
    /// </summary>
    private FlowDocument BuildPrintDocument(Report report, double width, double height)
    {
        var document = new FlowDocument
        {
            PageWidth = width,
            PageHeight = height,
            ColumnWidth = width,
            PagePadding = new Thickness(40),
            FontFamily = (FontFamily)FindResource("FontMain"),
            FontSize = 10
        };

        document.Blocks.Add(new Paragraph(new Run(report.Name)) { FontSize = 16, FontWeight = FontWeights.Bold, Margin = new Thickness(0) });
        document.Blocks.Add(new Paragraph(new Run($"{_session.Login.CompanyName} · {_session.Branch?.BranchName} · {_shownPeriod}"))
        {
            Foreground = Brushes.DimGray,
            Margin = new Thickness(0, 2, 0, 10)
        });

        // Column widths follow the same rule as the grid: fixed when set, otherwise a star share.
        var table = new Table { CellSpacing = 0 };
        foreach (var column in report.Columns)
            table.Columns.Add(new TableColumn { Width = column.Width > 0 ? new GridLength(column.Width) : new GridLength(1, GridUnitType.Star) });

        var group = new TableRowGroup();
        // The header row is bold and shaded; the totals line uses the same look through its
        // IsTotal flag.
        group.Rows.Add(PrintRow(report, report.Columns.Select(c => c.Header).ToArray(), bold: true, shaded: true));
        foreach (var line in _lines)
            group.Rows.Add(PrintRow(report, report.Columns.Select((c, i) => FormatCell(line.Cells[i], c.Kind)).ToArray(), line.IsTotal, line.IsTotal));
        table.RowGroups.Add(group);
        document.Blocks.Add(table);

        document.Blocks.Add(new Paragraph(new Run($"Printed {DateTime.Now:dd/MM/yyyy HH:mm} by {_session.Login.UserName}"))
        {
            Foreground = Brushes.DimGray,
            Margin = new Thickness(0, 10, 0, 0)
        });

        return document;
    }

    /// <summary>
    /// Builds one table row, aligning each cell like its grid column; cells must be in report
    /// column order, with one cell per column.
    /// </summary>
    private static TableRow PrintRow(Report report, string[] cells, bool bold, bool shaded)
    {
        var row = new TableRow();
        // Shading is used for the header row and the totals line.
        if (shaded) row.Background = new SolidColorBrush(Color.FromRgb(231, 238, 246));

        for (int i = 0; i < cells.Length; i++)
        {
            bool right = report.Columns[i].Kind is not (Kind.Text or Kind.Date or Kind.DateTime);
            row.Cells.Add(new TableCell(new Paragraph(new Run(cells[i]))
            {
                TextAlignment = right ? TextAlignment.Right : TextAlignment.Left,
                FontWeight = bold ? FontWeights.Bold : FontWeights.Normal,
                Margin = new Thickness(0)
            })
            {
                Padding = new Thickness(3, 2, 3, 2),
                BorderBrush = Brushes.LightGray,
                BorderThickness = new Thickness(0, 0, 0, 0.5)
            });
        }
        return row;
    }

    /// <summary>
    /// Disabling the report list also stops a selection change from starting another run while one
    /// is loading.
    /// </summary>
    private void SetBusy(bool busy, string? status = null)
    {
        _busy = busy;
        ReportList.IsEnabled = RunButton.IsEnabled = ExportButton.IsEnabled = PrintButton.IsEnabled = !busy;
        // A null cursor returns to the default arrow.
        Cursor = busy ? System.Windows.Input.Cursors.Wait : null;
        if (status is not null) SetStatus(status);
    }

    /// <summary>
    /// Errors and normal messages differ only in colour, taken from the "BrushDanger" and
    /// "BrushMuted" resources.
    /// </summary>
    private void SetStatus(string text, bool isError = false)
    {
        StatusText.Text = text;
        StatusText.Foreground = (Brush)FindResource(isError ? "BrushDanger" : "BrushMuted");
    }
}
