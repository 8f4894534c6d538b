using System;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// One row of a vendor's Account Ledger — a purchase voucher or payment on the
/// vendor account. Only returned for labels whose backing MVC report exists
/// (AC_ModuleReportsTypes.LabelMvcExists); see ReportController._VendorAccountLedgerFromMvc.
/// </summary>
public class VendorLedgerRow
{
    public DateTime TranDate { get; set; }
    public string RefType { get; set; } = "";
    public string FullVchNo { get; set; } = "";
    public decimal DrAmount { get; set; }
    public decimal CrAmount { get; set; }
    /// <summary>
    /// The running balance accumulates row to row, so it is only meaningful in the order the rows
    /// are returned.
    /// </summary>
    public decimal RunningBalance { get; set; }
    public string Narration { get; set; }
}
