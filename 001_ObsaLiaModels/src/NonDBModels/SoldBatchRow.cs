namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// یک Man‌Batch/Batch از یک فاکتور فروش مشخص + مانده قابل برگشت هر کدام.
    /// </summary>
    public class SoldBatchRow
    {
        public string BatchNumber { get; set; } = "";
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        /// <summary>
        /// Counted for this batch on this sales bill only.
        /// </summary>
        public decimal SoldQty { get; set; }
        public decimal AlreadyReturnedQty { get; set; }
        /// <summary>
        /// Not clamped, so it can go negative. For example, 8 sold − 3 returned = 5.
        /// </summary>
        public decimal AvailableToReturn => SoldQty - AlreadyReturnedQty;
    }
}
