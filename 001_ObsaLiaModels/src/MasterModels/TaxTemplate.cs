using System.Collections.Generic;

namespace ObsaLia.Models.MasterModels
{
    /// <summary>
    /// Tax rate with its receivable and payable accounts; a group row holds component taxes in
    /// Children.
    /// </summary>
    public class TaxTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public TaxType Type { get; set; }
        /// <summary>
        /// Rate is a plain decimal whose scale (percent or fraction) is not fixed here.
        /// </summary>
        public decimal Rate { get; set; }
        public int RecevableAccId { get; set; }
        public int PayableAccId { get; set; }

        /// <summary>True for GST-Group parent rows. Children are loaded into Children only.</summary>
        public bool IsGroup { get; set; } = false;

        /// <summary>
        /// BR-VATEX code for ZATCA e-invoicing (KSA only).
        /// Required when Rate = 0 and Type = SalesTax (exempt/zero-rated items).
        /// e.g. VATEX-SA-29 = Financial services, VATEX-SA-30 = Life insurance
        /// </summary>
        public string ZatcaExemptionCode { get; set; }

        /// <summary>Plain text reason shown on invoice alongside exemption code.</summary>
        public string ZatcaExemptionReason { get; set; }

        /// <summary>
        /// UAE tax category — determines invoice display and Peppol BIS Tax Category ID.
        /// STANDARD | ZERO_RATED | EXEMPT
        /// </summary>
        public string UaeTaxCategory { get; set; }

        /// <summary>
        /// Filled for group rows only; null on ordinary rows, so check before iterating.
        /// </summary>
        public List<TaxTemplate> Children { get; set; }
    }
}
