/*
 * Holds a refund of vendor credit paid out of PaidFromAccId, with voucher numbering, status,
 * cancel reason, audit fields and display names.
 */
using System;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorCreditRefund
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// A new refund starts as Confirmed, not Draft.
        /// </summary>
        public VendorCreditRefundStatus Status { get; set; } = VendorCreditRefundStatus.Confirmed;
        public int BranchId { get; set; }
        public int VendorId { get; set; }
        public int PaidFromAccId { get; set; }
        public decimal RefundAmount { get; set; }
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }

        public string? VendorName { get; set; }
        public string? BranchName { get; set; }
    }
}
