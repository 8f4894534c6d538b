/*
 * Holds the stored e-invoicing state of a voucher and the row shape used to list vouchers in the
 * queue. Both classes identify a voucher by the RefType and RefTrId pair and carry the same
 * EInvoiceStatus, Icv and EInvoiceRegime values.
 */
namespace ObsaLia.Models.EInvoicingModels
{
    /// <summary>
    /// One row of the e-invoicing queue.
    /// </summary>
    public class EInvoiceQueueRow
    {
        /// <summary>
        /// RefTrId together with RefType identifies the voucher, and RefType defaults to empty
        /// rather than null.
        /// </summary>
        public int RefTrId { get; set; }
        public string RefType { get; set; } = "";
        public string FullVchNo { get; set; }
        public DateTime? VchDateTime { get; set; }
        public string CustomerName { get; set; }
        public decimal TotalAmount { get; set; }
        public bool IsPos { get; set; }

        public EInvoiceStatus Status { get; set; }
        /// <summary>
        /// A null Icv means no Icv is set for the voucher.
        /// </summary>
        public int? Icv { get; set; }
        public DateTime? SubmittedAt { get; set; }
        public string Message { get; set; }

        public EInvoiceRegime Regime { get; set; }
        public bool HeldByAsp { get; set; }
    }

    /// <summary>The stored e-invoicing record of a voucher.</summary>
    public class EInvoiceRecord
    {
        public int Id { get; set; }
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        public string Uuid { get; set; }
        public string Hash { get; set; }
        public string QrCode { get; set; }
        public EInvoiceStatus Status { get; set; }
        /// <summary>
        /// A null SubmittedAt means no submission time is set.
        /// </summary>
        public DateTime? SubmittedAt { get; set; }

        public string ResponseLog { get; set; }
        public int? Icv { get; set; }
        public string Pih { get; set; }

        public EInvoiceRegime Regime { get; set; }
        public string CountryCodeSnapshot { get; set; }
        public string SellerNameEnSnapshot { get; set; }
        public string SellerNameArSnapshot { get; set; }
        public string SellerVatNumberSnapshot { get; set; }
        public string AspCode { get; set; }
        public string AspStatus { get; set; }
        public DateTime? LastCheckedAt { get; set; }

        /// <summary>
        /// CreatedAt is always a value, while a null UpdatedAt means no update time is recorded.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
