/*
 * Plain data row with no logic for one refund of party credit: voucher, party, branch, paying
 * account, amount and note.
 */
namespace ObsaLia.Models.ReportModels;

/// <summary>One credit refund for the Refund History report.</summary>
public class CreditRefundRow
{
    public int RefundId { get; set; }
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; } = "";
    public string PartyName { get; set; }
    public string? BranchName { get; set; }
    public string? PaidFromAccName { get; set; }
    public decimal Amount { get; set; }
    public string? Note { get; set; }
}
