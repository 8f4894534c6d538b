/*
 * Holds one posted ledger line for an account, with separate debit and credit amounts. The line is
 * traced back to its source by RefType and RefTrId, and it can be tagged with a branch, project,
 * item or client.
 */
using System;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class JournalEntry
    {
        public long Id { get; set; }
        public DateTime TranDate { get; set; }
        public int AccId { get; set; }
        public decimal DrAmount { get; set; }
        public decimal CrAmount { get; set; }
        /// <summary>
        /// Starts as an empty string, not null, so comparisons on it do not meet null.
        /// </summary>
        public string RefType { get; set; } = string.Empty;
        public int RefTrId { get; set; }
        public string? Narration { get; set; }
        public DateTime CreatedAt { get; set; }
        public int BranchId { get; set; }
        public int? ProjectId { get; set; }
        public int? ItemId { get; set; }
        public int? ClientId { get; set; }

        public string? AccNumber { get; set; }
        public string? AccName { get; set; }
    }
}
