/*
 * Header of an inventory usage voucher: branch, warehouse, a reason (Usage by default), an account
 * id, a status starting at Draft, and the voucher's lines. TotalCost is not stored; it is
 * recomputed from Details on every read.
 */
using ObsaLia.Models;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryUsageMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }
        public InventoryUsageReason Reason { get; set; } = InventoryUsageReason.Usage;
        public int AccId { get; set; }
        public InventoryUsageStatus Status { get; set; } = InventoryUsageStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? AccName { get; set; }
        /// <summary>
        /// Sums each line's Cost, so lines costing 10.50 and 4.25 give 14.75, and an empty Details
        /// gives 0. Because it enumerates Details, assigning null to Details makes this getter
        /// throw.
        /// </summary>
        public decimal TotalCost => Details.Sum(d => d.Cost);
        public List<InventoryUsageDetail> Details { get; set; } = new();
    }
}
