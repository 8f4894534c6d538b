/*
 * One numbered line of an inventory adjustment. It holds the item and unit, the in-hand quantity,
 * the new quantity, the adjusted quantity and a rate, plus the batch allocations and the item's
 * tracking method.
 */
using ObsaLia.Models;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryAdjustmentDetail
    {
        public int Id { get; set; }
        public int AdjustmentId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal InHandQty { get; set; }
        public decimal NewQty { get; set; }
        /// <summary>
        /// AdjustedQty is stored, not derived; nothing in this class ties it to NewQty minus
        /// InHandQty.
        /// </summary>
        public decimal AdjustedQty { get; set; }
        public decimal Rate { get; set; }

        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
        public InventoryTrackingMethod TrackingMethod { get; set; }
        public List<BatchAllocation> BatchAllocations { get; set; } = new();
        /// <summary>
        /// Formats the allocations as comma-separated "batch (qty)" pairs with N2 quantities, or
        /// returns an empty string when there are none.
        /// </summary>
        public string BatchSummary =>
            BatchAllocations == null || !BatchAllocations.Any() ? ""
            : string.Join(", ", BatchAllocations.Select(a => $"{a.BatchNumber} ({a.Qty:N2})"));
    }
}
