/*
 * Holds a delivery note's header: voucher identity, branch, warehouse, customer and salesman, and
 * optional links to a source estimate, sales order or invoice. It also keeps status, currency,
 * stored discount and tax totals, audit stamps, lookup objects and display names, with its lines
 * in Details. Every member is a stored property, and no total is computed from the lines.
 */
using ObsaLia.Models.MasterModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.SalesModels;

/// <summary>
/// Implements ICustomerItemTransactionMaster with DeliveryNoteDetail as its line type, the same
/// interface the credit-note header uses.
/// </summary>
public class DeliveryNoteMaster : ICustomerItemTransactionMaster<DeliveryNoteDetail>
    {
        // ── PK ────────────────────────────────────────
        public int Id { get; set; }

        // ── Identity ──────────────────────────────────
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = ""; 
        public DateTime VchDateTime { get; set; }

        // ── Dimensions ────────────────────────────────
        public int BranchId { get; set; }
        public int? WarehouseId { get; set; }
        public int CustomerId { get; set; }
        public int? SalesManId { get; set; }

        // ── Source References ─────────────────────────
        public int? SourceEstimateId { get; set; }
        /// <summary>
        /// All three source links are nullable, and nothing here stops none, one or several from
        /// being set at once.
        /// </summary>
        public int? SourceSalesOrderId { get; set; }
        public int? SourceInvoiceId { get; set; }

        // ── Status ────────────────────────────────────
        public DeliveryNoteStatus Status { get; set; } = DeliveryNoteStatus.Draft;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }

        // ── Extension ─────────────────────────────────
        public string? CustomFieldData { get; set; }

        // ── Currency ──────────────────────────────────
        public int CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 1m, and Status defaults to Draft, so a newly built note is a draft at a rate
        /// of 1.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1m;

        // ── Financial Summary ─────────────────────────
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value, unlike CreditNoteMaster, where it
        /// starts as Percentage.
        /// </summary>
        public DiscountType DocumentDiscountType { get; set; }
        public decimal DocumentDiscountValue { get; set; }
        public decimal DocumentDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmountAfterDiscount { get; set; }
        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        /// <summary>
        /// Set by callers. The class does not sum it from Details or from the other totals.
        /// </summary>
        public decimal TotalAmountWithTax { get; set; }

        // ── Distribution ──────────────────────────────
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }

        // ── Audit ─────────────────────────────────────
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }


        // ── Display Properties ────────────────────────
        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; set; }
        public string? SalesmanName { get; set; }
        public string? SalesmanCode { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }

        // ── Navigation ────────────────────────────────
        public Client? Client { get; set; }

        public Employee? Salesman { get; set; }

        public Project? project { get; set; }


        public TenantCurrency? Currency { get; set; }

        // ── Details ───────────────────────────────────
        public List<DeliveryNoteDetail> Details { get; set; } = new();

       
    }
