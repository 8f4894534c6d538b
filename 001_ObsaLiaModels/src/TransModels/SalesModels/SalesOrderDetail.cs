/*
 * Holds one sales order line. It carries item, unit and tax references, quantity, rate, amount
 * fields for each discount and tax stage, an optional source estimate line, the quantities already
 * carried into delivery notes and direct invoices, and display-only values. StockCommittedQty is
 * the only computed member, and the Delivered and Invoiced lists exist only in memory. Its shape
 * mirrors PurchaseOrderDetail on the sales side.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.SalesModels
{
    public class SalesOrderDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int SalesOrderId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public string? Description { get; set; }
        public int UnitId { get; set; }
        public int TaxId { get; set; }
        public decimal Qty { get; set; }
        public decimal Rate { get; set; }
        public decimal DiscRate { get; set; }
        public decimal LineAmount { get; set; }
        public decimal LineDiscount { get; set; }
        public decimal LineAmountAfterDiscount { get; set; }
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }
        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }
        /// <summary>
        /// Nullable, so a line need not come from an estimate.
        /// </summary>
        public int? SourceEstimateDetailId { get; set; }

        // Qty committed to downstream documents (DeliveryNote or direct Invoice).
        public decimal ConvertedQtyToDN { get; set; }
        public decimal ConvertedQtyToDirectInvoice { get; set; }
        // Combined quantity already committed against this SO line.
        public decimal StockCommittedQty => ConvertedQtyToDN + ConvertedQtyToDirectInvoice;

        /// <summary>
        /// NotMapped and JsonIgnore keep both this list and Invoiced out of the Entity Framework
        /// model and out of JSON.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public List<DeliveryNoteDetail>? Delivered { get; set; }
        [NotMapped]
        [JsonIgnore]
        public List<InvoiceDetail>? Invoiced { get; set; }

        // ui props
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public Item? SelectedItem { get; set; } // full Item object
        public ItemUnit? SelectedUnit { get; set; }
        public TaxTemplate? SelectedTax { get; set; } // full Tax object
        public string? ItemCode { get; set; }
        public string? TaxName { get; set; }
        public List<BatchAllocation>? BatchAllocations { get; set; }
        public List<ItemUnit> AvailableUnits { get; set; } = new();
    }

}
