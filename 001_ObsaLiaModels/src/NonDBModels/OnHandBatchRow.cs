namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// یک BATCH موجود در یک انبار، همراه با وضعیت موجودی.
    /// </summary>
    public class OnHandBatchRow
    {
        /// <summary>
        /// Identifies the batch within the warehouse.
        /// </summary>
        public string BatchNumber { get; set; } = "";
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// Holds the quantity on hand, so the chosen amount should not exceed it.
        /// </summary>
        public decimal OnHandQty { get; set; }
        /// <summary>
        /// Defaults to Available when nothing sets it.
        /// </summary>
        public StockStatus StockStatus { get; set; } = StockStatus.Available;
        /// <summary>مقدار انتخاب‌شده از این BATCH.</summary>
        public decimal SelectedQty { get; set; }
    }
}
