/*
 * Describes an item category with optional default ledger accounts for each posting role, plus
 * default sales and purchase tax and a default unit. Each is nullable, so a category can leave any
 * default unset.
 */
namespace ObsaLia.Models.MasterModels
{
    public class ItemCategory
    {
        public int Id { get; set; }
        public required string Name { get; set; }
        public string Description { get; set; }
        public int? AccIdAsset { get; set; }
        public int? AccIdIncome { get; set; }
        public int? AccIdCogs { get; set; }
        public int? AccIdProduction { get; set; }
        public int? AccIdConsumption { get; set; }
        public int? AccIdExp { get; set; }
        public int? AccIdDepreciation { get; set; }
        public int? DefSalesTaxId { get; set; }
        public int? DefPurchaseTaxId { get; set; }
        public int? DefUnitId { get; set; }
    }
}
