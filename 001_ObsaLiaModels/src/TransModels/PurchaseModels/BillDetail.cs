/*
 * Holds one purchase bill line. It carries item, unit and tax references, quantity and rate, and
 * amount fields for each discount and tax stage. It also has optional links to the purchase order
 * line or goods receipt line it came from, and display-only values such as names and the selected
 * item, unit and tax objects. Every member is a plain property, so nothing in the class keeps the
 * amount fields consistent with each other; whatever assigns them must.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class BillDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int BillId { get; set; }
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
        /// Both source links are nullable, so a line can come from a purchase order line, a goods
        /// receipt line, or neither.
        /// </summary>
        public int? SourcePurchaseOrderDetailId { get; set; }
        public int? SourceGoodsReceiptDetailId { get; set; }
        public decimal PriceVarianceToAsset { get; set; }
        public decimal PriceVarianceToCogs { get; set; }

        // ui props
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public Item? SelectedItem { get; set; } // full Item object
        public ItemUnit? SelectedUnit { get; set; }
        public TaxTemplate? SelectedTax { get; set; } // full Tax object
        public List<BatchAllocation>? BatchAllocations { get; set; }

        /// <summary>
        /// NotMapped keeps this list out of the Entity Framework model and JsonIgnore keeps it out
        /// of JSON, so it exists only in memory.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public List<VendorCreditDetail>? ReturnedDetails { get; set; }
        /// <summary>
        /// Starts as an empty list, so it can be filled without a null check, whereas
        /// BatchAllocations may be null.
        /// </summary>
        public List<ItemUnit> AvailableUnits { get; set; } = new();
    }
}
