/*
 * One numbered line of a packing record: an item and unit with a raw quantity and a consumed
 * quantity, stored as two separate values, plus display name and codes.
 */
namespace ObsaLia.Models.InventoryModels
{
    public class PackingRecordDetail
    {
        public int Id { get; set; }
        public int PackingRecordId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal RawQty { get; set; }
        public decimal ConsumedQty { get; set; }
        public DateTime CreatedAt { get; set; }

        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
    }
}
