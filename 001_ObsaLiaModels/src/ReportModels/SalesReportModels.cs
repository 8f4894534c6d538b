namespace ObsaLia.Models.ReportModels;

/// <summary>Filter for every Sales report (Monthly Trend, By Group, By Item, Invoice Details, Sales Returns & Details).</summary>
public class SalesReportFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;

    /// <summary>Null or empty = all branches.</summary>
    public List<int>? BranchIds { get; set; }

    public int? CustomerId { get; set; }
    public int? SalesManId { get; set; }
    public int? ItemId { get; set; }

    /// <summary>First segment of the hierarchical item-group path.</summary>
    public int? CategoryId { get; set; }
    public int? SubCategoryId { get; set; }

    /// <summary>Null = all invoice modes.</summary>
    public InvoiceMode? InvoiceMode { get; set; }

    public SalesReportPeriod Period { get; set; } = SalesReportPeriod.Month;
    public SalesTrendGroupBy TrendGroupBy { get; set; } = SalesTrendGroupBy.Item;
    public SalesTrendMeasure Measure { get; set; } = SalesTrendMeasure.Value;

    /// <summary>Monthly Trend only — the period the report's figures are compared against.</summary>
    public SalesTrendCompare Compare { get; set; } = SalesTrendCompare.PreviousMonth;

    /// <summary>Sales − returns when true; gross sales only when false.</summary>
    public bool NetOfReturns { get; set; } = true;
}

public class MonthlyTrendRow
{
    public int GroupId { get; set; }
    public string GroupName { get; set; } = "";
    public string? GroupCode { get; set; }

    /// <summary>Secondary display text for the row.</summary>
    public string? SubText { get; set; }

    /// <summary>Base unit of measure.</summary>
    public string? UnitCode { get; set; }

    /// <summary>One cell per month of the report's from/to range, in month order.</summary>
    public List<decimal> Months { get; set; } = [];

    /// <summary>One cell per month of the comparison window.</summary>
    public List<decimal> CompareMonths { get; set; } = [];

    public decimal Total { get; set; }

    /// <summary>Total for the comparison window.</summary>
    public decimal CompareTotal { get; set; }

    /// <summary>
    /// Example: a total of 9,000 over three months gives 3,000.
    /// </summary>
    public decimal AveragePerMonth { get; set; }

    /// <summary>Populated by the view; the service leaves it 0.</summary>
    public decimal SharePercent { get; set; }
}

public class SalesByGroupRow
{
    public int GroupId { get; set; }
    public string GroupName { get; set; } = "";
    public string? GroupCode { get; set; }

    public int InvoiceCount { get; set; }
    public decimal Sales { get; set; }
    public decimal Tax { get; set; }
    public decimal SalesWithTax { get; set; }
    public decimal Returns { get; set; }
    /// <summary>
    /// Net sales depend on NetOfReturns; with it off, NetSales equals Sales.
    /// </summary>
    public decimal NetSales { get; set; }

    /// <summary>Populated by the view, same as MonthlyTrendRow.SharePercent.</summary>
    public decimal SharePercent { get; set; }
}

public class SalesByItemRow
{
    public int ItemId { get; set; }
    public string ItemName { get; set; } = "";
    public string? ItemCode { get; set; }
    public string? CategoryName { get; set; }

    public string? BaseUnitCode { get; set; }

    public decimal QtySold { get; set; }
    public decimal Sales { get; set; }

    /// <summary>Sales ÷ QtySold, 0 when nothing was sold.</summary>
    public decimal AveragePrice { get; set; }

    public decimal QtyReturned { get; set; }
    public decimal Returns { get; set; }

    /// <summary>
    /// Example: 40 sold and 5 returned give a NetQty of 35.
    /// </summary>
    public decimal NetQty { get; set; }
    public decimal NetSales { get; set; }

    /// <summary>Populated by the view, same as MonthlyTrendRow.SharePercent.</summary>
    public decimal SharePercent { get; set; }
}

public class InvoiceDetailsRow
{
    public int InvoiceId { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public DateTime? DueDate { get; set; }

    public string? CustomerName { get; set; }
    public string? SalesManName { get; set; }
    public string? BranchName { get; set; }

    public int Status { get; set; }
    public string StatusText { get; set; } = "";
    public int PaymentStatus { get; set; }
    /// <summary>
    /// Holds the InvoiceMode number as an int, not the enum the filter uses.
    /// </summary>
    public int InvoiceMode { get; set; }

    public string? CurrencyCode { get; set; }

    public decimal Sales { get; set; }
    public decimal Tax { get; set; }
    public decimal Total { get; set; }
    public decimal Paid { get; set; }
    public decimal BalanceDue { get; set; }

    /// <summary>Days past DueDate while there's a balance remaining, 0 otherwise.</summary>
    public int DaysOverdue { get; set; }
}

public class SalesReturnRow
{
    public int CreditNoteId { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }

    public string? CustomerName { get; set; }
    public string? InvoiceNo { get; set; }
    public string? BranchName { get; set; }
    public string? Reason { get; set; }

    public int Status { get; set; }
    public string StatusText { get; set; } = "";

    public decimal Amount { get; set; }
    public decimal Tax { get; set; }
    public decimal Total { get; set; }
    /// <summary>
    /// The credit note's value still open, as distinct from its Total.
    /// </summary>
    public decimal Balance { get; set; }
}

public class PaymentReceivedRow
{
    public int PaymentId { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }

    public string? CustomerName { get; set; }
    public string? BranchName { get; set; }
    public string? PayModeName { get; set; }
    public string? DepositAccName { get; set; }
    public string? CurrencyCode { get; set; }

    public decimal AmountReceived { get; set; }
    public decimal AmountApplied { get; set; }
    /// <summary>
    /// Example: 1,000 received with 700 applied leaves 300 unused.
    /// </summary>
    public decimal Unused { get; set; }
    public string? Note { get; set; }
}

/// <summary>One day (or period) of sales: gross, discount, net of discount, tax, returns and net sales.</summary>
public class SalesSummaryRow
{
    public DateTime PeriodStart { get; set; }
    public int InvoiceCount { get; set; }
    public decimal GrossSales { get; set; }
    public decimal Discount { get; set; }
    /// <summary>GrossSales less Discount, excluding tax.</summary>
    public decimal Sales { get; set; }
    public decimal Tax { get; set; }
    public decimal SalesWithTax { get; set; }
    public decimal Returns { get; set; }
    /// <summary>Sales less Returns, excluding tax.</summary>
    public decimal NetSales { get; set; }
}
