/*
 * Holds one line of a bank deposit, linked to its master by DepositId and ordered by LineNo. Its
 * nullable ids can point at a customer payment, an invoice or an account, and the trailing strings
 * hold the matching display text.
 */
namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class BankDepositDetail
    {
        public int Id { get; set; }
        public int DepositId { get; set; }
        public int LineNo { get; set; }
        public BankDepositSourceType SourceType { get; set; }

        public int? CustomerPaymentId { get; set; }
        public int? InvoiceId { get; set; }
        public int? AccId { get; set; }

        public string? Description { get; set; }
        public decimal Amount { get; set; }

        public string? CustomerPaymentFullVchNo { get; set; }
        public string? InvoiceFullVchNo { get; set; }
        public string? CustomerName { get; set; }
        public string? AccName { get; set; }
    }
}
