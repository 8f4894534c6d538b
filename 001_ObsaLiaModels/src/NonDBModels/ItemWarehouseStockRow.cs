/*
 * Holds one warehouse's identifier and name with the on-hand quantity there.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ItemWarehouseStockRow
    {
        public int WarehouseId { get; set; }
        public string? WarehouseName { get; set; }
        public decimal OnHandQty { get; set; }
    }
}
