using System;

namespace ObsaLia.Models.NonDBModels;

// Projection for VendorCreditController.GetAvailableCredits. Lives in NonDB rather than
// colocated with the controller because IQueryable projections inside EF aren't supported
// for ad-hoc anonymous types in this codebase (other pages that need this pattern, e.g.
// VanSaleController.GetOpenVanReceiptsJson, name their projection explicitly the same way).
public class VendorCreditRow
{
    public int Id { get; set; }
    /// <summary>
    /// This is the typed enum, while VendorOpenCreditDto carries the same source as a plain int.
    /// </summary>
    public VendorCreditSourceType SourceType { get; set; }
    public int SourceTrId { get; set; }
    public decimal Amount { get; set; }
    public decimal RemainingAmount { get; set; }
    public DateTime CreatedAt { get; set; }
}
