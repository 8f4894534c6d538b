namespace ObsaLia.Models.CompanyModels;

/// <summary>
/// One document to print for this company from Document Setup: which document type it is for, which
/// template and therefore which design, and - when the user changed it for the company rather than using
/// the one it uses elsewhere - the edited version of that template.
/// </summary>
public class SetupTemplateChoice
{
    /// <summary>
    /// The document type this choice is for in the company being set up.
    /// </summary>
    public int VchTypeId { get; set; }
    /// <summary>
    /// The template chosen, and so the design used when Html is null.
    /// </summary>
    public int LibraryTemplateId { get; set; }
    public string Name { get; set; } = "";
    public string PageSize { get; set; } = "A4";
    public string Orientation { get; set; } = "Portrait";

    /// The edited design, or null when it is the one the template uses elsewhere. An empty string is a real
    /// design: a document with nothing on it.
    public string? Html { get; set; }
    public string? Subject { get; set; }

    /// <summary>
    /// Goes by null only, so an empty design still counts as customised.
    /// </summary>
    public bool IsCustomized => Html != null;

    /// Keep a changed design as a template of its own, under its own name, for use in other companies too.
    public bool SaveToLibrary { get; set; }
    /// <summary>
    /// Used only together with SaveToLibrary; the name the kept copy is stored under.
    /// </summary>
    public string? LibraryName { get; set; }
}

/// <summary>
/// A new region to record from the setup wizard, with its name and, optionally, its regional name.
/// </summary>
public class SetupRegionRequest
{
    public int CountryId { get; set; }
    public string Name { get; set; } = "";
    public string? RegionalName { get; set; }

}

/// <summary>
/// An action taken on the company rather than on its data: throwing the database away so the wizard offers
/// a different country, or the whole group of databases so an account can be closed. It stays behind the
/// master password because what it destroys cannot be got back.
/// </summary>
public class TenantDatabaseResetRequest
{
    /// <summary>
    /// Checked before any database is dropped; an empty value is the default, not a password.
    /// </summary>
    public string MasterPassword { get; set; } = "";

    /// The exact company name, typed deliberately before anything is destroyed (the convention Xero and
    /// others use for irreversible deletes). MasterPassword is the real gate; this stops a stray API call.
    public string ConfirmCompanyName { get; set; } = "";

}

/// <summary>
/// A new city to record from the setup wizard, under a region of a country.
/// </summary>
public class SetupCityRequest
{
    public int CountryId { get; set; }
    public int RegionId { get; set; }
    public string Name { get; set; } = "";
    public string? RegionalName { get; set; }

}

/// <summary>A template a company can copy into another, as listed from that company's own database.</summary>
public class TemplateCopySource
{
    /// <summary>
    /// Sent back as SourceTemplateId when the copy is asked for.
    /// </summary>
    public int Id { get; set; }        // the template's id in the source company
    public int VchTypeId { get; set; } // its document type there, for finding a place for it here
    public string Name { get; set; } = "";
    public string? VoucherTypeName { get; set; }
    public string? VoucherTypeCode { get; set; }
    public string? Description { get; set; }
    public bool IsDefault { get; set; }
    public bool IsBuiltIn { get; set; }

    /// Where it most likely belongs here, or null when no document type suggests itself.
    public int? SuggestedTargetVchTypeId { get; set; }
}

/// <summary>One template to copy in, and where it should go.</summary>
public class TemplateCopyItem
{
    /// <summary>
    /// The Id of a TemplateCopySource from the same listing.
    /// </summary>
    public int SourceTemplateId { get; set; }
    /// <summary>
    /// The document type in this company; may differ from the source's own.
    /// </summary>
    public int TargetVchTypeId { get; set; }

    /// Whether the copy is added beside what this company has, or takes its place.
    public TemplateCopyMode Mode { get; set; } = TemplateCopyMode.AddNew;

    /// <summary>
    /// The name the copy takes here, which may differ from the source's.
    /// </summary>
    public string Name { get; set; } = "";
    public bool MakeDefault { get; set; }
}

public class TemplateCopyRequest
{
    /// Copying another company's templates, or ones sent by email.
    public bool IsEmail { get; set; }
    /// <summary>
    /// Names the company to copy from when IsEmail is false.
    /// </summary>
    public int? SourceCompanyId { get; set; }

    /// <summary>
    /// Empty by default, so a request with no items copies nothing.
    /// </summary>
    public List<TemplateCopyItem> Items { get; set; } = [];
}

