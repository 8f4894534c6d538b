using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.CompanyModels;

/// <summary>What a “bind this company to a database” request points at.</summary>
public class DatabaseConnectionInfo
{
    public string Server { get; set; } = "";
    public int Port { get; set; } = 3306;
    public string Database { get; set; } = "";
    public string User { get; set; } = "";
    public string Password { get; set; } = "";

    /// <summary>
    /// Password is passed untrimmed, while the other parts are trimmed. A value holding ';' would
    /// break the key=value format.
    /// </summary>
    public string ToConnectionString()
        => $"Server={Server.Trim()};Port={Port};Database={Database.Trim()};Uid={User.Trim()};Pwd={Password};AllowUserVariables=True;";

    /// <summary>Reverse the well-known connection-string parts so an operator
    /// can see (and re-test) what's currently bound. Tolerant of unknown keys
    /// — anything not recognised is just left at its current value.</summary>
    public static DatabaseConnectionInfo Parse(string? connectionString)
    {
        var info = new DatabaseConnectionInfo();
        if (string.IsNullOrWhiteSpace(connectionString)) return info;
        // A string that still contains the placeholder server name is treated as unbound, so every
        // field keeps its default.
        if (connectionString.Contains("server_name")) return info; // unfilled placeholder
        foreach (var part in connectionString.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            // Split only at the first '=', so a password such as "a=b" keeps its '=' characters.
            var kv = part.Split('=', 2);
            if (kv.Length != 2) continue;
            // Keys are compared in lower case, so "Server", "SERVER" and "server" all match.
            var k = kv[0].Trim().ToLowerInvariant();
            var v = kv[1].Trim();
            switch (k)
            {
                case "server": case "host": case "data source": info.Server = v; break;
                // A port that is not a number leaves the default 3306 in place.
                case "port": if (int.TryParse(v, out var p)) info.Port = p; break;
                case "database": case "initial catalog": info.Database = v; break;
                case "user": case "username": case "uid": case "user id": info.User = v; break;
                case "password": case "pwd": info.Password = v; break;
            }
        }
        return info;
    }
}

/// <summary>Probe a candidate connection: can we reach it, how many fiscal
/// tables does it hold, and what company name is recorded inside it.</summary>
public class DatabaseCheckResult
{
    public bool Connected { get; set; }
    public string? ServerVersion { get; set; }
    public int TableCount { get; set; }
    public bool HasFiscalTables { get; set; }
    public string? OwnerCompanyName { get; set; }
    public bool BelongsToThisCompany { get; set; }
    public string Message { get; set; } = "";
}

// ---- Company templates ----

/// <summary>The payload of a chart-of-accounts template — accounts plus the
/// company's account preferences.</summary>
public class ChartTemplateContent
{
    public List<ChartTemplateAccount> Accounts { get; set; } = new();
    public Dictionary<string, string> Preferences { get; set; } = new();
}

/// <summary>A library chart-of-accounts template.</summary>
public class LibChartTemplate
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? BusinessType { get; set; }
    public string? Description { get; set; }
    public bool IsBuiltIn { get; set; }
    public bool IsActive { get; set; } = true;
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public int AccountCount { get; set; }
    public ChartTemplateContent? Content { get; set; }
}

public class ChartFromCompanyRequest
{
    public string Name { get; set; } = "";
    public int CompanyId { get; set; }
    public string? BusinessType { get; set; }
    public string? Description { get; set; }
}

/// <summary>The document types worth a print / email template, in a useful
/// order.</summary>
public static class TemplateDocumentTypes
{
    public static readonly (int id, string name, bool sales)[] All = new[]
    {
        (12, "Invoice", true),
        (29, "Credit note", true),
        (11, "Quotation / estimate", true),
        (35, "Sales order", true),
        (36, "Delivery note", false),
        (14, "Customer payment", true),
        (50, "Group receipt", false),
        (42, "Customer credit refund", true),
        (3, "Purchase order", true),
        (7, "Vendor payment", true),
        (41, "Vendor credit refund", true),
    };

