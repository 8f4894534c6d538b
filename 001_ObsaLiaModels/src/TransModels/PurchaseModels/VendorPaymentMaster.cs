/*
 * Holds a vendor payment header: mode, paying account, currency and rate, and the amounts paid,
 * adjusted, in excess and from credit applied. It also keeps optional bank charges and write-off,
 * each with its own account. Allocations hold the per-bill split, and the display fields sit
 * beside the ids.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorPaymentMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public VendorPaymentStatus Status { get; set; } = VendorPaymentStatus.Draft;
        public int BranchId { get; set; }
        public int VendorId { get; set; }
        public int PayModeId { get; set; }
        public int PaidFromAccId { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        /// <summary>
        /// AmountPaid, AmountAdjusted, ExcessAmount and CreditApplied are stored separately; no
        /// rule here ties them together.
        /// </summary>
        public decimal AmountPaid { get; set; }
        public decimal AmountAdjusted { get; set; }
        public decimal ExcessAmount { get; set; }
        public decimal CreditApplied { get; set; }
        public string? Note { get; set; }
        public string? RefNo { get; set; }
        public DateTime? RefDate { get; set; }
        public string? PayeeBank { get; set; }
        /// <summary>
        /// Each charge has a nullable account id, so a zero charge can leave its account empty.
        /// </summary>
        public decimal BankCharges { get; set; }
        public int? BankChargesAccId { get; set; }
        public decimal WriteOffAmount { get; set; }
        public int? WriteOffAccId { get; set; }
        public string? CancelReason { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? VendorName { get; set; }
        public string? VendorCode { get; set; }
        public string? BranchName { get; set; }
        public string? PayModeName { get; set; }
        public string? PaidFromAccName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? VendorEmail { get; set; }
        public string? BankChargesAccName { get; set; }
        public string? WriteOffAccName { get; set; }

        /// <summary>
        /// Starts as an empty list, so a payment with no allocations is an empty list, not null.
        /// </summary>
        public List<VendorPaymentDetail> Allocations { get; set; } = new();
    }
}
