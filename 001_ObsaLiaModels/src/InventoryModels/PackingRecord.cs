/*
 * One packing record: an item packed under a package BOM in a warehouse, with an optional batch,
 * the packed quantity, optional packing staff, a status starting at Open, and its lines in
 * Details. The strings under the Nav comment hold display values for the ids above them.
 */
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class PackingRecord
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int PackageBOMId { get; set; }
        public int WarehouseId { get; set; }
        public string? BatchNumber { get; set; }
        public decimal PackedQty { get; set; }
        public int? PackingStaffId { get; set; }
        public PackingRecordStatus Status { get; set; } = PackingRecordStatus.Open;
        public string? Note { get; set; }
        public DateTime VchDateTime { get; set; }
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }

        // Nav
        public string? ItemName { get; set; }
        public string? PackageBOMName { get; set; }
        public string? PackingStaffName { get; set; }
        public List<PackingRecordDetail> Details { get; set; } = new();
    }
}
