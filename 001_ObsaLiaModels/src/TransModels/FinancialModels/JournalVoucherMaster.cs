/*
 * Holds a journal voucher header: voucher numbering, status, branch, currency and rate, reference
 * and narration, optional project and custom field data, and stored debit and credit totals over
 * Details. Display names and loaded Project and Currency objects sit beside the ids.
 */
using System;
using System.Collections.Generic;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class JournalVoucherMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// A new voucher starts as Draft.
        /// </summary>
        public JournalVoucherStatus Status { get; set; } = JournalVoucherStatus.Draft;
        public int BranchId { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; } = 1m;
        public string? CancelReason { get; set; }
        public string? RefNumber { get; set; }
        public string? Narration { get; set; }
        public string? CustomFieldData { get; set; }
        /// <summary>
        /// TotalDebit and TotalCredit are stored, not summed from Details here, so whatever edits
        /// the lines must set them again.
        /// </summary>
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        public int? ProjectId { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }

        public Project? project { get; set; }
        public TenantCurrency? Currency { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add lines without a null check.
        /// </summary>
        public List<JournalVoucherDetail> Details { get; set; } = new();
    }
}
