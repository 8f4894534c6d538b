/*
 * One packing record for display: voucher time, the packed item with identifier, code and name,
 * its BatchNumber and ManBatchNumber, expiry and best-before dates, packed quantity, package BOM
 * name and packing staff name.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class PackedRecordRow
    {
        public int Id { get; set; }
        public DateTime VchDateTime { get; set; }
        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? BatchNumber { get; set; }
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public decimal PackedQty { get; set; }
        public string? PackageBOMName { get; set; }
        public string? PackingStaffName { get; set; }
    }
}
