/*
 * Holds one vendor credit line. It carries item, unit and tax references, quantity, rate, and
 * amount fields for each discount and tax stage. It also records the bill line it returns against,
 * whether the goods go back into stock, display-only values, and copies of the parent credit's
 * status and voucher number. The class has no logic.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorCreditDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int VendorCreditId { get; set; }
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
        /// Not nullable, unlike the source links on bill lines, so every credit line carries a bill
        /// line id, which is 0 until set.
        /// </summary>
        public int SourceBillDetailId { get; set; }
        /// <summary>
        /// Defaults to true, so a new line is treated as going back into stock unless it is
        /// cleared.
        /// </summary>
        public bool ReturnToStock { get; set; } = true;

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

        // Status of the vendor credit this line belongs to.
        public VendorCreditStatus VendorCreditStatus { get; set; }
        // Voucher number of the vendor credit this line belongs to.
        public string? VendorCreditFullVchNo { get; set; }
    }
}
