/*
 * Holds one credit-note line as plain settable properties: item, unit, quantity and rate, then the
 * discount and tax amounts, the source-invoice line, lookup objects and display text. Nothing here
 * computes an amount, so every total must be filled in by the code that prices the line.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.SalesModels;

/// <summary>
/// Implements IItemLine and IFinancialLine, so code written against those interfaces can handle
/// these lines together with other line types.
/// </summary>
public class CreditNoteDetail:IItemLine, IFinancialLine
{
    // ── PK ────────────────────────────────────────
    public int Id { get; set; }
    public int CreditNoteId { get; set; }
    public int LineNo { get; set; }

    // ── Item ──────────────────────────────────────
    public int ItemId { get; set; }
    public string? Description { get; set; }

    // ── Unit & Qty ────────────────────────────────
    public int UnitId { get; set; }
    public decimal Qty { get; set; }

    // ── Price ─────────────────────────────────────
    public decimal Rate { get; set; }

    // ── Discount ──────────────────────────────────
    public decimal DiscRate { get; set; }
    public decimal LineAmount { get; set; }
    public decimal LineDiscount { get; set; }
    public decimal LineAmountAfterDiscount { get; set; }
    public decimal DocumentDiscountAllocated { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal AmountAfterDiscount { get; set; }

    // ── Tax ───────────────────────────────────────
    public int TaxId { get; set; }
    public decimal LineTaxableAmount { get; set; }
    public decimal LineTaxAmount { get; set; }
    public decimal LineAmountWithTax { get; set; }

    // ── Navigation ────────────────────────────────
    public MasterModels.Item? SelectedItem { get; set; }
    public ItemUnit? SelectedUnit { get; set; }
    public TaxTemplate? SelectedTax { get; set; }
    public int SourceInvoiceDetailId { get; set; }


    // ── Display ───────────────────────────────────
    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public string? UnitCode { get; set; }
    public string? TaxName { get; set; }

    public string? ItemRegionalName { get; set; }
    /// <summary>
    /// Starts as an empty list, while BatchAllocations below stays null until assigned, so only the
    /// latter needs a null check.
    /// </summary>
    public List<ItemUnit> AvailableUnits { get; set; } = new();
    public List<BatchAllocation>? BatchAllocations { get; set; }

    public CreditNoteStatus CreditNoteStatus { get; set; }
    public decimal? TaxRate { get; set; }
    public string? CreditNoteFullVchNo { get; set; }
    /// <summary>
    /// Defaults to true, so a line returns stock unless a caller clears the flag.
    /// </summary>
    public bool ReturnToStock { get; set; } = true;
}
