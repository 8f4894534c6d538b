/*
 * Holds a voucher refunding customer credit from one account: number, date, branch, customer,
 * amount, status, notes and audit ids, plus customer and branch names for display.
 */
using System;

namespace ObsaLia.Models.TransModels.SalesModels;

public class CustomerCreditRefund
{
      public int Id { get; set; }

        public int VchTypeId { get; set; }

        public int VchNo { get; set; }

       
        public string FullVchNo { get; set; } = "";

        public DateTime VchDateTime { get; set; }

        public int BranchId { get; set; }

        public int CustomerId { get; set; }

        public int PaidFromAccId { get; set; }

        public decimal RefundAmount { get; set; }

        /// <summary>
        /// Starts as Confirmed, unlike the Draft default on the other vouchers here.
        /// </summary>
        public CustomerCreditRefundStatus Status { get; set; } = CustomerCreditRefundStatus.Confirmed;
        public string? CancelReason { get; set; }
        public string? Note { get; set; }

        public int UserIdAdd { get; set; }

        public int? UserIdModify { get; set; }

        public DateTime CreatedAt { get; set; }

        public string? CustomerName { get; set; }
        public string? BranchName { get; set; }
}
