/*
 * One numbered component line of a build assembly: the item and unit consumed, the BOM quantity
 * beside the actual quantity, and the cost. It also holds the batch allocations drawn for the line
 * and the item's tracking method.
 */
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class BuildAssemblyDetail
    {
        public int Id { get; set; }
        public int BuildAssemblyId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal BOMQty { get; set; }
        public decimal ActualQty { get; set; }
        public decimal Cost { get; set; }

        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
        public List<ItemUnit>? AvailableUnits { get; set; }
        public List<BatchAllocation> BatchAllocations { get; set; } = new();
        public InventoryTrackingMethod TrackingMethod { get; set; }
        /// <summary>
        /// Joins each allocation as its batch number plus quantity in N2 format under the current
        /// culture, separated by commas, and yields an empty string when the list is null or empty.
        /// For example, batches A with 1.5 and B with 2 read "A (1.50), B (2.00)".
        /// </summary>
        public string BatchSummary =>
            BatchAllocations == null || !BatchAllocations.Any() ? ""
            : string.Join(", ", BatchAllocations.Select(a => $"{a.BatchNumber} ({a.Qty:N2})"));
    }
}
