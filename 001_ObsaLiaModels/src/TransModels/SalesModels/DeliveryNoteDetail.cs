/*
 * Holds one delivery-note line as plain properties: item, unit, quantity and rate, stored discount
 * and tax amounts, and links to the estimate, sales order or invoice line it came from. It also
 * keeps the quantity converted to invoices, plus lookup and display data. It computes nothing, so
 * the amounts come from whoever fills it.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.SalesModels;

/// <summary>
/// Shares IItemLine and IFinancialLine with the credit-note line, so interface-based code can
/// handle both.
/// </summary>
public class DeliveryNoteDetail : IItemLine, IFinancialLine
    {
        // ── PK ────────────────────────────────────────
        public int Id { get; set; }
        public int DeliveryNoteId { get; set; }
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

        // ── Source ────────────────────────────────────
        public int? SourceEstimateDetailId { get; set; }
        /// <summary>
        /// These source ids are nullable, so null means no link. The credit-note line instead keeps
        /// SourceInvoiceDetailId as a plain int.
        /// </summary>
        public int? SourceSalesOrderDetailId { get; set; }
        /// <summary>
        /// Stored apart from Qty, and this class never compares the two.
        /// </summary>
        public decimal ConvertedQtyToInvoice { get; set; }
        public int? SourceInvoiceDetailId { get; set; }
        /// <summary>
        /// Null until assigned, unlike AvailableUnits, which starts as an empty list.
        /// </summary>
        public List<InvoiceDetail>? Invoiced { get; set; }
        // ── Display ───────────────────────────────────
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }

        // ── Navigation ────────────────────────────────
        public Item? SelectedItem { get; set; }
        public ItemUnit? SelectedUnit { get; set; }
        public TaxTemplate? SelectedTax { get; set; }
        public List<ItemUnit> AvailableUnits { get; set; } = new();
        public List<BatchAllocation>? BatchAllocations { get; set; }

    }
