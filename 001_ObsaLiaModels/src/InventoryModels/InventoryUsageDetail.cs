/*
 * One numbered line of an inventory usage: item, unit, quantity and cost, with the item's tracking
 * method and batch allocations. BatchSummary renders the allocations as comma-separated "batch
 * (qty)" text in N2 format, or an empty string when there are none.
 */
using ObsaLia.Models;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryUsageDetail
    {
        public int Id { get; set; }
        public int UsageId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        public decimal Cost { get; set; }

        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
        public InventoryTrackingMethod TrackingMethod { get; set; }
        public List<BatchAllocation> BatchAllocations { get; set; } = new();
        public string BatchSummary =>
            BatchAllocations == null || !BatchAllocations.Any() ? ""
            : string.Join(", ", BatchAllocations.Select(a => $"{a.BatchNumber} ({a.Qty:N2})"));
    }
}
