/*
 * Header of a build assembly voucher: branch, warehouse, the item produced from a BOM with a
 * multiplier, the output unit and quantity, a status, optional production staff and an optional
 * link to an assembly request. OutputBatchAllocations records batches for the produced output, and
 * Details holds the consumed component lines; both start as empty lists. The name and code
 * strings, the output item's tracking method and TotalMaterialCost are plain settable values and
 * are not computed here.
 */
using ObsaLia.Models;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class BuildAssemblyMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }
        public int ItemToProduceId { get; set; }
        public int BOMId { get; set; }
        /// <summary>
        /// Multiplier is a decimal, so it can hold a fractional multiple of the BOM quantity.
        /// </summary>
        public decimal Multiplier { get; set; }
        public int OutputUnitId { get; set; }
        public decimal OutputQty { get; set; }
        /// <summary>
        /// Status starts at Draft on a new instance.
        /// </summary>
        public BuildAssemblyStatus Status { get; set; } = BuildAssemblyStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public int? ProductionStaffId { get; set; }
        public string? ProductionStaffName { get; set; }
        /// <summary>
        /// Nullable, so a build assembly can exist without a request behind it;
        /// AssemblyRequest.BuildAssemblyId holds the link in the other direction.
        /// </summary>
        public int? AssemblyRequestId { get; set; }

        public List<BatchAllocation> OutputBatchAllocations { get; set; } = new();

        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? ItemToProduceName { get; set; }
        public string? ItemToProduceCode { get; set; }
        public string? BOMName { get; set; }
        public string? OutputUnitCode { get; set; }
        public InventoryTrackingMethod ItemToProduceTrackingMethod { get; set; }
        /// <summary>
        /// Nothing in this class keeps TotalMaterialCost equal to the sum of the Cost values in
        /// Details; whoever fills one must fill the other consistently.
        /// </summary>
        public decimal TotalMaterialCost { get; set; }

        public List<BuildAssemblyDetail> Details { get; set; } = new();
    }
}
