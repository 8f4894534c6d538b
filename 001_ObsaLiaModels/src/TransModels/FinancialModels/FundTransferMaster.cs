/*
 * Holds one transfer of Amount from FromAccId to ToAccId within a branch, with voucher numbering,
 * status, reference, cancel reason, audit fields and display names for the branch and the two
 * accounts.
 */
using System;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class FundTransferMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// A new object starts as Posted, not Draft.
        /// </summary>
        public FundTransferStatus Status { get; set; } = FundTransferStatus.Posted;
        public int BranchId { get; set; }
        public int FromAccId { get; set; }
        public int ToAccId { get; set; }
        public decimal Amount { get; set; }
        public string? RefNumber { get; set; }
        public string? Note { get; set; }
        public string? CancelReason { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? FromAccName { get; set; }
        public string? ToAccName { get; set; }
    }
}
