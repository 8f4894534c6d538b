/*
 * Allocates part of a PDC payment to one target, either a bill or an opening balance, through the
 * two nullable ids, with voucher numbers kept for display.
 */
namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class PDCPaymentDetail
    {
        public int Id { get; set; }
        public int PDCPaymentId { get; set; }
        public int? BillId { get; set; }
        public int? OpeningBalanceId { get; set; }
        public decimal PayAmount { get; set; }

        public string? BillFullVchNo { get; set; }
        public string? OpeningBalanceFullVchNo { get; set; }
    }
}
