/*
 * Holds the request and result shapes for purchase analysis, sales targets and target achievement,
 * plus the stored settings of a scheduled analysis email. Purchase rows and totals pair current
 * figures with nullable compare figures. Net purchases are derived as purchases minus returns on
 * each read. Target lines keep their values in twelve-element arrays by default.
 */
namespace ObsaLia.Models.ReportModels;

/// <summary>Common filters for the purchase analytics pages.</summary>
public class PurchaseRequest
{
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public AnalysisCompareMode CompareMode { get; set; } = AnalysisCompareMode.PreviousPeriod;
    public List<int>? BranchIds { get; set; }
    public bool IncludeTax { get; set; }

    public PurchaseDimension Dimension { get; set; } = PurchaseDimension.Vendor;
    /// <summary>
    /// Top defaults to 200 and is only a number here; nothing in these models bounds it or ties it
    /// to Truncated.
    /// </summary>
    public int Top { get; set; } = 200;
}

public class PurchaseRow
{
    public int Rank { get; set; }
    public string Key { get; set; } = "";
    public string? Code { get; set; }
    public string Name { get; set; } = "";

    public PurchaseFigures Current { get; set; } = new();
    public PurchaseFigures? Compare { get; set; }

    public decimal SharePercent { get; set; }
    public decimal? GrowthPercent { get; set; }
}

/// <summary>Figures behind <see cref="PurchaseRow"/>.</summary>
public class PurchaseFigures
{
    public decimal Purchases { get; set; }
    public decimal Returns { get; set; }
    /// <summary>
    /// NetPurchases is computed on each read and not stored. Example: purchases 1200 and returns
    /// 200 give 1000, and returns larger than purchases give a negative value.
    /// </summary>
    public decimal NetPurchases => Purchases - Returns;

    public decimal Quantity { get; set; }

    public int Bills { get; set; }
    public int Vendors { get; set; }
}

public class PurchaseAnalysis
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public AnalysisPeriodInfo? ComparePeriod { get; set; }
    public PurchaseDimension Dimension { get; set; }
    public List<PurchaseRow> Rows { get; set; } = new();
    public PurchaseFigures Total { get; set; } = new();
    public PurchaseFigures? CompareTotal { get; set; }
    public bool Truncated { get; set; }
}

public class SalesTarget
{
    public int Id { get; set; }
    public int TargetYear { get; set; }
    public int TargetMonth { get; set; }
    public SalesTargetType TargetType { get; set; }
    public int RefId { get; set; }
    public decimal NetSalesTarget { get; set; }
    public decimal GrossProfitTarget { get; set; }
}

public class SalesTargetYear
{
    public int Year { get; set; }
    public SalesTargetType TargetType { get; set; }
    public List<SalesTargetLine> Lines { get; set; } = new();
}

public class SalesTargetLine
{
    public int RefId { get; set; }
    public string Name { get; set; } = "";
    /// <summary>
    /// Both arrays default to twelve zeros, but the setters accept an array of any length, so code
    /// that indexes them must not assume twelve entries after a replacement.
    /// </summary>
    public decimal[] NetSales { get; set; } = new decimal[12];
    public decimal[] GrossProfit { get; set; } = new decimal[12];
}

public class TargetAchievementRow
{
    public int RefId { get; set; }
    public string Name { get; set; } = "";
    public decimal NetSalesTarget { get; set; }
    public decimal NetSales { get; set; }
    /// <summary>
    /// The achieved percentages are nullable while the targets and actuals are not, so a row can
    /// carry a target and an actual with no percentage set.
    /// </summary>
    public decimal? NetSalesAchievedPercent { get; set; }
    public decimal GrossProfitTarget { get; set; }
    public decimal GrossProfit { get; set; }
    public decimal? GrossProfitAchievedPercent { get; set; }
    public decimal FullMonthsNetSalesTarget { get; set; }
}

public class TargetAchievement
{
    public AnalysisPeriodInfo Period { get; set; } = new();
    public SalesTargetType TargetType { get; set; }
    public bool HasTargets { get; set; }
    public List<TargetAchievementRow> Rows { get; set; } = new();
}

public class TargetAchievementRequest
{
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public List<int>? BranchIds { get; set; }
    public bool IncludeTax { get; set; }
    public SalesTargetType TargetType { get; set; } = SalesTargetType.Company;
}

public class AnalysisEmailSchedule
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public bool IsActive { get; set; } = true;
    public AnalysisEmailFrequency Frequency { get; set; } = AnalysisEmailFrequency.Weekly;
    /// <summary>
    /// The defaults describe a weekly send at hour 8 with a zero UTC offset, and both the
    /// day-of-week and day-of-month fields are set to 1 whatever the frequency.
    /// </summary>
    public int SendHour { get; set; } = 8;
    public int? SendDayOfWeek { get; set; } = 1;
    public int? SendDayOfMonth { get; set; } = 1;
    public int UtcOffsetMinutes { get; set; }
    /// <summary>
    /// Recipients and BranchIds are single strings, unlike the List&lt;int&gt; BranchIds on the
    /// request types, so whoever reads them as lists has to split or parse them.
    /// </summary>
    public string Recipients { get; set; } = "";
    public string? BranchIds { get; set; }
    public bool IncludeTax { get; set; }
    public DateTime? LastSentAt { get; set; }
    public string? LastError { get; set; }
    public int UserIdAdd { get; set; }
    public string? CreatedByName { get; set; }
}
