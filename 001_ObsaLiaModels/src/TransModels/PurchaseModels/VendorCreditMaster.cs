/*
 * Represents a vendor credit header raised against one bill. It holds voucher numbering, status,
 * branch, warehouse and vendor, the source bill, a reason, currency and rate, discount, tax and
 * rounding totals, a remaining amount, audit stamps, display-only names, and its
 * VendorCreditDetail lines. It has no computed members. A new credit starts as Draft with a
 * percentage document discount and an exchange rate of 1.
 */
using ObsaLia.Models.MasterModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorCreditMaster : IVendorItemTransactionMaster<VendorCreditDetail>, ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public string FullVchNo { get; set; } = "";
        public int VchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public VendorCreditStatus Status { get; set; } = VendorCreditStatus.Draft;
        public int BranchId { get; set; }
        public int? WarehouseId { get; set; }
        public int VendorId { get; set; }
        /// <summary>
        /// Not nullable, so each credit names exactly one source bill, while each line names a bill
        /// line through SourceBillDetailId.
        /// </summary>
        public int SourceBillId { get; set; }
        public string? CancelReason { get; set; }
        public string? Reason { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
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
        /// <summary>
        /// Stored as its own field rather than computed from TotalAmountWithTax, so whatever
        /// applies the credit must keep it in step.
        /// </summary>
        public decimal RemainingAmount { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? VendorName { get; set; }
        public string? VendorCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }
        public string? SourceBillFullVchNo { get; set; }
        public Client? Vendor { get; set; }
        public Project? project { get; set; }
        public TenantCurrency? Currency { get; set; }
        public List<VendorCreditDetail> Details { get; set; } = new();
    }
}
