namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// یک Batch که از فاکتور خرید مبدأ خریداری شده + مانده قابل برگشت به تامین‌کننده.
    /// </summary>
    public class PurchasedBatchRow
    {
        public string BatchNumber { get; set; } = "";
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        /// <summary>
        /// Both quantities are for this batch on the source bill only.
        /// </summary>
        public decimal PurchasedQty { get; set; }
        public decimal AlreadyReturnedQty { get; set; }
        /// <summary>
        /// Not clamped, so it turns negative if returns ever exceed purchases. For example, 10 − 4
        /// = 6.
        /// </summary>
        public decimal AvailableToReturn => PurchasedQty - AlreadyReturnedQty;
        /// <summary>
        /// Must stay between 0 and AvailableToReturn.
        /// </summary>
        public decimal SelectedQty { get; set; }
    }
}
