/*
 * Expense is a flat record of one expense: the accounts it is charged to and paid from, an
 * optional vendor, tax, client and project, and amounts with currency and rate. Each link is kept
 * both as an id and as a display name, and optionally as a loaded object. An attachment can be
 * held as bytes next to ReceiptFileUrl. ExpenseDetail is a separate per-line shape that carries
 * line amounts through discount and tax through the shared line interfaces.
 */
using ObsaLia.Models.MasterModels;
using System;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class Expense
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public ExpenseStatus Status { get; set; } = ExpenseStatus.Draft;

        public int BranchId { get; set; }
        public int ExpenseAccId { get; set; }
        public int PaidAccId { get; set; }
        public int? VendorId { get; set; }
        /// <summary>
        /// Starts at 1, so an expense that never sets a rate behaves as if it were in the base
        /// currency.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1m;
        public decimal Amount { get; set; }
        public int? TaxId { get; set; }
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// Stored as given: nothing here keeps it equal to Amount plus TaxAmount.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public int CurrencyId { get; set; }
        public string? CancelReason { get; set; }
        public bool IsBillable { get; set; }
        public int? ClientId { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public string? Narration { get; set; }
        public string? ReceiptFileUrl { get; set; }

        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }
        public string? ExpenseAccName { get; set; }
        public string? ExpenseAccNumber { get; set; }
        public string? PaidAccName { get; set; }
        public string? PaidAccNumber { get; set; }
        public string? VendorName { get; set; }
        public string? TaxName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? ClientName { get; set; }
        public string? ProjectName { get; set; }
        public string? StatusName { get; set; }

        public Account? ExpenseAccount { get; set; }
        public Account? PaidAccount { get; set; }
        /// <summary>
        /// Vendor and Client share the Client type and are told apart only by which property holds
        /// them.
        /// </summary>
        public Client? Vendor { get; set; }
        public Client? Client { get; set; }
        public TaxTemplate? SelectedTax { get; set; }
        public Project? project { get; set; }
        public string? AttachmentFileName { get; set; }
        public string? AttachmentFileType { get; set; }
        /// <summary>
        /// The file content is held in memory on the object, unlike ReceiptFileUrl, which only
        /// refers to a location.
        /// </summary>
        public byte[]? AttachmentData { get; set; }
    }

    /// <summary>
    /// All discount and tax amounts are plain stored values. Whatever fills a line must set each
    /// stage, from line amount to discounted amount, taxable amount, tax and total, because nothing
    /// here derives one from another.
    /// </summary>
    public class ExpenseDetail : IAccountLine, IFinancialLine
    {
        public int Id { get; set; }
        public int ExpenseMasterId { get; set; }
        public int AccountId { get; set; }
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public int LineNo { get; set; }
        public string? Description { get; set; }

        /// <summary>
        /// Unlike Expense.TaxId this is not nullable, so a line with no tax holds 0.
        /// </summary>
        public int TaxId { get; set; }
        public TaxTemplate? SelectedTax { get; set; }
        public decimal LineAmount { get; set; }
        public decimal LineDiscount { get; set; }
        public decimal LineAmountAfterDiscount { get; set; }
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }

        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }
    }
}
