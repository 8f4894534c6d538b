namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// سطر لیست رسید برای فرم «صدور فاکتور خرید».
    /// </summary>
    public class PoReceiptRow
    {
        /// <summary>
        /// The goods-receipt Id, which is passed on when a purchase bill is issued.
        /// </summary>
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// Status decides whether the receipt can still be billed.
        /// </summary>
        public GoodsReceiptStatus Status { get; set; }
    }
}
