/*
 * Holds the result and request shapes for the sales, receivables, ABC, retention, pivot and profit
 * analyses. Beyond a few read-only properties that derive ratios and profit levels from stored
 * amounts on every read, the types carry no behaviour. Most results pair a current Period with an
 * optional ComparePeriod and matching nullable Compare figures, so a null compare side means no
 * comparison was filled in. Non-nullable lists and nested figure objects start as empty instances,
 * so a freshly created result can be enumerated without null checks.
 */
namespace ObsaLia.Models.ReportModels;

public class AnalysisOverview
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisPeriodInfo? ComparePeriod { get; set; }
    public AnalysisFigures Current { get; set; } = new();
    public AnalysisFigures? Compare { get; set; }
    public decimal Collections { get; set; }
    public decimal? CompareCollections { get; set; }

    public AnalysisDimension TrendGrain { get; set; }
    public List<AnalysisTrendPoint> Trend { get; set; } = new();

    public List<AnalysisReasonRow> CancelReasons { get; set; } = new();
}

public class AnalysisBreakdownRow
{
    public string Key { get; set; } = "";
    public string? Code { get; set; }
    public string Name { get; set; } = "";
    public AnalysisFigures Current { get; set; } = new();
    public AnalysisFigures? Compare { get; set; }
    public decimal SharePercent { get; set; }
    public decimal? GrowthPercent { get; set; }
    public int Rank { get; set; }
}

public class AnalysisBreakdown
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisPeriodInfo? ComparePeriod { get; set; }
    public AnalysisDimension Dimension { get; set; }
    public List<AnalysisBreakdownRow> Rows { get; set; } = new();
    public AnalysisFigures Total { get; set; } = new();
    public AnalysisFigures? CompareTotal { get; set; }
    public bool Truncated { get; set; }
}

/// <summary>Common scope for the accounts-receivable analytics pages.</summary>
public class ReceivablesRequest
{
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    /// <summary>
    /// By default the request compares with the previous period and breaks collections down by
    /// salesman, so a request built with only dates still has both choices made.
    /// </summary>
    public AnalysisCompareMode CompareMode { get; set; } = AnalysisCompareMode.PreviousPeriod;
    public List<int>? BranchIds { get; set; }
    public CollectionDimension CollectionDimension { get; set; } = CollectionDimension.Salesman;
    /// <summary>Aging bucket width in days.</summary>
    public int AgingInterval { get; set; } = 30;
}

public class ReceivablesFigures
{
    public decimal Outstanding { get; set; }
    public decimal Overdue { get; set; }
    public decimal Collections { get; set; }
    public decimal CreditSales { get; set; }
    public decimal AverageDaysToCollect { get; set; }
    public decimal DaysSalesOutstanding { get; set; }
    /// <summary>
    /// Gives the share of outstanding that is overdue, rounded to one decimal with decimal's
    /// default midpoint-to-even rounding. A zero Outstanding returns 0 instead of throwing
    /// DivideByZeroException. Example: Overdue 200 of Outstanding 800 gives 25.0, and 1 of 3 gives
    /// 33.3.
    /// </summary>
    public decimal OverduePercent => Outstanding == 0
        ? 0 : Math.Round(Overdue / Outstanding * 100, 1);
}

public class ReceivablesTrendPoint
{
    public string Label { get; set; } = "";
    public decimal Invoiced { get; set; }
    public decimal Settled { get; set; }
    public decimal Outstanding { get; set; }
}

public class AgingBucketRow
{
    public int Bucket { get; set; }
    public string Label { get; set; } = "";
    public decimal Amount { get; set; }
    public int Documents { get; set; }
    public decimal? CompareAmount { get; set; }
}

public class TopDebtorRow
{
    public int CustomerId { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = "";
    public decimal Outstanding { get; set; }
    public decimal Overdue { get; set; }
    public int OldestDaysOverdue { get; set; }
}

public class ReceivablesAnalysis
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisPeriodInfo? ComparePeriod { get; set; }
    public ReceivablesFigures Current { get; set; } = new();
    public ReceivablesFigures? Compare { get; set; }
    public AnalysisDimension TrendGrain { get; set; }
    public CollectionDimension CollectionDimension { get; set; }
    public List<ReceivablesTrendPoint> Trend { get; set; } = new();
    public List<AgingBucketRow> Aging { get; set; } = new();
    public List<CollectionRow> Collections { get; set; } = new();
    public List<TopDebtorRow> TopDebtors { get; set; } = new();
}

public class AbcClassSummary
{
    public string Class { get; set; } = "";
    public int Count { get; set; }
    public decimal CountPercent { get; set; }
    public decimal NetSales { get; set; }
    public decimal SharePercent { get; set; }
}

public class AbcAnalysis
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisDimension Dimension { get; set; }
    /// <summary>
    /// ThresholdA and ThresholdB are only stored here, and nothing in this type checks their order
    /// or range.
    /// </summary>
    public decimal ThresholdA { get; set; }
    public decimal ThresholdB { get; set; }
    public List<AbcClassSummary> Classes { get; set; } = new();
    public List<AbcRow> Rows { get; set; } = new();
}

