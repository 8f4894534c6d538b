/*
 * Represents a purchase bill header. It holds voucher numbering, branch, warehouse and vendor,
 * optional links to the source purchase order and goods receipt, currency and exchange rate,
 * discount, tax and rounding totals, payment and lifecycle status, audit stamps, display-only
 * names, and its BillDetail lines. Two computed properties read this state: IsOverdue checks
 * status, payment state and due date, and IsLandedCostEligible scans the items loaded on the
 * lines. A new bill starts as Draft and UnPaid, with a percentage document discount and an
 * exchange rate of 1.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class BillMaster : IVendorItemTransactionMaster<BillDetail>, ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public string FullVchNo { get; set; } = "";
        public int VchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int? WarehouseId { get; set; }
        public int VendorId { get; set; }
        public int? SourcePurchaseOrderId { get; set; }
        public int? SourceGoodsReceiptId { get; set; }
        public BillStatus Status { get; set; } = BillStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public DateTime? DueDate { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public int? PayTermId { get; set; }
        public PaymentStatus PaymentStatus { get; set; } = PaymentStatus.UnPaid;
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        public DiscountType DocumentDiscountType { get; set; } = DiscountType.Percentage;
        public decimal DocumentDiscountValue { get; set; }
        public decimal DocumentDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmountAfterDiscount { get; set; }
        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public AssetCorrectionMode? AssetCorrectionMode { get; set; }
        public DateTime? AssetCorrectionDate { get; set; }

        /// <summary>
        /// Only an Open bill that is not fully Paid and has a due date can be overdue, so a partly
        /// paid bill still counts. The date part is compared with the local DateTime.Today. A bill
        /// due yesterday at 23:59 is overdue today, while one due today is not overdue until
        /// tomorrow.
        /// </summary>
        public bool IsOverdue =>
            Status == BillStatus.Open
            && this.PaymentStatus != PaymentStatus.Paid
            && DueDate.HasValue
            && DueDate.Value.Date < DateTime.Today;

        // True iff at least one detail row's item has TypeId 2 or 3.
        public bool IsLandedCostEligible =>
            Details != null &&
            Details.Any(d => d.SelectedItem?.TypeId is 2 or 3);

        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? VendorName { get; set; }
        public string? VendorCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }
        public Client? Vendor { get; set; }
        public Project? project { get; set; }
        public TenantCurrency? Currency { get; set; }
        /// <summary>
        /// Starts empty, but the setter can still assign null, which is why IsLandedCostEligible
        /// checks for it.
        /// </summary>
        public List<BillDetail> Details { get; set; } = new();
    }
}
