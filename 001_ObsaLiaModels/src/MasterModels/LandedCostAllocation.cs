/*
 * Models a landed-cost allocation voucher between a source expense bill and a target bill, along
 * with its per-line details. The header holds voucher numbering, the distribution method, the
 * allocated total and a status that starts Open with an optional cancel reason. It also holds the
 * branch, audit stamps and display-only voucher numbers and branch name. Each detail ties the
 * allocation to one target bill line and item. It records received, consumed and remaining
 * quantities as at allocation time, and splits its allocated amount into a per-unit cost and the
 * parts going to asset and to cost of goods sold.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.MasterModels
{
    // Book-only, like LandedCostBillAssignment.

    public class LandedCostAllocation
    {
        public int    Id            { get; set; }
        public string FullVchNo     { get; set; } = "";
        public int    VchNo         { get; set; }
        public int    VchTypeId     { get; set; }
        public DateTime VchDateTime { get; set; }

        public int TargetBillId        { get; set; }
        public int SourceExpenseBillId { get; set; }

        public LandedCostDistributionMethod DistributionMethod { get; set; }
        public decimal AllocatedAmount { get; set; }

        /// <summary>
        /// New allocations start Open. CancelReason stays null until the status changes.
        /// </summary>
        public LandedCostAllocationStatus Status { get; set; } = LandedCostAllocationStatus.Open;
        public string CancelReason { get; set; }

        public string Note { get; set; }

        public int BranchId { get; set; }

        public int      UserIdAdd    { get; set; }
        public int?     UserIdModify { get; set; }
        public DateTime CreatedAt    { get; set; }
        public DateTime? UpdatedAt   { get; set; }

        // Display-only context — NOT in the DB row itself.
        public string TargetBillFullVchNo        { get; set; }
        public string SourceExpenseBillFullVchNo { get; set; }
        public string BranchName                 { get; set; }

        /// <summary>
        /// Details starts as an empty list, so lines can be added without a null check.
        /// </summary>
        public List<LandedCostAllocationDetail> Details { get; set; } = new List<LandedCostAllocationDetail>();
    }

    public class LandedCostAllocationDetail
    {
        public int Id { get; set; }
        public int AllocationId { get; set; }
        public int TargetBillDetailId { get; set; }
        public int ItemId { get; set; }

        /// <summary>
        /// These record quantities as they stood at allocation time, not live stock.
        /// </summary>
        public decimal TotalQtyReceived              { get; set; }
        public decimal ConsumedQtyAtAllocationTime   { get; set; }
        public decimal RemainingQtyAtAllocationTime  { get; set; }

        public decimal AllocatedAmount { get; set; }
        public decimal CostPerUnit     { get; set; }
        public decimal AmountToAsset   { get; set; }
        public decimal AmountToCogs    { get; set; }

        // Display-only — not persisted.
        public string BatchNumber { get; set; }
        public string ItemName    { get; set; }
    }
}
