/*
 * Represents a goods receipt header. It holds voucher numbering, branch, warehouse and vendor, an
 * optional source purchase order, currency and rate, discount, tax and rounding totals, lifecycle
 * status, audit stamps, display-only names, and its GoodsReceiptDetail lines. It has no computed
 * members, so the totals are plain fields that whoever builds the receipt must set from the lines.
 * Unlike the bill, it has no due date, payment term or payment status, and a new receipt starts as
 * Draft with an exchange rate of 1.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class GoodsReceiptMaster : IVendorItemTransactionMaster<GoodsReceiptDetail>, ICurrencyEntity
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
        public GoodsReceiptStatus Status { get; set; } = GoodsReceiptStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        /// <summary>
        /// Has no initializer, unlike the bill and purchase order, so a new receipt starts with
        /// this enum's zero value rather than Percentage.
        /// </summary>
        public DiscountType DocumentDiscountType { get; set; }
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
        /// Starts as an empty list, so lines can be added at once to a new instance without a null
        /// check.
        /// </summary>
        public List<GoodsReceiptDetail> Details { get; set; } = new();
    }
}
