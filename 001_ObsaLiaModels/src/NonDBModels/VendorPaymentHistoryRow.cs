/*
 * One vendor payment row that keeps the amount paid separate from credit applied, plus the account
 * it was paid from.
 */
using System;

namespace ObsaLia.Models.NonDBModels;

public class VendorPaymentHistoryRow
{
    public int VendorId { get; set; }
    public string VendorName { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; } = "";
    public decimal AmountPaid { get; set; }
    public decimal CreditApplied { get; set; }
    public string PaidFromAccName { get; set; }
}
