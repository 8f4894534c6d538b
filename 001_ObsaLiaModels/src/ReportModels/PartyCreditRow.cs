/*
 * Plain data row with no logic: a party credit's source document, party and branch, and its
 * amount, used and remaining figures.
 */
namespace ObsaLia.Models.ReportModels;

/// <summary>One party credit line for the Party Credits report.</summary>
public class PartyCreditRow
{
    public int CreditId { get; set; }

    /// <summary>CreditSourceType value.</summary>
    public int SourceType { get; set; }
    /// <summary>
    /// Not derived from SourceType here; it stays empty until something fills it.
    /// </summary>
    public string SourceTypeText { get; set; } = "";

    public int SourceTrId { get; set; }
    public string? SourceNo { get; set; }
    public DateTime? SourceDate { get; set; }

    public string PartyName { get; set; }
    public string? BranchName { get; set; }

    public decimal Amount { get; set; }
    public decimal Used { get; set; }
    public decimal Remaining { get; set; }
}
