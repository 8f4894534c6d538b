/*
 * Gathers an item's stock picture: its tracking method, per-warehouse and per-batch rows, and
 * totals for on-hand, packing and opening quantities.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ItemStockSummary
    {
        public InventoryTrackingMethod TrackingMethod { get; set; }
        public List<ItemWarehouseStockRow> WarehouseRows { get; set; } = [];
        public List<ItemBatchStockRow> BatchRows { get; set; } = [];
        public decimal TotalQtyInHand { get; set; }
        public decimal PackingQty { get; set; }
        public decimal OpeningQty { get; set; }
    }
}
