/*
 * Holds a bank deposit header: the total moved into ToBankAccId, an optional cash-back part sent
 * to CashBackAccId, and the stored net amount, plus its detail lines. None of the three amounts is
 * computed from the others here.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class BankDepositMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public BankDepositStatus Status { get; set; } = BankDepositStatus.Posted;
        public int BranchId { get; set; }
        public int ToBankAccId { get; set; }
        public decimal TotalAmount { get; set; }
        public int? CashBackAccId { get; set; }
        public decimal CashBackAmount { get; set; }
        public decimal NetDepositedAmount { get; set; }
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? CashBackAccName { get; set; }
        public string? BranchName { get; set; }
        public string? ToBankAccName { get; set; }

        public List<BankDepositDetail> Details { get; set; } = new();

        /// <summary>
        /// Returns an empty string unless CashBackAmount is above zero. The N2 format gives two
        /// decimals and follows the current culture, for example 1234.5 becomes "1,234.50", and a
        /// null account name prints as nothing.
        /// </summary>
        public string CashBackLine =>
            CashBackAmount > 0 ? $"Cash Back: {CashBackAmount:N2} to {CashBackAccName}" : "";

        /// <summary>
        /// Falls back to the bare "Cash Back" label when there is no cash back, so the account name
        /// shows only when an amount exists.
        /// </summary>
        public string CashBackDisplayLabel =>
            CashBackAmount > 0 ? $"Cash Back (to {CashBackAccName})" : "Cash Back";
    }
}
