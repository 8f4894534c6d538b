using System;

namespace ObsaLia.Models.ReportModels;

/// <summary>
/// Comparison period of an analysis report.
/// </summary>
public enum AnalysisCompareMode
{
    /// <summary>
    /// This uses the same numbers as FinancialCompareMode, but value 2 is named SamePeriodLastYear
    /// here and PreviousYear there.
    /// </summary>
    None = 0,
    PreviousPeriod = 1,
    SamePeriodLastYear = 2
}

/// <summary>
/// Stock-availability filter of the reorder report (0 All, 1 OutOfStock, 2 LowStock).
/// Out of stock = closing stock ≤ 0; Low stock = above 0 and below the minimum quantity.
/// </summary>
public enum ReorderStatusFilter
{
    /// <summary>
    /// With a minimum of 10, stock of 0 or -2 is OutOfStock, 4 is LowStock, and 10 is neither.
    /// </summary>
    All = 0,
    OutOfStock = 1,
    LowStock = 2
}

/// <summary>
/// The declared data kind of a report column.
/// </summary>
public enum ReportColumnKind
{
    Text = 1,
    Date = 2,
    Integer = 3,
    Number = 4,
    Money = 5,
    Percent = 6
}

public enum SalesTargetType
{
    Company = 1,
    Branch = 2,
    Salesperson = 3
}

/// <summary>
/// Sales analysis dimensions.
/// </summary>
public enum AnalysisDimension
{
    Branch = 1,
    Customer = 2,
    ClientGroup = 3,
    Salesman = 4,
    CreatedBy = 5,
    Item = 6,
    Category = 7,
    Brand = 8,
    /// <summary>
    /// Time dimensions start at 20, apart from the entity dimensions 1–8; Month is 22 here but 6 in
    /// PurchaseDimension.
    /// </summary>
    Day = 20,
    Week = 21,
    Month = 22,
    Quarter = 23,
    Year = 24
}

public enum AnalysisEmailFrequency
{
    Daily = 1,
    Weekly = 2,
    Monthly = 3
}

/// <summary>
/// Sales analysis measures.
/// </summary>
public enum AnalysisMeasure
{
    NetSales = 1,
    GrossSales = 2,
    Returns = 3,
    GrossProfit = 4,
    MarginPercent = 5,
    Quantity = 6,
    Invoices = 7,
    Customers = 8,
    AverageInvoice = 9,
    Cancelled = 10
}

/// <summary>Collection analysis dimensions.</summary>
public enum CollectionDimension { Salesman = 1, Branch = 2, PaymentMode = 3, Customer = 4 }

/// <summary>
/// Comparison period of a financial statement.
/// </summary>
public enum FinancialCompareMode
{
    None = 0,
    PreviousPeriod = 1,
    PreviousYear = 2
}

/// <summary>
/// Side of a group balance report: receivables or payables.
/// </summary>
public enum GroupReportSide
{
    Receivables = 1,
    Payables = 2
}

/// <summary>Purchase analysis dimensions.</summary>
public enum PurchaseDimension
{
    Vendor = 1,
    Item = 2,
    Category = 3,
    Brand = 4,
    Branch = 5,
    Month = 6
}

/// <summary>Customer retention status.</summary>
public enum RetentionStatus
{
    New = 1,
    Returning = 2,
    Reactivated = 3,
    Lost = 4
}

public enum SalesReportPeriod
{
    /// <summary>
    /// Day is 1 here but 20 in AnalysisDimension, so convert between them by name.
    /// </summary>
    Day = 1,
    Week = 2,
    Month = 3,
    Quarter = 4,
    Year = 5
}

public enum SalesTrendCompare
{
    PreviousMonth = 1,
    SameMonthLastYear = 2
}

public enum SalesTrendGroupBy
{
    Item = 1,
    Category = 2,
    SubCategory = 3,
    Customer = 4,
    Salesperson = 5,
    Branch = 6
}

public enum SalesTrendMeasure
{
    Value = 1,
    Quantity = 2
}

public enum StatementRowType
{
    Section = 1,
    Group = 2,
    Account = 3,
    Subtotal = 4,
    Total = 5
}

public enum TaxReportSource
{
    Output = 1,
    SalesReturn = 2,
    Input = 3,
    PurchaseReturn = 4
}