/// <summary>A login for the company, stored in the company's own database (dbo.tbl_Users).</summary>
public class CompanyUser
{
    public int Id { get; set; }
    public int CompanyId { get; set; }
    /// <summary>
    /// Required on creation, so a user can never be built without an email or password.
    /// </summary>
    public required string Email { get; set; }
    public required string Password { get; set; }
    public bool IsMaster { get; set; }
    public bool IsActive { get; set; }

    /// The app's login (Identity user) the account is registered to in the main database, when there is one.
    public int? TenantAppUserId { get; set; }

    /// <summary>
    /// Set once; UpdatedAt stays null until the first change.
    /// </summary>
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }

    /// Used by the forgotten-password flow of the login screen.
    public string? secret_code { get; set; }
}

/// <summary>
/// What a tenant database can be filled with from the "Starting point" screen. "Opening" kinds carry money
/// or stock and so need a single date - the day the ledger balances from.
/// </summary>
public static class StartingDataKinds
{
    /// <summary>
    /// These keys are what Counts and Fields are keyed by and what IsDated tests, so renaming one
    /// breaks both.
    /// </summary>
    public const string Customers = "customers";
    public const string Vendors = "vendors";
    public const string Items = "items";
    public const string CustomerBalances = "customer-balances";
    public const string VendorBalances = "vendor-balances";
    public const string OpeningStock = "opening-stock";
    public const string AccountBalances = "account-balances";

    /// <summary>
    /// Keys here must match the constants above; TitleOf looks through this list.
    /// </summary>
    public static readonly (string Key, string Title, string Description)[] All =
    [
        (Customers, "Customers", "Customer records: code, name, contact details, VAT number, credit limit and payment terms."),
        (Vendors, "Vendors", "Vendor records, with the same columns as customers."),
        (Items, "Items", "Products and services: code, name, category, unit, sell and cost price, barcode, batch tracking."),
        (CustomerBalances, "Customer opening balances", "What each customer owed on the starting date. Import the customers first."),
        (VendorBalances, "Vendor opening balances", "What the company owed each vendor on the starting date. Import the vendors first."),
        (OpeningStock, "Opening stock", "Quantity and unit cost of each item in a warehouse on the starting date. Import the items first."),
        (AccountBalances, "Account balances", "Bank, cash, fixed asset, loan and equity balances on the starting date, posted as one journal voucher."),
    ];

    /// <summary>
    /// An unknown kind yields a default tuple whose Title is null, so the kind itself is returned,
    /// e.g. "assets" gives "assets".
    /// </summary>
    public static string TitleOf(string kind) => All.FirstOrDefault(k => k.Key == kind).Title ?? kind;

    /// True for the dated balance kinds: opening balances of customers, vendors, stock and accounts,
    /// plus the party (master) lists, which may carry their own balance, rate and date columns.
    public static bool IsDated(string kind) =>
        kind is CustomerBalances or VendorBalances or OpeningStock or AccountBalances or Customers or Vendors;
}

/// <summary>What the company already has, so an import that needs a branch and a warehouse leads with a choice of those.</summary>
public class StartingDataInfo
{
    /// <summary>
    /// Null when the company has no name recorded yet.
    /// </summary>
    public string? CompanyName { get; set; }
    public bool SetupFinished { get; set; }
    public List<SetupListItem> Branches { get; set; } = [];
    public List<SetupListItem> Warehouses { get; set; } = [];

    /// Rows already in each list, by kind - shown so a rerun is visibly an add, not a tick.
    public Dictionary<string, int> Counts { get; set; } = [];

    /// The Excel columns each kind understands, shown as the template to follow.
    public Dictionary<string, List<StartingDataField>> Fields { get; set; } = [];
}

/// <summary>An Excel workbook sent in base64, kept for the preview and then the import.</summary>
public class StartingDataUpload
{
    /// Kept small so one workbook cannot hold a worker's memory.
    public const int MaxBytes = 10 * 1024 * 1024;

    /// <summary>
    /// Kept for display; the import finds the workbook by its token, not by this name.
    /// </summary>
    public string FileName { get; set; } = "";
    /// <summary>
    /// The size limit applies to the decoded bytes; base64 text is about four thirds as long, so 10
    /// MiB is roughly 13.3 million characters.
    /// </summary>
    public string ContentBase64 { get; set; } = "";
}

