using System.Collections.Generic;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// A single node in the tree-structured Trial Balance / Balance Sheet response.
///
/// <code>
/// {
///   "accId": 7,
///   "accNumber": "11000",
///   "accName": "Current Assets",
///   "isGroup": true,
///   "level": 1,
///   "openingDr": 33000.00, "openingCr": 0, ... "closingCr": 0,
///   "children": [ { ... } ]
/// }
/// </code>
/// </summary>
public class TrialBalanceRow
{
    public int AccId { get; set; }
    public string AccNumber { get; set; }
    public string AccName { get; set; }
    /// <summary>
    /// ParentId links rows in flat results; hierarchical callers nest the same rows through
    /// Children instead.
    /// </summary>
    public int ParentId { get; set; }
    public bool IsGroup { get; set; }
    public int Level { get; set; }

    /// <summary>
    /// Nested child rows. Populated only when the caller asked for a hierarchical view
    /// (Trial Balance, Balance Sheet, Income Statement). Flat callers leave it empty.
    /// </summary>
    public List<TrialBalanceRow> Children { get; set; } = new();

    public decimal OpeningDr { get; set; }
    public decimal OpeningCr { get; set; }

    public decimal PeriodDr { get; set; }
    public decimal PeriodCr { get; set; }

    public decimal ClosingDr { get; set; }
    public decimal ClosingCr { get; set; }
}

/// <summary>
/// Flat per-account totals without the opening/period split, used where only net balances matter.
/// </summary>
public class TrialBalanceRowBasic
{
    public int AccId { get; set; }
    public string AccNumber { get; set; }
    public string AccName { get; set; } = "";

    /// <summary>3-bucket classification carried through from AccountType. Drives IsBalanceSheetAccount and Chart-of-Accounts group labels.</summary>
    public AccountMasterType MasterType { get; set; }

    public string TypeName { get; set; } = "";

    /// <summary>
    /// At most one of NetDr and NetCr is nonzero. For example, TotalDr 500 and TotalCr 300 give
    /// NetDr 200 and NetCr 0, and equal totals give 0 on both.
    /// </summary>
    public decimal TotalDr { get; set; }
    public decimal TotalCr { get; set; }

    /// <summary>Net Dr balance = TotalDr - TotalCr, clamped at zero.</summary>
    public decimal NetDr => (TotalDr > TotalCr) ? TotalDr - TotalCr : 0m;

    /// <summary>Net Cr balance = TotalCr - TotalDr, clamped at zero.</summary>
    public decimal NetCr => (TotalCr > TotalDr) ? TotalCr - TotalDr : 0m;
}
