/*
 * Holds one purchase order line. It carries item, unit and tax references, quantity, rate, amount
 * fields for each discount and tax stage, the quantities already carried into goods receipts and
 * direct bills, and display-only values. StockCommittedQty is the only computed member and sums
 * the two carried quantities. The Received and Billed lists exist only in memory.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class PurchaseOrderDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int PurchaseOrderId { get; set; }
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
        // Per-line share of the document-level (PO-wide) discount, post-allocation.
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }
        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }
        /// <summary>
        /// The two converted quantities are stored apart so each downstream path is tracked on its
        /// own; StockCommittedQty adds them.
        /// </summary>
        public decimal ConvertedQtyToGR { get; set; }
        public decimal ConvertedQtyToDirectBill { get; set; }
        // Qty committed to downstream documents (GR or direct bill).
        public decimal StockCommittedQty => ConvertedQtyToGR + ConvertedQtyToDirectBill;
        /// <summary>
        /// NotMapped and JsonIgnore keep both this list and Billed out of the Entity Framework
        /// model and out of JSON.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public List<GoodsReceiptDetail>? Received { get; set; }
        [NotMapped]
        [JsonIgnore]
        public List<BillDetail>? Billed { get; set; }

        // ui props
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public Item? SelectedItem { get; set; } // full Item object
        public ItemUnit? SelectedUnit { get; set; }
        public TaxTemplate? SelectedTax { get; set; } // full Tax object
        public List<BatchAllocation>? BatchAllocations { get; set; }
        public List<ItemUnit> AvailableUnits { get; set; } = new();

    }
}
