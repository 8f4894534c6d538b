/*
 * Carries one invoice to the e-invoicing step and carries its result back. EgsInvoiceRequest holds
 * the header and a flattened buyer block. It also holds two child lists, one of EgsInvoiceLine
 * rows and one of EgsInvoicePayment rows. EgsZatcaResponse holds the statuses, the QR code, the
 * messages, and the identifiers, hash and XML produced by generating, reporting or clearing the
 * invoice.
 */
namespace ObsaLia.Models.EInvoicingModels
{
    /// <summary>
    /// The body sent when an invoice is generated, reported or cleared.
    /// </summary>
    public class EgsInvoiceRequest
    {
        public string ComputerUniqueId { get; set; }
        public string SellerTaxId { get; set; }
        public int TrId { get; set; }
        public int VchNo { get; set; }
        /// <summary>
        /// FullVchNo starts as an empty string, while RefNo and the other unset strings start as
        /// null.
        /// </summary>
        public string FullVchNo { get; set; } = "";
        public string RefNo { get; set; }
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// Both currency codes default to SAR, so a caller that sets neither gets the same code for
        /// both.
        /// </summary>
        public string CurCode { get; set; } = "SAR";
        public string TaxCurCode { get; set; } = "SAR";
        /// <summary>
        /// InvoiceType and InvoiceTypeCode are separate ints, and nothing in this class ties one to
        /// the other, so each must be set on its own.
        /// </summary>
        public int InvoiceType { get; set; }
        public int InvoiceTypeCode { get; set; }
        public int PaymentCode { get; set; }
        public string PaymentNote { get; set; }
        /// <summary>
        /// Null means no exchange rate was supplied.
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// Both delivery dates are held as strings rather than DateTime, so their format is
        /// whatever the caller writes.
        /// </summary>
        public string Actual_DeliveryDate { get; set; }
        public string DeliveryDate { get; set; }
        public string Ref_VchNo { get; set; }
        public DateTime? Ref_VchDateTime { get; set; }

        // Buyer block, flattened.
        public string CustomerId { get; set; }
        public string CustomerSchemaID { get; set; }
        public string CustomerStreeName { get; set; }
        public string CustomerBuilding_Num { get; set; }
        public string CustomerPlotNum { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerPostalZone { get; set; }
        public string CustomerSubDivision { get; set; }
        public string CustomerCountry { get; set; }
        public string CustomerRegistrationName { get; set; }
        public string CustomerTaxID { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so items can be added without a null check, and
        /// a request with no lines can still be built.
        /// </summary>
        public List<EgsInvoiceLine> invoiceDtls { get; set; } = new();
        public List<EgsInvoicePayment> invoicePayments { get; set; } = new();
    }

    /// <summary>One invoice detail row.</summary>
    public class EgsInvoiceLine
    {
        /// <summary>
        /// TrId appears on the header, on each line and on each payment, and this class does not
        /// check that they match.
        /// </summary>
        public int TrId { get; set; }
        public string ItemName { get; set; } = "";
        public decimal Qty { get; set; }
        public decimal TaxRate { get; set; }
        /// <summary>
        /// The exemption reason and its code default to empty strings, not null.
        /// </summary>
        public string TaxExcemptReason { get; set; } = "";
        public string TaxExcemptReasonCode { get; set; } = "";
        /// <summary>
        /// ExcludeVat sits beside TaxRate, and this class does not reconcile the two.
        /// </summary>
        public bool ExcludeVat { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
    }

    public class EgsInvoicePayment
    {
        public int TrId { get; set; }
        public int PaymentCode { get; set; }
        public decimal Amount { get; set; }
        public string InstructionNote { get; set; }
    }

    /// <summary>
    /// The result of generating, reporting or clearing an invoice.
    /// </summary>
    public class EgsZatcaResponse
    {
        public string FullVchNo { get; set; }
        public string ReportingStatus { get; set; }
        public string ClearanceStatus { get; set; }
        public string QRCode { get; set; }
        public string ErrorMessage { get; set; }
        public string WarningMessage { get; set; }
        /// <summary>
        /// IsSuccess and StatusCode are set separately, so a caller should read both rather than
        /// infer one from the other.
        /// </summary>
        public bool IsSuccess { get; set; }
        public int StatusCode { get; set; }

        public string ZatcaInvoiceUID { get; set; }
        public string ZatcaInvoiceHash { get; set; }
        public string ZatcaPIH { get; set; }
        public string ClearedInvoice { get; set; }
        public string SingedXML { get; set; }
    }
}
