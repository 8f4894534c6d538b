/*
 * Lists the branch, warehouse, item, batch numbers, expiry, production time, remaining quantity
 * and unit for one waiting row.
 */
namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// تولیدی که هنوز بسته‌بندی نشده — به‌همراهِ Batch مشخص.
    /// </summary>
    public class PackingWaitingRow
    {
        public string? BranchName { get; set; }

        public int WarehouseId { get; set; }
        public string? WarehouseName { get; set; }

        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }

        /// <summary>
        /// BatchNumber starts as an empty string rather than null, unlike ManBatchNumber,
        /// ExpiryDate and ProducedAt, which may be absent.
        /// </summary>
        public string BatchNumber { get; set; } = "";
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? ProducedAt { get; set; }

        public decimal RemainingQty { get; set; }

        public string? UnitCode { get; set; }
    }
}