public class RetentionCustomerRow
{
    public int CustomerId { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = "";
    public decimal NetSales { get; set; }
    public decimal CompareNetSales { get; set; }
    public RetentionStatus Status { get; set; }
    public DateTime? FirstInvoiceDate { get; set; }
    public DateTime? LastInvoiceDate { get; set; }
}

public class RetentionStatusSummary
{
    public RetentionStatus Status { get; set; }
    public int Customers { get; set; }
    public decimal NetSales { get; set; }
    public decimal CompareNetSales { get; set; }
}

public class RetentionAnalysis
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    /// <summary>
    /// Unlike the other results, the compare period here is non-nullable and starts as an empty
    /// instance, so a retention result always carries a second period object.
    /// </summary>
    public AnalysisPeriodInfo ComparePeriod { get; set; } = new();
    public decimal RetentionPercent { get; set; }
    public List<RetentionStatusSummary> Summary { get; set; } = new();
    public List<RetentionCustomerRow> Customers { get; set; } = new();
}

public class AnalysisPivotHeader
{
    public string Key { get; set; } = "";
    public string Name { get; set; } = "";
}

public class AnalysisPivot
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisDimension RowDimension { get; set; }
    public AnalysisDimension ColumnDimension { get; set; }
    public AnalysisMeasure Measure { get; set; }
    public List<AnalysisPivotHeader> Rows { get; set; } = new();
    public List<AnalysisPivotHeader> Columns { get; set; } = new();
    /// <summary>
    /// Cells is a two-level dictionary, outer key then inner key, with the totals and GrandTotal
    /// kept separately. Nothing here keeps the totals in step with the cells, so whoever fills the
    /// pivot must set them. Reading a never-stored key pair through the indexer throws
    /// KeyNotFoundException, so readers should use TryGetValue.
    /// </summary>
    public Dictionary<string, Dictionary<string, decimal>> Cells { get; set; } = new();
    public Dictionary<string, decimal> RowTotals { get; set; } = new();
    public Dictionary<string, decimal> ColumnTotals { get; set; } = new();
    public decimal GrandTotal { get; set; }
    public bool Truncated { get; set; }
}

public class ProfitFigures
{
    public decimal Income { get; set; }
    public decimal CostOfSales { get; set; }
    /// <summary>
    /// Profit levels are computed on each read as a chain: gross is income minus cost of sales,
    /// operating is gross minus operating expenses, and net is operating plus other income minus
    /// other expenses. Example: income 1000, cost 600, operating expenses 150, other income 20 and
    /// other expenses 30 give 400, 250 and 240.
    /// </summary>
    public decimal GrossProfit => Income - CostOfSales;
    public decimal OperatingExpenses { get; set; }
    public decimal OperatingProfit => GrossProfit - OperatingExpenses;
    public decimal OtherIncome { get; set; }
    public decimal OtherExpenses { get; set; }
    public decimal NetProfit => OperatingProfit + OtherIncome - OtherExpenses;
    /// <summary>
    /// Both margins divide by Income, round to one decimal and return 0 when income is zero. With
    /// the numbers above, the gross margin is 40.0 and the net margin is 24.0.
    /// </summary>
    public decimal GrossMarginPercent => Income == 0
        ? 0 : Math.Round(GrossProfit / Income * 100, 1);
    public decimal NetMarginPercent => Income == 0
        ? 0 : Math.Round(NetProfit / Income * 100, 1);
}

public class ProfitTrendPoint
{
    public string Label { get; set; } = "";
    public decimal Income { get; set; }
    public decimal Expenses { get; set; }
    public decimal NetProfit { get; set; }
    /// <summary>
    /// CompareNetProfit is a plain decimal, so a point with no comparison reads as 0 rather than
    /// null.
    /// </summary>
    public decimal CompareNetProfit { get; set; }
}

public class ExpenseAccountRow
{
    public int AccId { get; set; }
    public string? AccNumber { get; set; }
    public string AccName { get; set; } = "";
    public string TypeName { get; set; } = "";
    public decimal Amount { get; set; }
    /// <summary>
    /// CompareAmount and GrowthPercent are nullable while SharePercent and PercentOfIncome are not,
    /// and all of them are stored as given with no derivation in this type.
    /// </summary>
    public decimal? CompareAmount { get; set; }
    public decimal? GrowthPercent { get; set; }
    public decimal SharePercent { get; set; }
    public decimal PercentOfIncome { get; set; }
}

public class ProfitAnalysis
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisPeriodInfo? ComparePeriod { get; set; }
    public ProfitFigures Current { get; set; } = new();
    public ProfitFigures? Compare { get; set; }
    public AnalysisDimension TrendGrain { get; set; }
    public List<ProfitTrendPoint> Trend { get; set; } = new();
    public List<ExpenseAccountRow> Expenses { get; set; } = new();
}
