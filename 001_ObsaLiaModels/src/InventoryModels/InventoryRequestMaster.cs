/*
 * Header of an inventory request between two locations: a requesting branch and warehouse, and a
 * target branch and warehouse. Status starts at Pending, and an optional id points to a linked
 * stock transfer. Details holds the requested lines and starts empty; the four name strings match
 * the four location ids.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryRequestMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int RequestingBranchId { get; set; }
        public int RequestingWarehouseId { get; set; }
        public int TargetBranchId { get; set; }
        public int TargetWarehouseId { get; set; }
        public InventoryRequestStatus Status { get; set; } = InventoryRequestStatus.Pending;
        /// <summary>
        /// Nullable, so a request can exist with no stock transfer tied to it.
        /// </summary>
        public int? LinkedStockTransferId { get; set; }
        public string? Note { get; set; }
        public string? CancelReason { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? RequestingBranchName { get; set; }
        public string? RequestingWarehouseName { get; set; }
        public string? TargetBranchName { get; set; }
        public string? TargetWarehouseName { get; set; }

        public List<InventoryRequestDetail> Details { get; set; } = new();
    }
}
