/*
 * Holds a PDC receipt from a customer: cheque number and date, drawee bank, amount and currency,
 * and a Status that starts as Pending. Clearing details, bounce and cancel reasons, and audit
 * fields are kept alongside. Allocations spread the amount over invoices or opening balances.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class PDCReceiptMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// A new cheque starts Pending; ClearedToAccId and ClearedDate stay null until they are
        /// filled.
        /// </summary>
        public PDCReceiptStatus Status { get; set; } = PDCReceiptStatus.Pending;
        public int BranchId { get; set; }
        public int CustomerId { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public string ChequeNumber { get; set; } = "";
        public DateTime ChequeDate { get; set; }
        public string? DraweeBankName { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Nullable because the account that receives the money is known only once the cheque
        /// clears.
        /// </summary>
        public int? ClearedToAccId { get; set; }
        public DateTime? ClearedDate { get; set; }
        /// <summary>
        /// BounceReason and CancelReason are separate, so each outcome keeps its own text.
        /// </summary>
        public string? BounceReason { get; set; }
        public string? CancelReason { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? ClearedToAccName { get; set; }

        public List<PDCReceiptDetail> Allocations { get; set; } = new();
    }
}
