/*
 * Carries an inventory item master: codes and names, cost and base sell price, type and category,
 * base unit and default purchase and sale units, ledger account ids for each posting role, default
 * taxes, inventory tracking settings and optional POS menu data. Id fields sit beside name or code
 * fields and beside navigation objects for accounts, tax templates, units, portions, combo groups
 * and price list entries. DisplayName joins code and name, and ToString returns it, so an Item
 * placed directly in a list control shows as "code - name". DisplayTypeCategory builds a type and
 * category label and leaves out empty pieces.
 */
using ObsaLia.Models.PosModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.MasterModels
{
    public class Item
    {
        public int ItemId { get; set; }
        public int TypeId { get; set; }
        public bool RequiredPacking { get; set; }
        public required string ItemCode { get; set; }
        public string ItemPartNumber { get; set; }
        public string ItemName { get; set; }
        public string RegionalName { get; set; }
        public string Description { get; set; }
        public string BarCode { get; set; }
        public string ItemBrand { get; set; }
        public string ItemBrandModel { get; set; }
        public int ItemBrandMakeYear { get; set; }
        public decimal ItemCost { get; set; }
        public decimal BaseSellPrice { get; set; }
        public int CatId { get; set; }
        public int? SubCatId { get; set; }
        public int? AssetCategoryId { get; set; }   // FK → ItemAssetCategory
        public int BaseUnitId { get; set; }
        public string BaseUnitCode { get; set; }
        public bool HasMultiUnit { get; set; }
        /// <summary>
        /// Each default unit is kept three ways: the unit id, a decimal pack value and the unit
        /// code for display.
        /// </summary>
        public int DefUnitPurchase { get; set; }
        public decimal DefUnitPurchasePack { get; set; }
        public string DefUnitPurchaseCode { get; set; }
        public int DefUnitSale { get; set; }
        public decimal DefUnitSalePack { get; set; }
        public string DefUnitSaleCode { get; set; }
        public int PreferedClientId { get; set; }
        /// <summary>
        /// One ledger account id per posting role. These are plain ints, unlike the nullable ones
        /// on ItemCategory, so an unset role reads as 0.
        /// </summary>
        public int AccIdAsset { get; set; }
        public int AccIdIncome { get; set; }
        public int AccIdCogs { get; set; }
        public int AccIdProduction { get; set; }
        public int AccIdConsumption { get; set; }
        public int AccIdExp { get; set; }
        public int AccIdDepreciation { get; set; }
        public int DefSalesTaxId { get; set; }
        public string DefSalesTaxName { get; set; }
        public bool DefSalesTaxIdReadonly { get; set; }
        public int DefPurchaseTaxId { get; set; }
        public string DefPurchaseTaxName { get; set; }
        public bool DefPurchaseTaxIdReadonly { get; set; }
        /// <summary>
        /// IsActive is an int flag, while switches such as HasMultiUnit and RestockOnSaleReturn are
        /// bools.
        /// </summary>
        public int IsActive { get; set; }
        public string CatName { get; set; }
        public string SubCatName { get; set; }
        public string TypeName { get; set; }
        public string PreferedClientName { get; set; }
        public decimal QtyInHand { get; set; }

        public int UserIdAdd { get; set; }
        public int UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        // Inventory settings
        public decimal ReorderLevel { get; set; }
        public string RackPosition { get; set; }
        public InventoryTrackingMethod TrackingMethod { get; set; }
        public int DefaultExpiryDayCount { get; set; }
        public int DefaultBestBeforeDayCount { get; set; }
        public int DefaultAlertDayCount { get; set; }
        public bool AlwaysManualBatch { get; set; }
        /// <summary>
        /// Nullable, so null means no item-level costing method is set. CostingMethodFrom is
        /// likewise optional.
        /// </summary>
        public CostingMethod? CostingMethod { get; set; }
        public DateTime? CostingMethodFrom { get; set; }

        // Navigation
        public Account AccountIncome { get; set; }
        public Account AccountAsset { get; set; }
        public Account AccountCogs { get; set; }
        public Account AccountExpense { get; set; }
        public TaxTemplate DefSalesTax { get; set; }
        public TaxTemplate DefaultPurchaseTax { get; set; }
        /// <summary>
        /// Units, Portions, ComboGroups and PriceListEntries have no initializer and start null, so
        /// callers must check before iterating.
        /// </summary>
        public List<ItemUnit> Units { get; set; }

        // POS Menu fields — used only when ItemType is a POS type (e.g. "Pizza")
        /// <summary>FK → PosItemGroup.Id — null if not a POS category.</summary>
        public int? PosGroupId { get; set; }
        /// <summary>
        /// PosGroupName is display text that goes with PosGroupId. The POS display names and image
        /// path stay null for items outside the POS menu.
        /// </summary>
        public string PosGroupName { get; set; }          // navigation, display only
        public string PosDisplayName { get; set; }
        public string PosDisplayNameRegional { get; set; }
        public string PosImagePath { get; set; }
        public List<MenuItemPortion> Portions { get; set; }       // navigation
        public List<ComboGroup> ComboGroups { get; set; }         // navigation

        public string DisplayName => ItemCode + " - " + ItemName;

        /// <summary>
        /// Builds the category text first and then joins it with TypeName. TypeName "T", CatName
        /// "C" and SubCatName "S" give "T - C / S". With no type the result is "C / S", and with
        /// nothing set it is "".
        /// </summary>
        public string DisplayTypeCategory
        {
            get
            {
                // If CatName is null but SubCatName is set, the result is " / S", because C#
                // string concatenation treats null as empty.
                var catDisplay = string.IsNullOrEmpty(SubCatName) ? CatName : CatName + " / " + SubCatName;

                // Each empty half is dropped in turn, so no dangling " - " is produced.
                if (string.IsNullOrEmpty(TypeName) && string.IsNullOrEmpty(catDisplay))
                    return "";
                if (!string.IsNullOrEmpty(TypeName) && string.IsNullOrEmpty(catDisplay))
                    return TypeName;
                if (string.IsNullOrEmpty(TypeName) && !string.IsNullOrEmpty(catDisplay))
                    return catDisplay;

                return TypeName + " - " + catDisplay;
            }
        }

        /// <summary>
        /// Lets list and combo controls that fall back on ToString show the same text as
        /// DisplayName.
        /// </summary>
        public override string ToString() => DisplayName;

        /// <summary>Opening stock quantity for new items. Cost is already in ItemCost.</summary>
        public decimal OpeningStock { get; set; } = 0;

        /// <summary>Per-unit pricing across multiple price lists.</summary>
        public List<ObsaLia.Models.NonDBModels.ItemPriceListEntry> PriceListEntries { get; set; }

        /// <summary>
        /// Whether a sale return puts this item's quantity back into stock. Defaults to true.
        /// </summary>
        public bool RestockOnSaleReturn { get; set; } = true;
    }
}
