/*
 * One open vendor credit with its source voucher and its original and remaining amounts.
 */
using System;

namespace ObsaLia.Models.NonDBModels;

public class VendorOpenCreditDto
{
    public int Id { get; set; }
    public int SourceType { get; set; }
    public int SourceTrId { get; set; }
    public string SourceFullVchNo { get; set; }
    public DateTime? SourceDate { get; set; }
    public decimal Amount { get; set; }
    public decimal RemainingAmount { get; set; }
    public DateTime CreatedAt { get; set; }
    /// <summary>
    /// SourceType 2 is labelled Vendor Credit; every other value is labelled Overpayment.
    /// </summary>
    public string SourceLabel => SourceType == 2
        ? "Vendor Credit"
        : "Overpayment";
}
