/*
 * Holds the report filters and row shapes for the financial statements, the trial balance and the
 * account transaction listing. StatementRow derives its change columns from its two nullable
 * amounts on each read, so only Amount and CompareAmount need to be set.
 */
namespace ObsaLia.Models.ReportModels;

public class FinancialReportFilter
{
    /// <summary>
    /// All three dates default to DateTime.Today, taken when the filter is created (local midnight
    /// of that day), and HideZero starts true.
    /// </summary>
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;
    public DateTime AsOfDate { get; set; } = DateTime.Today;

    public List<int>? BranchIds { get; set; }

    public int? AccountId { get; set; }
    public int? ProjectId { get; set; }
    public FinancialCompareMode Compare { get; set; }

    public bool HideZero { get; set; } = true;
}

/// <summary>
/// One shape serves the balance sheet and the income statement. Level is the indent;
/// Change and ChangePercent are derived from the two amounts.
/// </summary>
public class StatementRow
{
    public StatementRowType RowType { get; set; }
    public int Level { get; set; }
    public int? AccId { get; set; }
    public string? AccNumber { get; set; }
    public string Label { get; set; } = "";
    public decimal? Amount { get; set; }
    public decimal? CompareAmount { get; set; }

    /// <summary>
    /// Change stays null unless both amounts are present, so a missing compare amount is not
    /// treated as zero.
    /// </summary>
    public decimal? Change => Amount is not null && CompareAmount is not null
        ? Amount.Value - CompareAmount.Value : null;

    /// <summary>
    /// Dividing by the absolute compare amount makes the sign follow the direction of change even
    /// for negative balances. The result is null when either amount is missing or the compare
    /// amount is zero, and it rounds to two decimals. Example: Amount -50 against CompareAmount
    /// -100 gives Change 50 and ChangePercent 50.00, where dividing by -100 would give -50.00.
    /// </summary>
    public decimal? ChangePercent => Amount is not null && CompareAmount is not null
        && CompareAmount != 0
        ? Math.Round((Amount.Value - CompareAmount.Value) / Math.Abs(CompareAmount.Value) * 100, 2) : null;
}

public class FinancialStatementResult
{
    public List<StatementRow> Rows { get; set; } = new();

    /// <summary>Period captions rendered in the two value columns of the printed statement.</summary>
    public string? Period { get; set; }
    public string? ComparePeriod { get; set; }

    /// <summary>Profile note, surfaced under the statement.</summary>
    public string? Note { get; set; }
}

public class TrialBalanceReportRow
{
    public int AccId { get; set; }
    public string? AccNumber { get; set; }
    public string? AccName { get; set; }
    public string? TypeName { get; set; }

    public decimal OpeningDr { get; set; }
    public decimal OpeningCr { get; set; }
    public decimal PeriodDr { get; set; }
    public decimal PeriodCr { get; set; }
    public decimal ClosingDr { get; set; }
    public decimal ClosingCr { get; set; }
}

public class AccountTransactionRow
{
    public long JournalId { get; set; }
    public DateTime TranDate { get; set; }
    public int AccId { get; set; }
    public string? AccNumber { get; set; }
    public string? AccName { get; set; }
    public string RefType { get; set; } = "";
    public int RefTrId { get; set; }
    public string? DocumentNo { get; set; }
    public string? PartyName { get; set; }
    public string? BranchName { get; set; }
    public string? Narration { get; set; }
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
    public decimal? Balance { get; set; }
    public string? PostedAccNumber { get; set; }
    public string? PostedAccName { get; set; }
}
