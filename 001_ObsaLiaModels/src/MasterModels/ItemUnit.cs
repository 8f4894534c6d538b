/*
 * Links an item to one unit, with a pack value, a sell price and barcode for that unit, the unit's
 * display code and name, and flags that mark the base unit and the default units for purchase,
 * sales and production.
 */
namespace ObsaLia.Models.MasterModels
{
    public class ItemUnit
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal Pack { get; set; }
        public decimal BaseSellPrice { get; set; }
        public string BarCode { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
        public bool IsBase { get; set; }
        public bool IsDefaultPurchase { get; set; }
        public bool IsDefaultSales { get; set; }
        public bool IsDefaultProduction { get; set; }
    }
}
