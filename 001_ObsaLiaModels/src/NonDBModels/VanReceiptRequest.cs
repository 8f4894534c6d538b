/*
 * Body for recording a customer receipt, optionally tied to a van, whose payment is split across
 * per-document allocations.
 */
using System.Collections.Generic;

namespace ObsaLia.Models.NonDBModels;

public class VanReceiptRequest
{
    public int? VanId { get; set; }
    public int CustomerId { get; set; }
    public int BranchId { get; set; }
    public int PayModeId { get; set; }
    public int UserId { get; set; }
    public List<VanReceiptAllocation> Allocations { get; set; } = new();
}

public class VanReceiptAllocation
{
    /// <summary>
    /// How Id is read depends on SourceType, which defaults to Invoice.
    /// </summary>
    public int Id { get; set; }                  // TrId of invoice/adjustment, or OpenCreditId
    public string SourceType { get; set; } = "Invoice";  // Invoice | Adjustment | Refund | Credit
    public decimal PayAmount { get; set; }
}
