/*
 * One stock movement line of an item, with its source reference, flow, base quantity, unit cost,
 * batch and warehouse, plus a running balance carried alongside.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ItemTransactionRow
    {
        public DateTime TranDate { get; set; }
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        public string? DocumentNo { get; set; }
        public int Flow { get; set; }
        public decimal BaseQty { get; set; }
        public decimal UnitCost { get; set; }
        public string? BatchNumber { get; set; }
        public string? WarehouseName { get; set; }
        public decimal RunningBalance { get; set; }
    }
}