/// <summary>One spreadsheet column mapped to a field of the chosen kind. Unmapped columns are ignored.</summary>
public class StartingDataColumn
{
    /// <summary>
    /// Null leaves the field without a column, so it is not filled from the sheet.
    /// </summary>
    public string? ExcelColumn { get; set; }
    public string FieldKey { get; set; } = "";
}

/// <summary>
/// Imports one kind from an uploaded workbook, using the column mapping set on the preview.
/// </summary>
public class StartingDataImportRequest
{
    /// The workbook from the preview, by its token, so the same file is what gets read - whatever it is
    /// called.
    public string UploadToken { get; set; } = "";

    /// The branch and warehouse the imported data is filed under.
    public int BranchId { get; set; }

    /// <summary>
    /// Used for stock; filed with BranchId like every import.
    /// </summary>
    public int WarehouseId { get; set; }

    /// The spreadsheet columns to data fields, drawn on the preview screen.
    public List<StartingDataColumn> Columns { get; set; } = [];

    /// The date the balances are from, required for the dated kinds and left out for customers, vendors
    /// and items.
    public DateTime? Date { get; set; }
}

/// <summary>
/// One spreadsheet row's outcome, with the key it was recorded under.
/// </summary>
public class StartingDataRowResult
{
    public int RowNumber { get; set; }
    public string? Key { get; set; }
    public bool Success { get; set; }
    public string? Message { get; set; }
}

/// <summary>
/// SuccessCount plus FailureCount should equal TotalRows, one entry per row in Rows.
/// </summary>
public class StartingDataImportResult
{
    public int TotalRows { get; set; }
    public int SuccessCount { get; set; }
    public int FailureCount { get; set; }
    public List<StartingDataRowResult> Rows { get; set; } = [];

    /// Voucher number of the journal voucher created for the account balances; null otherwise.
    public string? Document { get; set; }
}

/// <summary>
/// The plan a company is on and the limits it buys - the plan's own plus everything added later - along
/// with the prices behind each addition. Prices are returned so a purchase can be shown before it is made.
/// Vans and employees are not in the basic plan, so their plan limit can be null.
/// </summary>
public class SubscriptionAddOns
{
    public int SubscriptionId { get; set; }
    public int PlanId { get; set; }
    public string PlanName { get; set; } = "";
    public decimal PlanPrice { get; set; }

    /// <summary>
    /// The limits bought with the plan itself, before any additions.
    /// </summary>
    public int PlanBranches { get; set; }
    public int PlanUsers { get; set; }
    public decimal ExtraBranchPrice { get; set; }
    public decimal ExtraUserPrice { get; set; }

    public int ExtraBranches { get; set; }
    public int ExtraUsers { get; set; }

    /// The plan's number of vans and sales rep's, or null when the plan doesn't include them.
    public int? PlanVans { get; set; }
    public int? PlanEmployees { get; set; }
    public decimal ExtraVanPrice { get; set; }
    public decimal ExtraEmployeePrice { get; set; }

    public int ExtraVans { get; set; }
    public int ExtraEmployees { get; set; }

    public int TotalBranches => PlanBranches + ExtraBranches;
    public int TotalUsers => PlanUsers + ExtraUsers;
    /// <summary>
    /// Stays null while the plan has no vans, however many extras are set.
    /// </summary>
    public int? TotalVans => PlanVans == null ? null : PlanVans.Value + ExtraVans;
    public int? TotalEmployees => PlanEmployees == null ? null : PlanEmployees.Value + ExtraEmployees;

    /// <summary>
    /// Vans and employees are charged only when the plan includes them. Example: 100 + 2 × 10 + 3 ×
    /// 5 = 135, with any vans left out if PlanVans is null.
    /// </summary>
    public decimal TotalPrice => PlanPrice + ExtraBranches * ExtraBranchPrice + ExtraUsers * ExtraUserPrice
        + (PlanVans == null ? 0 : ExtraVans * ExtraVanPrice)
        + (PlanEmployees == null ? 0 : ExtraEmployees * ExtraEmployeePrice);
}

/// <summary>How many extra branches, users, vans and employees a company wants in total.</summary>
public class SubscriptionAddOnsRequest
{
    /// <summary>
    /// Totals wanted, not amounts to add to what the company has.
    /// </summary>
    public int ExtraBranches { get; set; }
    public int ExtraUsers { get; set; }
    public int ExtraVans { get; set; }
    public int ExtraEmployees { get; set; }

}
