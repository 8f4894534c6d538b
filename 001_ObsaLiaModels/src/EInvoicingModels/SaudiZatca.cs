using System.Text.RegularExpressions;

namespace ObsaLia.Models.EInvoicingModels
{
    public static class ZatcaCustomerKind
    {
        /// <summary>SQL counterpart of IsB2B for a customer row aliased c: an explicit B2B type, or no
        /// type and a VAT number of the Saudi 15-digit shape.</summary>
        public const string IsB2BSql = @"(c.`eInvoiceType` = 1 OR (c.`eInvoiceType` = 0 AND TRIM(IFNULL(c.`VatRegNo`, '')) REGEXP '^3[0-9]{13}3$'))";

        /// <summary>
        /// Requires exactly 15 digits with the first and last both 3; surrounding spaces are
        /// trimmed first.
        /// </summary>
        public static bool IsValidSaudiVat(string vat) =>
            !string.IsNullOrWhiteSpace(vat) && Regex.IsMatch(vat.Trim(), @"^3[0-9]{13}3$");

        /// <summary>
        /// Type 0 means no explicit type set, so the VAT number decides.
        /// </summary>
        public static bool IsB2B(eInvoiceType type, string vat) =>
            type == eInvoiceType.B2B || (type == 0 && IsValidSaudiVat(vat));

        public static eInvoiceType DefaultFor(eInvoiceType customerType, string vat) =>
            IsB2B(customerType, vat) ? eInvoiceType.B2B : eInvoiceType.B2C;

        /// <summary>An explicit B2B or B2C on the invoice wins; otherwise the customer's type and
        /// VAT number decide.</summary>
        public static bool IsB2B(eInvoiceType? invoiceType, eInvoiceType customerType, string vat) =>
            invoiceType is eInvoiceType.B2B or eInvoiceType.B2C
                ? invoiceType == eInvoiceType.B2B
                : IsB2B(customerType, vat);

        /// <summary>
        /// Variant for a note against an earlier invoice. A KSA Phase 2 source record that was cleared
        /// makes it B2B and one that was reported makes it B2C; otherwise a POS source is B2C and the
        /// invoice rule applies.
        /// </summary>
        public static bool IsB2BCreditNote(EInvoiceRecord sourceRecord, bool sourceIsPos,
            eInvoiceType? invoiceType, eInvoiceType customerType, string vat)
        {
            // Null-conditional access lets a missing source record fall through to the normal
            // rule.
            if (sourceRecord?.Regime == EInvoiceRegime.KsaPhase2)
            {
                // Keeps a note on the same path as its source: a cleared invoice is B2B, a
                // reported one B2C.
                if (sourceRecord.Status == EInvoiceStatus.Cleared)
                    return true;
                if (sourceRecord.Status == EInvoiceStatus.Reported)
                    return false;
            }
            // A POS source is always B2C when its record does not already decide.
            return !sourceIsPos && IsB2B(invoiceType, customerType, vat);
        }

        /// <summary>
        /// SQL counterpart of the invoice rule: EInvoiceType 1 or 2 on the invoice wins; otherwise
        /// IsB2BSql decides.
        /// </summary>
        public static string IsB2BInvoiceSql(string invoiceAlias) =>
            $"IFNULL(CASE {invoiceAlias}.`EInvoiceType` WHEN 1 THEN 1 WHEN 2 THEN 0 END, {IsB2BSql})";

        /// <summary>Which of its mandatory fields a B2B customer still lacks. Empty when none
        /// are missing.</summary>
        public static List<string> MissingForB2B(string vat, string countryCode,
            string street, string building, string district,
            string city, string postalCode)
        {
            List<string> missing = new List<string>();
            // Checked first so the non-Saudi message leads the list. A null country code counts as
            // missing.
            if (!string.Equals(countryCode?.Trim(), "SA", StringComparison.OrdinalIgnoreCase))
                missing.Add("a Saudi address (export invoices aren't supported yet)");
            if (!IsValidSaudiVat(vat))
                missing.Add("a valid VAT number (15 digits, starting and ending with 3)");
            if (string.IsNullOrWhiteSpace(street))
                missing.Add("street name");
            if (string.IsNullOrWhiteSpace(building))
                missing.Add("building number");
            if (string.IsNullOrWhiteSpace(district))
                missing.Add("district");
            if (string.IsNullOrWhiteSpace(city))
                missing.Add("city");
            // A postal code must be exactly five digits after trimming, e.g. "12345"; "1234" or
            // "12345-6" fail.
            if (string.IsNullOrWhiteSpace(postalCode) || !Regex.IsMatch(postalCode.Trim(), @"^[0-9]{5}$"))
                missing.Add("a 5-digit postal code");
            return missing;
        }
    }

    /// <summary>
    /// VAT exemption reason codes, each with its VAT category and default text.
    /// </summary>
    public static class ZatcaExemptionCodes
    {
        /// <summary>
        /// Category E is exempt, Z zero-rated, O out of scope.
        /// </summary>
        public static readonly (string Code, string Category, string Text)[] All =
        {
            ("VATEX-SA-29",    "E", "Financial services mentioned in Article 29 of the VAT Regulations"),
            ("VATEX-SA-29-7",  "E", "Life insurance services mentioned in Article 29 of the VAT Regulations"),
            ("VATEX-SA-30",    "E", "Real estate transactions mentioned in Article 30 of the VAT Regulations"),
            ("VATEX-SA-32",    "Z", "Export of goods"),
            ("VATEX-SA-33",    "Z", "Export of services"),
            ("VATEX-SA-34-1",  "Z", "The international transport of goods"),
            ("VATEX-SA-34-2",  "Z", "The international transport of passengers"),
            ("VATEX-SA-34-3",  "Z", "Services directly connected and incidental to a supply of international passenger transport"),
            ("VATEX-SA-34-4",  "Z", "Supply of a qualifying means of transport"),
            ("VATEX-SA-34-5",  "Z", "Any services relating to goods or passenger transportation, as defined in Article 25 of the VAT Regulations"),
            ("VATEX-SA-35",    "Z", "Medicines and medical equipment"),
            ("VATEX-SA-36",    "Z", "Qualifying metals"),
            ("VATEX-SA-EDU",   "Z", "Private education to citizen"),
            ("VATEX-SA-HEA",   "Z", "Private healthcare to citizen"),
            ("VATEX-SA-MLTRY", "Z", "Supply of qualified military goods"),
            ("VATEX-SA-OOS",   "O", "Not subject to VAT"),
        };

        /// <summary>
        /// Matches after trimming and is case-sensitive.
        /// </summary>
        public static bool IsKnown(string code) => !string.IsNullOrWhiteSpace(code) && All.Any(c => c.Code == code.Trim());

        /// <summary>
        /// For an unknown or null code the default tuple is returned, so the result is null.
        /// </summary>
        public static string DefaultText(string code) => All.FirstOrDefault(c => c.Code == code?.Trim()).Text;
    }
}
