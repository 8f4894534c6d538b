/*
 * Represents a purchase order header. It holds voucher numbering, order and expected delivery
 * dates, branch, warehouse and vendor, currency, rate and payment term, discount, tax and rounding
 * totals, lifecycle status, audit stamps, display-only names, and its PurchaseOrderDetail lines.
 * It has no computed members, and its totals are plain fields. A new order starts as Draft with a
 * percentage document discount and an exchange rate of 1. Unlike the receipt and bill, it has no
 * link to a source document.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class PurchaseOrderMaster : IVendorItemTransactionMaster<PurchaseOrderDetail>, ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public string FullVchNo { get; set; } = "";
        public int VchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// Nullable, so an order can exist without an expected delivery date.
        /// </summary>
        public DateTime? ExpectedDeliveryDate { get; set; }
        public int BranchId { get; set; }
        public int VendorId { get; set; }
        public PurchaseOrderStatus Status { get; set; } = PurchaseOrderStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public int? PayTermId { get; set; }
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
        public string? BranchName { get; set; }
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
        /// Nullable, so an order may name no warehouse.
        /// </summary>
        public int? WarehouseId { get; set; }
        /// <summary>
        /// Starts as an empty list; the lines, not the header, carry the quantities already
        /// received and billed.
        /// </summary>
        public List<PurchaseOrderDetail> Details { get; set; } = new();
    }
}
