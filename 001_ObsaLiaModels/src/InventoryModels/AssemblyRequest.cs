/*
 * Holds one assembly request: a voucher-numbered order to produce a quantity of one item, in a
 * given unit, from a chosen BOM, at a branch and warehouse. It also carries a target date, a
 * priority and a status. Nullable ids record optional production staff, a linked build assembly
 * and cancellation details. The trailing string properties hold display names and codes for the
 * ids above them.
 */
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.InventoryModels
{
    public class AssemblyRequest
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }
        public int ItemToProduceId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        public int BOMId { get; set; }
        public int? ProductionStaffId { get; set; }
        public DateTime TargetDate { get; set; }
        /// <summary>
        /// Priority starts at Normal and Status at Draft, so a newly constructed request holds
        /// those values until they are set.
        /// </summary>
        public AssemblyRequestPriority Priority { get; set; } = AssemblyRequestPriority.Normal;
        public AssemblyRequestStatus Status { get; set; } = AssemblyRequestStatus.Draft;
        /// <summary>
        /// Nullable link to a build assembly; BuildAssemblyVchNo is the matching voucher number
        /// text.
        /// </summary>
        public int? BuildAssemblyId { get; set; }
        public string? Note { get; set; }
        /// <summary>
        /// CancelReason, CancelledAt and CancelledBy are all nullable and together describe a
        /// cancellation; CancelledByName is the display name for CancelledBy.
        /// </summary>
        public string? CancelReason { get; set; }
        public DateTime? CancelledAt { get; set; }
        public int? CancelledBy { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? ItemToProduceName { get; set; }
        public string? ItemToProduceCode { get; set; }
        public string? UnitCode { get; set; }
        public string? BOMName { get; set; }
        public string? ProductionStaffName { get; set; }
        public string? BuildAssemblyVchNo { get; set; }
        public string? CancelledByName { get; set; }
    }
}
