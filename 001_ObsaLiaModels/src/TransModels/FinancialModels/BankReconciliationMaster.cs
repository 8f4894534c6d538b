/*
 * Holds a bank reconciliation for one bank account and statement date. It keeps the beginning,
 * statement and cleared balances and a list of journal lines that are candidates for clearing.
 * Difference is derived from the stored statement and cleared balances, and each candidate line
 * carries its own IsCleared flag.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    /// <summary>
    /// Holds one journal posting offered for reconciliation, keyed by JournalEntryId to match
    /// JournalEntry.Id, with debit and credit kept apart.
    /// </summary>
    public class BankReconciliationCandidateLine
    {
        public long JournalEntryId { get; set; }
        public DateTime TranDate { get; set; }
        public string RefType { get; set; }
        public int RefTrId { get; set; }
        public string? Narration { get; set; }
        public decimal DrAmount { get; set; }
        public decimal CrAmount { get; set; }
        public bool IsCleared { get; set; }
    }

    public class BankReconciliationMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public BankReconciliationStatus Status { get; set; } = BankReconciliationStatus.Draft;
        public int BranchId { get; set; }
        public int BankAccId { get; set; }
        public DateTime StatementDate { get; set; }
        public decimal BeginningBalance { get; set; }
        public decimal StatementEndingBalance { get; set; }
        public decimal ClearedBalance { get; set; }
        public string? Note { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime? CompletedAt { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? BankAccName { get; set; }

        /// <summary>StatementEndingBalance − ClearedBalance. Zero means reconciled.</summary>
        public decimal Difference => StatementEndingBalance - ClearedBalance;

        public List<BankReconciliationCandidateLine> CandidateLines { get; set; } = new();
    }
}
