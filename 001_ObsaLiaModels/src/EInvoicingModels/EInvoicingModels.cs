namespace ObsaLia.Models.EInvoicingModels
{
    public class EInvoiceResult
    {
        public bool Success { get; set; }
        public EInvoiceStatus Status { get; set; }
        public string? Uuid { get; set; }
        public string? Hash { get; set; }
        public string? QrCodeBase64 { get; set; }
        public string? RawResponse { get; set; }
        public string? ErrorMessage { get; set; }
        public int? Icv { get; set; }
        public string? Pih { get; set; }
        public EInvoiceRegime? Regime { get; set; }
    }

    public class TenantEInvoiceConfig
    {
        public EInvoiceRegime Regime { get; set; }
        public string CountryCode { get; set; }
        public string SellerNameEn { get; set; }
        public string SellerNameAr { get; set; }
        public string SellerVatNumber { get; set; }
        public string? GatewayUrl { get; set; }
        public string? GatewayApiKey { get; set; }
        public string? EgsClientUid { get; set; }
        public string? EgsDeviceUid { get; set; }
        public string? EgsComputerUniqueId { get; set; }
        public DateTime? ZatcaPhase2StartDate { get; set; }
        public ZatcaEnvironment? ZatcaEnvironment { get; set; }
        public int? CompanyId { get; set; }
        public string? UaeAspCode { get; set; }
        public int? UaeAspEnvironment { get; set; }
        public string? UaeAspClientId { get; set; }
        public string? UaeAspClientSecret { get; set; }
        public DateTime? UaeEInvoiceStartDate { get; set; }
    }

    public class EInvoiceSettingsRequest
    {
        public int EInvoiceRegime { get; set; }
        public string? EInvoiceGatewayUrl { get; set; }
        public string? EInvoiceGatewayApiKey { get; set; }
        public string? EgsClientUid { get; set; }
        public string? EgsDeviceUid { get; set; }
        public string? EgsComputerUniqueId { get; set; }
        public DateTime? ZatcaPhase2StartDate { get; set; }
        public int? ZatcaEnvironment { get; set; }
        public string? UaeAspCode { get; set; }
        public int? UaeAspEnvironment { get; set; }
        public string? UaeAspClientId { get; set; }
        public string? UaeAspClientSecret { get; set; }
        public DateTime? UaeEInvoiceStartDate { get; set; }
    }

    public class EInvoiceTestResult
    {
        public string Message { get; set; } = string.Empty;
        public string? Warning { get; set; }
        public string? EnvironmentNote { get; set; }
    }

    /// <summary>E-invoicing ASP codes.</summary>
    public static class UaeAspCodes
    {
        /// <summary>
        /// Fenrezo is listed in All so NameOf and IsKnown recognise it, but Partners filters it out
        /// of the tenant's choices.
        /// </summary>
        public const string Fenrezo = "FENREZO";
        public const string Fynamics = "FYNAMICS";
        public const string ClearTax = "CLEARTAX";

        /// <summary>ASPs the tenant can choose in settings — never Fenrezo itself.</summary>
        public static IEnumerable<(string Code, string Name)> Partners =>
            All.Where(a => a.Code != Fenrezo);

        /// <summary>
        /// Partners is computed from this array on each read, so any entry added here becomes
        /// selectable unless its code is Fenrezo.
        /// </summary>
        public static readonly (string Code, string Name)[] All =
        {
            (Fenrezo, "Fenrezo"),
            (Fynamics, "Fynamics"),
            (ClearTax, "ClearTax"),
        };

        /// <summary>
        /// FirstOrDefault on a value tuple yields (null, null) when nothing matches, so an unknown
        /// code falls back to the code itself and a null code to an empty string; "XYZ" gives
        /// "XYZ".
        /// </summary>
        public static string NameOf(string code) =>
            All.FirstOrDefault(a => a.Code == code).Name ?? code ?? "";

        /// <summary>
        /// Only ClearTax gets its own label; every other code, unknown ones included, gets the
        /// generic one.
        /// </summary>
        public static string ClientIdLabel(string code) =>
            code == ClearTax ? "TRN at ClearTax" : "API Client ID";

        /// <summary>
        /// Exact, case-sensitive match; unlike Partners this accepts Fenrezo.
        /// </summary>
        public static bool IsKnown(string code) => All.Any(a => a.Code == code);
    }

    /// <summary>UAE VAT category codes (FTA categorisation).</summary>
    public static class UaeTaxCategories
    {
        /// <summary>
        /// Resolve does not check overrides against this list; use IsKnown for that.
        /// </summary>
        public static readonly (string Code, string Name)[] All =
        {
            ("S", "Standard rated (5%)"),
            ("Z", "Zero rated"),
            ("E", "Exempt"),
            ("O", "Out of scope"),
            ("AE", "Reverse charge"),
        };

        /// <summary>Category to emit: explicit override, else S for the standard rate.</summary>
        public static string? Resolve(string? category, decimal rate)
        {
            // An explicit category wins whatever the rate and is normalised, so " ae" becomes
            // "AE"; it is not validated here.
            if (!string.IsNullOrWhiteSpace(category))
                return category.Trim().ToUpperInvariant();
            // Decimal equality ignores scale, so 5.00m gives "S"; any other rate, 0 included,
            // gives null rather than a guess at Z, E or O.
            return rate == 5 ? "S" : null;
        }

        /// <summary>
        /// Case-sensitive, so codes must be upper-cased (as Resolve does) before checking.
        /// </summary>
        public static bool IsKnown(string code) => All.Any(c => c.Code == code);
    }

    /// <summary>Federal Tax Authority emirate codes used in UBL address elements.</summary>
    public static class UaeEmirates
    {
        public static readonly (string Code, string Name)[] All =
        {
            ("AUH", "Abu Dhabi"), ("DXB", "Dubai"), ("SHJ", "Sharjah"), ("AJM", "Ajman"),
            ("UAQ", "Umm Al Quwain"), ("RAK", "Ras Al Khaimah"), ("FUJ", "Fujairah"),
        };

        /// <summary>
        /// Case-sensitive exact match; a null code is never known.
        /// </summary>
        public static bool IsKnown(string code) => All.Any(e => e.Code == code);
        /// <summary>
        /// Unknown codes return null, because the default tuple has a null Name.
        /// </summary>
        public static string? NameOf(string code) => All.FirstOrDefault(e => e.Code == code).Name;

        /// <summary>
        /// Accepts a code as-is or a free-text emirate name from customer address data,
        /// returning the UBL code, or null when nothing matches.
        /// </summary>
        public static string? Resolve(string? code, string? regionName)
        {
            // Upper-cased before testing because IsKnown is case-sensitive, so " dxb " resolves to
            // "DXB". A null code fails here and falls through to the region name.
            if (IsKnown(code?.Trim().ToUpperInvariant()))
                return code!.Trim().ToUpperInvariant();
            var name = regionName?.Trim();
            if (string.IsNullOrEmpty(name)) return null;
            // The region text may hold either the name or the code in any case, so "dubai" and
            // "Dxb" both give "DXB". No match yields the default tuple, whose Code is null.
            return All.FirstOrDefault(e =>
                    string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(e.Code, name, StringComparison.OrdinalIgnoreCase))
                .Code;
        }
    }

    /// <summary>
    /// UBL quantity unit-of-measure codes (UN/ECE Rec 20). Invoice lines
    /// default to "H87" (piece) when nothing is chosen.
    /// </summary>
    public static class UneceUnitCodes
    {
        /// <summary>
        /// Also the first entry of Common, so the default appears in the pick list.
        /// </summary>
        public const string Default = "H87";

        public static readonly (string Code, string Name)[] Common =
        {
            ("H87", "Piece"),       ("C62", "One (unit)"), ("EA", "Each"),
            ("XBX", "Box"),         ("XCT", "Carton"),     ("XPK", "Pack"),
            ("XBG", "Bag"),         ("XBO", "Bottle"),     ("XRO", "Roll"),
            ("SET", "Set"),         ("PR", "Pair"),        ("DZN", "Dozen"),
            ("KGM", "Kilogram"),    ("GRM", "Gram"),       ("TNE", "Tonne"),
            ("LTR", "Litre"),       ("MLT", "Millilitre"), ("MTR", "Metre"),
            ("CMT", "Centimetre"),  ("MTK", "Square metre"), ("MTQ", "Cubic metre"),
            ("HUR", "Hour"),        ("DAY", "Day"),        ("MON", "Month"),
            ("ANN", "Year"),        ("E48", "Service unit"),
        };
    }

    /// <summary>
    /// UBL cbc:TransactionTypeCode: 8 binary digits, positions 0-7, '1' = transaction type applies.
    /// </summary>
    public static class UaeTransactionTypes
    {
        /// <summary>
        /// All eight flags clear; this is both the fallback for malformed input and the template
        /// Build starts from.
        /// </summary>
        public const string Standard = "00000000";

        /// <summary>
        /// Describe indexes this array by position, so each entry's index must equal its Position.
        /// </summary>
        public static readonly (int Position, string Name)[] Flags =
        {
            (0, "Free trade zone"), (1, "Deemed supply"), (2, "Profit margin scheme"),
            (3, "Summary invoice"), (4, "Continuous supply"), (5, "Disclosed agent billing"),
            (6, "E-commerce"), (7, "Exports"),
        };

        /// <summary>
        /// Exactly eight characters, each '0' or '1'; null, a seven-digit "0000000" or "0000000X"
        /// all fail.
        /// </summary>
        public static bool IsValid(string? value) =>
            value is { Length: 8 } && value.All(c => c == '0' || c == '1');

        /// <summary>Returns <see cref="Standard"/> for missing or malformed values.</summary>
        public static string Normalize(string? value) =>
            IsValid(value) ? value! : Standard;

        /// <summary>Returns an 8-digit code with the given positions (0-7) set.</summary>
        public static string Build(IEnumerable<int> positions)
        {
            var chars = Standard.ToCharArray();
            // Out-of-range positions are dropped silently and duplicates are harmless: [1, 7, 9,
            // 1] builds "01000001".
            foreach (var p in positions.Where(p => p is >= 0 and < 8)) chars[p] = '1';
            return new string(chars);
        }

        /// <summary>
        /// Malformed input yields no positions rather than throwing, so Describe reports it as
        /// Standard.
        /// </summary>
        public static IEnumerable<int> Positions(string? value) =>
            IsValid(value)
                ? Enumerable.Range(0, 8).Where(i => value![i] == '1')
                : Enumerable.Empty<int>();

        public static string Describe(string? value)
        {
            // "00011000" gives "Summary invoice, Continuous supply".
            var names = Positions(value).Select(p => Flags[p].Name).ToList();
            return names.Count == 0 ? "Standard" : string.Join(", ", names);
        }
    }

    // ---------------------------------------------------------------
    // E-invoicing ASP onboarding.
    // ---------------------------------------------------------------
    public class EInvoicePartnerAsp
    {
        public int Id { get; set; }
        /// <summary>
        /// A literal rather than UaeAspCodes.Fynamics, so renaming that constant does not change
        /// this default.
        /// </summary>
        public string AspCode { get; set; } = "FYNAMICS";
        public string Name { get; set; } = "";
        public int Environment { get; set; } = 1;   // 1 Sandbox, 2 Production
        public string BaseUrl { get; set; } = "";
        public string ClientId { get; set; } = "";
        public string? ClientSecret { get; set; }   // write-only; never sent back out
        /// <summary>
        /// Lets the client see that a secret is stored without ClientSecret being sent back out.
        /// </summary>
        public bool HasSecret { get; set; }
        public string? SubmitPath { get; set; }
        public bool IsActive { get; set; } = true;
        public string? PlanRef { get; set; }        // invoice bundle / API plan
        public string? Note { get; set; }
        public int CompanyCount { get; set; }
    }

    /// <summary>A company's e-invoice link to a partner ASP.</summary>
    public class CompanyEInvoiceLink
    {
        public int CompanyId { get; set; }
        public int PartnerAspId { get; set; }
        public string PartnerAspName { get; set; }
        public string AspCode { get; set; }
        public int Environment { get; set; }
        public string Trn { get; set; } = "";
        public string? AspVatId { get; set; }
        public string? AspUserEmail { get; set; }
        public string? ClientId { get; set; }
        public bool HasApiUser { get; set; }
        public EInvoiceLinkStatus Status { get; set; } = EInvoiceLinkStatus.Pending;
        public DateTime? ActivatedAt { get; set; }
        public string? LastMessage { get; set; }
        public int DocumentsThisMonth { get; set; }
        public int DocumentsTotal { get; set; }
    }

    public class CompanyEInvoiceLinkRequest
    {
        public int PartnerAspId { get; set; }
        public string? Trn { get; set; }
        public string? AspUserEmail { get; set; }
        public string? City { get; set; }
        public string? Emirate { get; set; }
        /// <summary>ClearTax only: the per-tenant API key/secret ClearTax issues
        /// at Request Access.</summary>
        public string? ClientId { get; set; }
        public string? ClientSecret { get; set; }
        /// <summary>Onboard the company at the ASP and issue its API user.
        /// Clear it to record an existing integration without calling the ASP.</summary>
        public bool Onboard { get; set; } = true;
    }

    public class EInvoiceUsageRow
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string PartnerAspName { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Invoices { get; set; }
        public int CreditNotes { get; set; }
        public int Accepted { get; set; }
        public int Rejected { get; set; }
    }

    public class EInvoiceSubmissionRow
    {
        public long Id { get; set; }
        public int RefTrId { get; set; }
        public string RefType { get; set; } = "";   // Invoice | CreditNote
        public string DocumentNo { get; set; }
        public string? AspUuid { get; set; }
        public string? AspStatus { get; set; }
        public string? RawResponse { get; set; }
        public DateTime FirstSubmittedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }

    // Routing resolved from a company's ASP link; never leaves the server.
    public class FenrezoAspRoute
    {
        public int CompanyId { get; set; }
        public int PartnerAspId { get; set; }
        public string AspCode { get; set; } = "";
        public int Environment { get; set; }        // 1 Sandbox, 2 Production
        public string BaseUrl { get; set; } = "";
        public string Trn { get; set; } = "";
        public string ClientId { get; set; } = "";
        public string ClientSecret { get; set; } = ""; // ClearTax supplies this per tenant at Request Access
        public string? SubmitPath { get; set; }
        public EInvoiceLinkStatus Status { get; set; }
    }

    // What this tenant has configured for Fenrezo — credentials themselves are
    // never returned.
    public class FenrezoEInvoiceStatus
    {
        public bool IsLinked { get; set; }
        public EInvoiceLinkStatus Status { get; set; }
        public string? Trn { get; set; }
        public bool IsSandbox { get; set; }
        public DateTime? ActivatedAt { get; set; }
    }
}
