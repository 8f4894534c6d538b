/*
 * Allocates part of a PDC receipt to one target, either an invoice or an opening balance, through
 * the two nullable ids, with voucher numbers kept for display.
 */
namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class PDCReceiptDetail
    {
        public int Id { get; set; }
        public int PDCReceiptId { get; set; }
        public int? InvoiceId { get; set; }
        public int? OpeningBalanceId { get; set; }
        public decimal PayAmount { get; set; }

        public string? InvoiceFullVchNo { get; set; }
        public string? OpeningBalanceFullVchNo { get; set; }
    }
}
