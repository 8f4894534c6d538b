/*
 * Represents a sales order header. It holds voucher numbering, order and expected delivery dates,
 * branch, customer and optional salesman, an optional source estimate, currency, rate and payment
 * term, discount, tax and rounding totals, lifecycle status, audit stamps, display-only names, and
 * its SalesOrderDetail lines. It has no computed members, and its totals are plain fields. A new
 * order starts as Draft with an exchange rate of 1. The customer object is held in Client and the
 * salesman object in Salesman.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.SalesModels
{
    public class SalesOrderMaster : ICustomerItemTransactionMaster<SalesOrderDetail>, ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public string FullVchNo { get; set; } = "";
        public int VchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public DateTime? ExpectedDeliveryDate { get; set; }
        public int BranchId { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// SalesManId and Salesman are both optional, so an order may have no salesman.
        /// </summary>
        public int? SalesManId { get; set; }
        public int? SourceEstimateId { get; set; }
        public SalesOrderStatus Status { get; set; } = SalesOrderStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public int? PayTermId { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        /// <summary>
        /// Has no initializer, unlike the purchase order, so a new sales order starts with this
        /// enum's zero value rather than Percentage.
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
        public string? CustomerName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; set; }
        public Client? Client { get; set; }
        public Employee? Salesman { get; set; }
        public string? CustomerCode { get; set; }
        public string? SalesmanName { get; set; }
        public string? SalesmanCode { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }
        public Project? project { get; set; }
        public TenantCurrency? Currency { get; set; }
        /// <summary>
        /// Starts as an empty list, so lines can be added without a null check.
        /// </summary>
        public List<SalesOrderDetail> Details { get; set; } = new();
    }
}