    /// <summary>
    /// Invoice, customer payment and group receipt, by id from All.
    /// </summary>
    public static readonly int[] RequiredPrint = { 12, 14, 50 };

    /// <summary>
    /// A missing id gives a default tuple whose name is null, so the fallback text "Document type
    /// {id}" is used.
    /// </summary>
    public static string NameOf(int id) => All.FirstOrDefault(t => t.id == id).name ?? $"Document type {id}";
}

public class TemplatePreviewRequest
{
    public string Html { get; set; } = "";
    public int VchTypeId { get; set; }
    public string? Subject { get; set; }
    public bool IsEmail { get; set; }
    public int? CompanyId { get; set; }
    public string? LogoBase64 { get; set; }
    public string? CurrencyCode { get; set; }
}

public class TemplatePreviewResult
{
    public string? Subject { get; set; }
    public string Html { get; set; } = "";
}

public class CompanyTemplateItem
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public int VchTypeId { get; set; }
    public string? VoucherTypeName { get; set; }
    public bool IsDefault { get; set; }
}

public class TemplateFromCompanyRequest
{
    public string Name { get; set; } = "";
    public int CompanyId { get; set; }
    public int TemplateId { get; set; }
    public bool IsEmail { get; set; }
    public string? Description { get; set; }
}

// ---- Tenant setup wizard data ----

/// <summary>One id/name pair — the wizard's pickers (country, region, city,
/// currency).</summary>
public class SetupListItem
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? Code { get; set; }
    public int? ParentId { get; set; }
}

/// <summary>Everything the setup wizard needs in one round trip: its own
/// progress (so it can resume), the assigned admin's email, the reference
/// dropdowns, and the bundles offered for selection.</summary>
public class CompanySetupData
{
    public int CompanyId { get; set; }
    public string? CompanyName { get; set; }
    public string? BusinessType { get; set; }
    public int SetupStep { get; set; }
    public string? CompanyCurrencyCode { get; set; }

    // Per-stage flags — true once that stage's data exists in the tenant.
    public bool HasAccounts { get; set; }  // voucher types + chart of accounts
    public bool HasBranch { get; set; }    // default branch
    public bool HasWarehouse { get; set; }
    public bool HasTaxes { get; set; }
    public bool HasBaseCurrency { get; set; }
    public bool HasLogo { get; set; }

    public int UserLimit { get; set; }
    public int ExistingUsers { get; set; }
    public string? AdminEmail { get; set; }
    public string? VatNumber { get; set; }

    public List<SetupListItem> Countries { get; set; } = new();
    public List<SetupListItem> Currencies { get; set; } = new();
    public List<SetupListItem> Regions { get; set; } = new();
    public List<SetupListItem> Cities { get; set; } = new();

    public List<LibChartTemplate> ChartTemplates { get; set; } = new();
    public List<LibPrintTemplate> PrintTemplates { get; set; } = new();
    public List<LibEmailTemplate> EmailTemplates { get; set; } = new();
    public List<int> PrintTypesWithTemplates { get; set; } = new();
    public List<int> EmailTypesWithTemplates { get; set; } = new();
    public List<string> ExistingRoles { get; set; } = new();

    /// <summary>Pre-filled values for the wizard.</summary>
    public TenantSetupOptions Defaults { get; set; } = new();
}

