/*
 * Records how much of one customer payment goes to one invoice or opening balance, with display
 * fields for that invoice and customer.
 */
namespace ObsaLia.Models.TransModels.SalesModels;

public class CustomerPaymentDetail
    {
        public int Id { get; set; }
        public int PaymentId { get; set; }
        public int? OpeningBalanceId { get; set; }   
        public int? InvoiceId { get; set; }
        public decimal PayAmount { get; set; }
        public decimal WriteOffAmount { get; set; }

        /// <summary>
        /// Net of write-off. For example, PayAmount 150 with WriteOffAmount 30 gives 120, and the
        /// result goes negative if the write-off is larger.
        /// </summary>
        public decimal PaidAmount => PayAmount - WriteOffAmount;

        // Display
        public string? InvoiceFullVchNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal DueAmountBeforePayment { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
}
