namespace ObsaLia.Models.ReportModels;

/// <summary>Filter set shared by the Period Summary and Trend Comparison reports.</summary>
public class PeriodSummaryFilter
{
    /// <summary>
    /// Both dates default to today, so an untouched filter covers a single day.
    /// </summary>
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;

    /// <summary>Null or empty = all branches.</summary>
    public List<int>? BranchIds { get; set; }

    /// <summary>PeriodSummaryKinds constant for a drill-down, or null.</summary>
    public string? Kind { get; set; }

    /// <summary>Expense account for a per-account drill-down, or null.</summary>
    public int? ExpenseAccountId { get; set; }

    /// <summary>Trend Comparison only — "day" / "week" / "month" / "year" bucket width.</summary>
    public string GroupBy { get; set; } = "month";
}

/// <summary>Kind constants for the Period Summary lines, with their display labels.</summary>
public static class PeriodSummaryKinds
{
    public const string CashSales = "CashSales";
    public const string CreditSales = "CreditSales";
    public const string SalesReturns = "SalesReturns";
    public const string Purchases = "Purchases";
    public const string PurchaseReturns = "PurchaseReturns";
    public const string Expenses = "Expenses";
    /// <summary>
    /// CustomerReceipts, CashSaleReceipts, PdcReceived and VendorRefunds are also the Receipt
    /// Register kinds in ReceiptPaymentKinds, so renaming one changes both reports.
    /// </summary>
    public const string CustomerReceipts = "CustomerReceipts";
    public const string CashSaleReceipts = "CashSaleReceipts";
    public const string PdcReceived = "PdcReceived";
    public const string VendorRefunds = "VendorRefunds";
    public const string VendorPayments = "VendorPayments";
    public const string PdcIssued = "PdcIssued";
    public const string CustomerRefunds = "CustomerRefunds";
    public const string BankDeposits = "BankDeposits";
    public const string FundTransfers = "FundTransfers";
    public const string JournalVouchers = "JournalVouchers";

    /// <summary>Display label per kind constant.</summary>
    public static readonly Dictionary<string, string> Labels = new()
    {
        [CashSales] = "Cash Sales",
        [CreditSales] = "Credit Sales",
        [SalesReturns] = "Sales Returns (Credit Notes)",
        [Purchases] = "Purchases (Bills)",
        [PurchaseReturns] = "Purchase Returns (Vendor Credits)",
        [Expenses] = "Expenses",
        [CustomerReceipts] = "Customer Receipts",
        [CashSaleReceipts] = "Cash Sales Received",
        [PdcReceived] = "Post-dated Cheques Received",
        [VendorRefunds] = "Refunds Received from Vendors",
        [VendorPayments] = "Vendor Payments",
        [PdcIssued] = "Post-dated Cheques Issued",
        [CustomerRefunds] = "Refunds Paid to Customers",
        [BankDeposits] = "Bank Deposits",
        [FundTransfers] = "Fund Transfers",
        [JournalVouchers] = "Journal Vouchers"
    };
}

/// <summary>One labelled movement line or per-expense-account line of the Period Summary.</summary>
public class PeriodSummaryRow
{
    /// <summary>"Line" = a labelled movement row, "Expense" = one expense account's total, "Total" = section or overall total.</summary>
    public string RowType { get; set; } = "Line";

    /// <summary>Which section a Line row falls under — "Receipts", "Payments" or "Journal" — empty on Expense/Total rows.</summary>
    public string Section { get; set; } = "";

    /// <summary>PeriodSummaryKinds constant for Line rows, empty on Expense/Total rows.</summary>
    public string? Kind { get; set; }

    public string Description { get; set; } = "";

    /// <summary>Set only on Expense rows — the expense account's id, for a per-account drill-down.</summary>
    public int? ExpenseAccountId { get; set; }

    /// <summary>
    /// Nullable so a row can leave Count blank rather than show zero, for rows where no count
    /// applies.
    /// </summary>
    public int? Count { get; set; }

    /// <summary>
    /// Null means no figure for this row, which is different from a zero total.
    /// </summary>
    public decimal? Amount { get; set; }

    /// <summary>Tax amount, on the Sales and Purchases rows.</summary>
    public decimal? Tax { get; set; }

    /// <summary>Amount + tax together, on the Sales and Purchases rows.</summary>
    public decimal? Total { get; set; }
}

/// <summary>One bucket of the Trend Comparison flow — sales, returns, purchases and cash movement totals for the period starting at PeriodStart.</summary>
public class PeriodTrendRow
{
    /// <summary>Display label for the bucket — the full date on Day rows, a "start – end" range on Week rows, the month/year name otherwise.</summary>
    public string Period { get; set; } = "";

    /// <summary>
    /// Use PeriodStart, not the Period label, to order buckets; Week labels are text ranges that do
    /// not sort by date.
    /// </summary>
    public DateTime PeriodStart { get; set; }

    public decimal Sales { get; set; }
    public decimal SalesReturns { get; set; }

    /// <summary>Sales − SalesReturns.</summary>
    public decimal NetSales { get; set; }

    public decimal Purchases { get; set; }
    public decimal PurchaseReturns { get; set; }

    /// <summary>Purchases − PurchaseReturns.</summary>
    public decimal NetPurchases { get; set; }

    public decimal Expenses { get; set; }
    public decimal Receipts { get; set; }
    public decimal Payments { get; set; }

    /// <summary>Receipts − Payments.</summary>
    public decimal NetCash { get; set; }
}
