/*
 * Holds one stock movement for an item in a warehouse: quantity in the entered unit, pack size and
 * base quantity, flow direction, stock status, batch and date fields, and an optional unit cost.
 * The movement is traced back to its source by RefType, RefTrId and RefDtlId.
 */
using System;

namespace ObsaLia.Models.TransModels.InventoryModels
{
    public class StockLedgerEntry
    {
        public long Id { get; set; }
        public int ItemId { get; set; }
        public int WarehouseId { get; set; }
        public int UnitId { get; set; }

        public decimal Qty { get; set; }
        /// <summary>
        /// Pack starts at 1, so an entry that never sets it treats the unit as one base unit.
        /// </summary>
        public decimal Pack { get; set; } = 1;
        /// <summary>
        /// Stored, not computed from Qty and Pack here, so a writer must set it itself.
        /// </summary>
        public decimal BaseQty { get; set; }

        /// <summary>
        /// The direction sits in Flow, separate from the sign of Qty.
        /// </summary>
        public StockFlow Flow { get; set; }
        public StockStatus StockStatus { get; set; } = StockStatus.Available;
        public string RefType { get; set; } = string.Empty;

        public string? BatchNumber { get; set; }
        /// <summary>Batch as typed by the user.</summary>
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        /// <summary>Optional best-before date (food / perishable retail).</summary>
        public DateTime? BestBeforeDate { get; set; }
        /// <summary>Optional operational alert date.</summary>
        public DateTime? AlertDate { get; set; }
        /// <summary>
        /// Marks an entry as a root batch; nothing in this class uses it.
        /// </summary>
        public bool IsRootBatch { get; set; }
        public decimal? UnitCost { get; set; }

        public DateTime TranDate { get; set; }
        public int RefTrId { get; set; }
        /// <summary>
        /// Nullable, so a movement can point at a source document without a specific line.
        /// </summary>
        public int? RefDtlId { get; set; }

        public string? Note { get; set; }
        public DateTime CreatedAt { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? WarehouseName { get; set; }
        public string? UnitCode { get; set; }
    }
}
