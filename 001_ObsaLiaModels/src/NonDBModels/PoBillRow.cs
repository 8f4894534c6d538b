namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// سطر لیست فاکتور خرید (PurchaseBill) برای صفحه مبدأ مرجوعی.
    /// </summary>
    public class PoBillRow
    {
        /// <summary>
        /// The Id of the bill that the return refers back to.
        /// </summary>
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>منبع فاکتور</summary>
        public string Source { get; set; } = "";
        /// <summary>
        /// This total includes tax.
        /// </summary>
        public decimal TotalAmountWithTax { get; set; }
        /// <summary>
        /// Bill status decides whether a return is allowed.
        /// </summary>
        public BillStatus Status { get; set; }
    }
}
