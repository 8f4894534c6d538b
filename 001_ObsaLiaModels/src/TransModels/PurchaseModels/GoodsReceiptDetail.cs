/*
 * Holds one goods receipt line. It carries item, unit and tax references, quantity, rate, and
 * amount fields for each discount and tax stage. It also has an optional link to the purchase
 * order line, the quantity already carried into bills, and display-only values. The class has no
 * logic, so the amounts and ConvertedQtyToBill are kept consistent only by whatever assigns them.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class GoodsReceiptDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int GoodsReceiptId { get; set; }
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
        public int? SourcePurchaseOrderDetailId { get; set; }
        /// <summary>
        /// Quantity of this line already carried into bills; the class places no bound on it
        /// relative to Qty.
        /// </summary>
        public decimal ConvertedQtyToBill { get; set; }
        /// <summary>
        /// Excluded from the Entity Framework model and from JSON output, so the bill lines set
        /// here exist only in memory.
        /// </summary>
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
