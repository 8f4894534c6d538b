/*
 * Describes a stock transfer as a header that names the source and destination branch and
 * warehouse, its status and audit stamps, plus detail lines carrying quantity, unit, cost and the
 * batches consumed on the source. A separate adapter type holds only settable properties and
 * computes nothing, so whoever fills it must set every amount, tax and discount figure before
 * posting reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    /// <summary>
    /// One transfer document; its lines sit in Details, and the name fields below are for display
    /// only.
    /// </summary>
    public class StockTransferMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }

        public int SourceBranchId { get; set; }
        public int SourceWarehouseId { get; set; }
        public int? SourceRequestId { get; set; }
        public int DestBranchId { get; set; }
        public int DestWarehouseId { get; set; }

        /// <summary>
        /// A newly constructed transfer starts as Initiated until the status is set otherwise.
        /// </summary>
        public StockTransferStatus Status { get; set; } = StockTransferStatus.Initiated;
        public string? Note { get; set; }
        public string? CancelReason { get; set; }

        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        /// <summary>
        /// Acceptance user and time are both nullable, so a transfer can exist with no acceptance
        /// recorded yet.
        /// </summary>
        public int? AcceptedByUserId { get; set; }
        public DateTime? AcceptedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // Display fields
        public string? SourceBranchName { get; set; }
        public string? SourceWarehouseName { get; set; }
        public string? DestBranchName { get; set; }
        public string? DestWarehouseName { get; set; }

        /// <summary>
        /// Starts as an empty list, so code can add lines without a null check.
        /// </summary>
        public List<StockTransferDetail> Details { get; set; } = new();
    }

    public class StockTransferDetail
    {
        public int Id { get; set; }
        public int TransferId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }

        /// <summary>Per-unit cost on the source branch — the receiving branch is
        /// stocked at this same value, so the cost moves with the goods.</summary>
        public decimal CostPerUnit { get; set; }
        public decimal Amount { get; set; }

        // Display
        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
        /// <summary>
        /// Display-only tracking method of the item, carried with the line for the screen.
        /// </summary>
        public InventoryTrackingMethod TrackingMethod { get; set; }

        /// <summary>Batches consumed on the source.</summary>
        public List<BatchAllocation> BatchAllocations { get; set; } = new();

        /// <summary>
        /// Joins each allocation as batch number plus quantity in the current culture's N2 format,
        /// e.g. batches A1 qty 2 and B7 qty 3.5 give "A1 (2.00), B7 (3.50)"; a null or empty list
        /// gives an empty string.
        /// </summary>
        public string BatchSummary => BatchAllocations is { Count: > 0 }
            ? string.Join(", ", BatchAllocations.Select(a => $"{a.BatchNumber} ({a.Qty:N2})"))
            : "";
    }
}

// ================================================================
// SHARED LINE CONTRACT
// ----------------------------------------------------------------
// Adapter class that lets stored stock lines be passed through the
// item-line and financial-line contracts used for posting.
// ================================================================

namespace ObsaLia.Models.InventoryModels
{
    /// <summary>
    /// Every member is a plain auto-property with no logic, so totals such as LineAmountWithTax are
    /// never derived here from Qty, Rate or the discount fields.
    /// </summary>
    public class StockPostingAdapterLine : ObsaLia.Models.TransModels.IItemLine, ObsaLia.Models.TransModels.IFinancialLine
    {
        public int Id { get; set; }
        public int LineNo { get; set; }
        public string? Description { get; set; }
        public int TaxId { get; set; }
        /// <summary>
        /// TaxId and SelectedTax are set independently; nothing here keeps them in step.
        /// </summary>
        public ObsaLia.Models.MasterModels.TaxTemplate? SelectedTax { get; set; }
        public decimal LineAmount { get; set; }
        public decimal LineDiscount { get; set; }
        public decimal LineAmountAfterDiscount { get; set; }
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }
        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }

        public int ItemId { get; set; }
        public decimal Qty { get; set; }
        public decimal Rate { get; set; }
        public decimal DiscRate { get; set; }
        public int UnitId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public ObsaLia.Models.MasterModels.ItemUnit? SelectedUnit { get; set; }
        public ObsaLia.Models.MasterModels.Item? SelectedItem { get; set; }
        /// <summary>
        /// Starts empty so callers can read or add units without a null check.
        /// </summary>
        public List<ObsaLia.Models.MasterModels.ItemUnit> AvailableUnits { get; set; } = new();
        /// <summary>
        /// Unlike StockTransferDetail's list, this one is nullable and has no initial value, so
        /// readers must handle null.
        /// </summary>
        public List<ObsaLia.Models.NonDBModels.BatchAllocation>? BatchAllocations { get; set; }
    }
}