/// <summary>The choices made in the setup wizard.</summary>
public class TenantSetupOptions
{
    public int CountryId { get; set; }
    public int BaseCurrencyId { get; set; }
    public int? RegionId { get; set; }
    public int? CityId { get; set; }
    public string? BuildingNo { get; set; }
    public string? StreetName { get; set; }
    public string? District { get; set; }
    public string? PostalCode { get; set; }
    public string? AdditionalNo { get; set; }
    /// <summary>Base64 company logo — optional.</summary>
    public string? LogoBase64 { get; set; }
    /// <summary>
    /// Default codes and names are used when the wizard leaves these fields unchanged.
    /// </summary>
    public string BranchCode { get; set; } = "BR-1";
    public string BranchName { get; set; } = "Main Branch";
    public string? BranchAddress { get; set; }
    public int? BranchRegionId { get; set; }
    public int? BranchCityId { get; set; }
    public string WarehouseCode { get; set; } = "WH-1";
    public string WarehouseName { get; set; } = "Main Warehouse";
    public string? WarehouseAddress { get; set; }
    public int ChartTemplateId { get; set; }
    public bool SeedTaxes { get; set; } = true;
    /// <summary>Library print-template choices per document type.</summary>
    public List<SetupTemplateChoice> PrintTemplates { get; set; } = new();
    public List<SetupTemplateChoice> EmailTemplates { get; set; } = new();
    /// <summary>Voucher numbering — one per document type.</summary>
    public List<SetupNumbering> Numbering { get; set; } = new();
    /// <summary>Preferences chosen in the wizard.</summary>
    public SetupPreferences Preferences { get; set; } = new();
    /// <summary>e-Invoicing — regime + gateway.</summary>
    public SetupEInvoice EInvoice { get; set; } = new();
    public List<string> RoleTemplates { get; set; } = new();
    public List<SetupUser> Users { get; set; } = new();
}

public class SetupPreferences
{
    public int AmountDecimalPlaces { get; set; } = 2;
    public int QtyDecimalPlaces { get; set; } = 2;
    public int RateDecimalPlaces { get; set; } = 2;
    public bool AllowNegativeStock { get; set; }
    public bool AllowSaleIfNoStock { get; set; }
    /// <summary>
    /// The costing method is stored as a number with a default of 1; its meaning is defined
    /// elsewhere.
    /// </summary>
    public int CostingMethod { get; set; } = 1;
    public bool AllowBackdatedEntry { get; set; } = true;
    public bool EnableMultiCurrency { get; set; }
    public bool EnableRoundOff { get; set; }
    public bool EnableArabicLanguage { get; set; }
}

public class SetupNumbering
{
    public int VchTypeId { get; set; }
    public string? Prefix { get; set; }
    public int Digits { get; set; } = 5;
    /// <summary>Preview line, e.g. "INV-00001".</summary>
    public string Sample =>
        (Prefix ?? "").Replace("$YYYY", DateTime.Now.ToString("yyyy")).Replace("$YY", DateTime.Now.ToString("yy"))
        + 1.ToString().PadLeft(Math.Clamp(Digits, 1, 10), '0');
}

/// <summary>Document types that take a numbering series.</summary>
public static class NumberedDocumentTypes
{
    public static readonly (int id, string name)[] All = new[]
    {
        (12, "Invoice"),
        (29, "Credit note"),
        (11, "Quotation"),
        (35, "Sales order"),
        (36, "Delivery note"),
        (14, "Customer payment"),
        (42, "Customer credit refund"),
        (3, "Purchase order"),
        (5, "Goods receipt"),
        (6, "Bill"),
        (7, "Vendor payment"),
        (8, "Vendor credit"),
        (2, "Journal voucher"),
        (16, "Expense"),
        (17, "Bank deposit"),
        (25, "Fund transfer"),
        (45, "Stock transfer"),
        (22, "Inventory adjustment"),
        (30, "POS sale"),
    };

    /// <summary>
    /// An unknown id falls through to "Type {id}", for example "Type 99".
    /// </summary>
    public static string NameOf(int id) => All.FirstOrDefault(t => t.id == id).name ?? $"Type {id}";
}

public class SetupEInvoice
{
    /// <summary>0 = not required, 1 = fatoora.</summary>
    public int Regime { get; set; }
    public string? GatewayUrl { get; set; }
    /// <summary>Plaintext API key from the wizard.</summary>
    public string? GatewayApiKey { get; set; }
    /// <summary>Server-side only. Encrypted API key blob, never serialised to
    /// clients.</summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public string? GatewayApiKeyEncrypted { get; set; }
}
