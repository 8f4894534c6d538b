/*
 * On-hand stock quantity in one named warehouse.
 */
namespace ObsaLia.Models.NonDBModels;

public class WarehouseOnHandRow
{
    public int WarehouseId { get; set; }
    public string WarehouseName { get; set; } = "";
    public decimal OnHandQty { get; set; }
}
