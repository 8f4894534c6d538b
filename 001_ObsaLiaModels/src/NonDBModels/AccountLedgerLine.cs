using ObsaLia.Models;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// One row of an account ledger — a posted voucher line plus its branch
/// and account labels.
/// </summary>
public class AccountLedgerLine
{
    /// <summary>
    /// Posting date of the voucher line.
    /// </summary>
    public DateTime TranDate { get; set; }
    public string?  RefType  { get; set; }
    /// <summary>
    /// RefType with RefTrId points back to the source document. ActivityRegistry.FromRefType maps
    /// that RefType to an activity.
    /// </summary>
    public int      RefTrId  { get; set; }
    public string?  FullVchNo { get; set; }
    public string?  Narration { get; set; }
    public decimal  DrAmount { get; set; }
    public decimal  CrAmount { get; set; }
    public string?  BranchName { get; set; }
    public string?  AccName { get; set; }

    // Signed change to the balance, set by the service.
    public decimal SignedDelta { get; set; }

    // Running total of SignedDelta from the opening balance through this row.
    public decimal RunningBalance { get; set; }
}

/// <summary>
/// ClosingBalance should equal the last line's RunningBalance, or OpeningBalance when Lines is
/// empty.
/// </summary>
public class AccountLedgerResult
{
    public decimal OpeningBalance { get; set; }
    public decimal ClosingBalance { get; set; }
    public List<AccountLedgerLine> Lines { get; set; } = new();
}
