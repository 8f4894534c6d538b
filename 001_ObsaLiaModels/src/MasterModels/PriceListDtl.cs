/*
 * Holds one price-list line for an item and unit, priced either manually or as a percentage of the
 * master price.
 */
using System;

namespace ObsaLia.Models.MasterModels
{
    public class PriceListDtl
    {
        public int PriceListId { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public PriceEntryMode Mode { get; set; } = PriceEntryMode.Manual;
        public decimal PercentValue { get; set; } = 100m;
        public decimal ManualPrice { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string ItemRegionalName { get; set; }
        public string ItemTypeName { get; set; }
        public string ItemCategoryName { get; set; }
        public string UnitCode { get; set; }
        public decimal? MasterPrice { get; set; }

        /// <summary>
        /// Manual mode returns ManualPrice unchanged. Otherwise MasterPrice, or 0 when null, is
        /// scaled by PercentValue and rounded to two places with Math.Round's default to-even
        /// rounding. For example, 12.50 at 110 gives 13.75.
        /// </summary>
        public decimal EffectivePrice => Mode == PriceEntryMode.Manual
            ? ManualPrice
            : Math.Round((MasterPrice ?? 0m) * (PercentValue / 100m), 2);
    }
}
