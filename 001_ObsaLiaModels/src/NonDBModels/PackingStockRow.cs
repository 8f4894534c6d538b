/*
 * One stock movement row listed under a packing record, with item, warehouse, batch, direction,
 * quantity in its unit and in base units, unit cost and value. StockStatus and Flow are plain
 * integers here, not the enums used by other models.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class PackingStockRow
    {
        public int ItemId { get; set; }
        public int? RefDtlId { get; set; }
        public DateTime TranDate { get; set; }
        public string RefType { get; set; } = "";
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? WarehouseName { get; set; }
        public string? BatchNumber { get; set; }
        public int StockStatus { get; set; }
        public int Flow { get; set; }
        public decimal Qty { get; set; }
        public string? UnitCode { get; set; }
        public decimal BaseQty { get; set; }
        public decimal UnitCost { get; set; }
        public decimal Value { get; set; }
    }
}
