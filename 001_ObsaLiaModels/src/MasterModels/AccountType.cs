namespace ObsaLia.Models.MasterModels;

/// <summary>
/// Classification row for chart-of-accounts entries (Cash, Bank, Sales, etc.).
/// Stamped onto AC_ChartOfAccounts.AccTypeId; carries the 3-bucket MasterType
/// that decides whether the row appears on the Balance Sheet or Income Statement.
/// </summary>
public class AccountType
{
    /// <summary>
    /// Referenced by AC_ChartOfAccounts.AccTypeId.
    /// </summary>
    public int Id { get; set; }
    public string? TypeName { get; set; }

    /// <summary>
    /// 3-bucket classification — drives Balance Sheet vs Income Statement placement.
    /// Replaces the older ValueIncreaseBy ("Dr"/"Cr") + IsBalanceSheetType combo.
    /// </summary>
    public AccountMasterType MasterType { get; set; }

    /// <summary>
    /// Legacy "Dr"/"Cr" string — kept as a mappable column so existing data still
    /// reads, but new code should switch on MasterType instead.
    /// </summary>
    public string? ValueIncreaseBy { get; set; }

    /// <summary>
    /// Ordering of types in lists and reports.
    /// </summary>
    public int SortOrder { get; set; }
}
