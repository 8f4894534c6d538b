namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// One price-list level for an item in a given unit.
    /// </summary>
    public class ItemPriceListEntry
    {
        public string PriceListName { get; set; } = "";
        public int PriceListId { get; set; }
        /// <summary>
        /// This is the price actually charged at this level, next to MasterPrice, which is the base
        /// it is compared with.
        /// </summary>
        public decimal EffectivePrice { get; set; }
        public int UnitId { get; set; }
        public string? UnitCode { get; set; }
        /// <summary>قیمت پایهٔ سطح که به‌عنوان مبنای محاسبهٔ Markup استفاده می‌شود.</summary>
        public decimal MasterPrice { get; set; }
        /// <summary>آیا اختلاف قیمت این سطح به‌صورت تخفیف نمایش داده شود؟</summary>
        public bool DifferenceAsDiscount { get; set; }
    }
}
