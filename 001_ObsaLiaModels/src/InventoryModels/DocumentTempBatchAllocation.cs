/*
 * One batch allocation row keyed by a reference type and a detail line id, holding the batch
 * number, the quantity and an optional expiry date.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.InventoryModels
{
    public class DocumentTempBatchAllocation
    {
        public int Id { get; set; }
        public string RefType { get; set; } = "";
        public int RefDtlId { get; set; }
        public string BatchNumber { get; set; } = "";
        public decimal Qty { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
