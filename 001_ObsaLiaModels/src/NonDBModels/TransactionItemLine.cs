using System.Collections.Generic;
using System.Linq;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// One cart or voucher line, carrying item, unit, pricing, tax, warehouse and batch state from the
/// UI to submit.
/// </summary>
public class TransactionItemLine
{
    public int Id { get; set; }
    public int LineNo { get; set; }
    public int ItemId { get; set; }
    /// <summary>
    /// These are declared non-nullable but start null until the line is filled from the selected
    /// item.
    /// </summary>
    public string ItemCode { get; set; } = null!;
    public string ItemName { get; set; } = null!;
    public string? Description { get; set; }
    public int UnitId { get; set; }

    // Per-line selected warehouse. Defaulted from the quickbar's selected warehouse when the
    // line's Add() runs; the row's warehouse dropdown (vertical orientation) lets the cashier
    // override per-row. -1 / null = "use quickbar warehouse" (legacy behaviour); positive value
    // forces that warehouse for inventory postings on this row.
    public int? WarehouseId { get; set; }
    public string? UnitCode { get; set; } = null!;
    public string? UnitName { get; set; } = null!;
    public decimal InHandQty { get; set; }
    public decimal Qty { get; set; }
    public decimal Rate { get; set; }
    public decimal LineDiscountPercent { get; set; }
    public decimal LineDiscountAmount { get; set; }
    public decimal PriceListDiscountPerUnit { get; set; }
    public decimal LineAmount { get; set; }
    public decimal LineAmountAfterDiscount { get; set; }
    public decimal DiscRate { get; set; }
    public int TaxId { get; set; }
    public string? TaxName { get; set; }
    public decimal LineTaxableAmount { get; set; }
    public decimal LineTaxAmount { get; set; }
    public decimal LineAmountWithTax { get; set; }

    public Item? SelectedItem { get; set; }

    public TaxTemplate? SelectedTax { get; set; }

    public ItemUnit? SelectedUnit { get; set; }

    public List<ObsaLia.Models.MasterModels.ItemUnit> AvailableUnits { get; set; } = new();

    // Inventory tracking snapshot — copied from Item.TrackingMethod when the line
    // is added to the cart. Drives batch/serial enforcement at submit time.
    public InventoryTrackingMethod TrackingMethod { get; set; } = InventoryTrackingMethod.Normal;

    // Sale-return only — server copies this onto the resulting StockBatch.RestockMode
    // so the dispatch UI can show "Won't restock" for write-offs.
    public bool RestockOnSaleReturn { get; set; } = true;

    // Populated batch allocations — the cart line is auto-split by the server
    // (FIFO + ExpiryDate) but the UI can override by editing this list. Each row
    // becomes a BatchMovement at submit time.
    public List<LineBatchAllocation> BatchAllocations { get; set; } = new();
    // Delivery-note linkage — copied from the quotation line when a Delivery Note is
    // created against a Sales Order. Null on lines added directly on a quotation.
    // Persisted to TransactionItemLine.SourceLineId so a dispatched delivery note can be
    // converted into a sales invoice (or walk a quotation→order→DN→invoice chain).
    public int? SourceLineId { get; set; }

    // Links a materialised delivery-note line back to its Sales Order detail row; null when
    // the DN was not materialised from an order.
    public int? SourceSalesOrderDetailId { get; set; }

    // Links a sales-invoice line back to its delivery-note detail row (DeliveryNoteDetails.Id)
    // so the remaining-to-invoice quantity can be derived per DN line from the delivered qty
    // vs the non-cancelled invoice lines already raised against it; null if not from a DN.
    public int? SourceDeliveryNoteDetailId { get; set; }

    // Batch status of the line, derived from the allocated quantity versus the line quantity.
    // Items that are not batch-wise are NotRequired; a batch-wise line with no allocations
    // yet is NotBatched.
    public BatchLineStatus BatchStatus {
      // This is recomputed on every read from the current allocations, so editing BatchAllocations
      // changes it at once. For Qty 10: allocations 4+6 give FullyBatched, 4 gives
      // PartiallyBatched, 12 gives OverBatched.
      get {
        if (TrackingMethod != InventoryTrackingMethod.BatchWise)
          return BatchLineStatus.NotRequired;
        // An empty allocation list sums to 0 and lands in NotBatched.
        var picked = BatchAllocations.Sum(a => a.Qty);
        if (picked <= 0) return BatchLineStatus.NotBatched;
        // Over-allocation is tested before equality so it is never reported as partial or full.
        if (picked > Qty) return BatchLineStatus.OverBatched;
        // This is an exact decimal comparison: 2.50 equals 2.5, but 9.999 against 10 is still
        // partial.
        return picked == Qty ? BatchLineStatus.FullyBatched : BatchLineStatus.PartiallyBatched;
      }
    }
    // Per-line discount type; mirrors workspace discount model
    public DiscountType RowDiscountType { get; set; } = DiscountType.Amount;

    // True when this row's batches were copied from a confirmed source doc (SO → DN)
    // and can no longer be edited by the current user — frontend disables the batch picker.
    public bool IsBatchLockedFromSource { get; set; }

    // True when the item is "Always manual batch" — the cashier picks the exact batch per sale
    // line; FIFO auto-concentration is suppressed for such items.
    public bool AlwaysManualBatch { get; set; }
}
