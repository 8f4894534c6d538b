/*
 * A list row for one packing record: voucher and creation times, item, unit, batch, packed
 * quantity, warehouse, branch, BOM and staff names, status and cancel reason. PackingDetailView
 * inherits it and adds costs, materials and stock rows.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class PackingListRow
    {
        public int Id { get; set; }
        public DateTime VchDateTime { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? BatchNumber { get; set; }
        public decimal PackedQty { get; set; }
        public int WarehouseId { get; set; }
        public string? WarehouseName { get; set; }
        public string? BranchName { get; set; }
        public string? PackageBOMName { get; set; }
        public string? PackingStaffName { get; set; }
        public PackingRecordStatus Status { get; set; }
        public string? CancelReason { get; set; }
    }
}
