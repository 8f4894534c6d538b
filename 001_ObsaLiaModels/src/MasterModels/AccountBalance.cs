using System;

namespace ObsaLia.Models.MasterModels;

/// <summary>
/// One pre-computed per-voucher per-account balance row. Lives in the live
/// tenant DB; rebuilt offline by ConfigureAccounts.dll from AC_Transactions.
/// See AccountBalanceDbContext for the full doc.
/// </summary>
public class AccountBalance
{
    /// <summary>
    /// One row per voucher (TrId) and account, with that voucher's balance figures for the account.
    /// </summary>
    public int TrId { get; set; }
    public int AccId { get; set; }
    public int BranchId { get; set; }
    public DateTime VchDate { get; set; }

    public decimal DrBalance { get; set; }
    public decimal CrBalance { get; set; }
    public decimal AccBalance { get; set; }

    /// <summary>Denormalised from chart-of-accounts for the simple Branch All filter path.</summary>
    public bool IsGroup { get; set; }
    public int AccTypeId { get; set; }
    public string? AccountName { get; set; }
}
