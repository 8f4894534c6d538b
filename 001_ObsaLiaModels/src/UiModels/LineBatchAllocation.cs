/*
 * Carries the batch numbers, stock status, expiry-related dates and quantity for a single batch,
 * as listed in an inventory-adjustment line's BatchAllocations.
 */
namespace ObsaLia.Models.UiModels
{
    /// <summary>
    /// One batch slice of an inventory/sales line.
    /// </summary>
    public class LineBatchAllocation
    {
        public string? BatchNumber    { get; set; }
        public string? ManBatchNumber { get; set; }

        /// <summary>
        /// A slice starts with Available status unless set otherwise.
        /// </summary>
        public StockStatus  StockStatus { get; set; } = StockStatus.Available;
        public DateTime?    ExpiryDate  { get; set; }
        public DateTime?    BestBeforeDate { get; set; }
        public DateTime?    AlertDate { get; set; }

        public decimal  Qty            { get; set; }
        public decimal? AvailableQty   { get; set; }
    }
}
