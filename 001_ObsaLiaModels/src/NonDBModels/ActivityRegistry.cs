/*
 * Holds a fixed, in-memory catalog that ties each listed AppActivity to a menu group, an area and
 * a display label, plus lookups over it. DisplayName reads the catalog list, IsCancellable reads a
 * separate set of activities whose records may be cancelled, and FromRefType turns a stored
 * reference-type string into an activity. The list and the sets are independent: an activity's
 * group or area does not decide whether it is cancellable, and a reference type can map to an
 * activity that is not cancellable. All of this data is built by static initializers, and nothing
 * in the class changes it afterwards.
 */
namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// Authoritative AppActivity → Group / Area catalog.
/// </summary>
public static class ActivityRegistry
{
    /// <summary>
    /// One catalog row. Group and Area are set per entry rather than taken from a section heading,
    /// so a row can differ from its neighbours. AssetReports, ReceiptsReport and PaymentsReport use
    /// AppGroup.Report with AppArea.FinancialReports although they are listed under the financial
    /// transactions heading. PosSetup is a Settings entry in the PointOfSale area. As a positional
    /// record it compares by value, but the lookups in this class match on Activity alone.
    /// </summary>
    public record ActivityInfo(
        AppActivity Activity,
        AppGroup Group,
        AppArea Area,
        string DisplayName);

    /// <summary>
    /// Order matters only to DisplayName, which takes the first row whose Activity matches. In the
    /// list as written each activity appears once, so every listed activity has exactly one label.
    /// Adding a row here only puts the activity in the catalog. For it to count as cancellable, it
    /// must also be added to Cancellable. For a stored reference type to resolve to it, FromRefType
    /// needs a matching arm.
    /// </summary>
    public static readonly List<ActivityInfo> All = new()
    {
        // ── Settings / General ────────────────────────────────────────────
        new(AppActivity.Company,              AppGroup.Settings, AppArea.General, "Company"),
        new(AppActivity.Country,              AppGroup.Settings, AppArea.General, "Country"),
        new(AppActivity.Currency,             AppGroup.Settings, AppArea.General, "Currency"),
        new(AppActivity.Region,               AppGroup.Settings, AppArea.General, "Region"),
        new(AppActivity.City,                 AppGroup.Settings, AppArea.General, "City"),
        new(AppActivity.Branch,               AppGroup.Settings, AppArea.General, "Branch"),
        new(AppActivity.Warehouse,            AppGroup.Settings, AppArea.General, "Warehouse"),
        new(AppActivity.Tax,                  AppGroup.Settings, AppArea.General, "Tax"),
        new(AppActivity.PaymentMode,          AppGroup.Settings, AppArea.General, "Payment Mode"),
        new(AppActivity.PaymentTerm,          AppGroup.Settings, AppArea.General, "Payment Term"),
        new(AppActivity.Preference,           AppGroup.Settings, AppArea.General, "Preference"),
        new(AppActivity.Project,              AppGroup.Settings, AppArea.General, "Project"),
        new(AppActivity.Employee,             AppGroup.Settings, AppArea.General, "Employee"),
        new(AppActivity.VoucherType,          AppGroup.Settings, AppArea.General, "Voucher Type"),
        new(AppActivity.VanRoute,             AppGroup.Settings, AppArea.General, "Vans & Routes"),
        new(AppActivity.CompanyDocuments,     AppGroup.Settings, AppArea.General, "Company Documents"),
        new(AppActivity.DocumentExpiryAlerts, AppGroup.Settings, AppArea.General, "Document Expiry Alerts"),

        // ── Settings / User ───────────────────────────────────────────────
        new(AppActivity.UserGroup,            AppGroup.Settings, AppArea.User,    "User Group"),
        new(AppActivity.User,                 AppGroup.Settings, AppArea.User,    "User"),

        // ── Settings / Client ─────────────────────────────────────────────
        new(AppActivity.ClientGroup,          AppGroup.Settings, AppArea.Client,  "Client Group"),
        new(AppActivity.Customer,             AppGroup.Settings, AppArea.Client,  "Customer"),
        new(AppActivity.Vendor,               AppGroup.Settings, AppArea.Client,  "Vendor"),

        // ── Settings / Inventory ──────────────────────────────────────────
        new(AppActivity.Unit,                 AppGroup.Settings, AppArea.Inventory, "Unit"),
        new(AppActivity.ItemCategory,         AppGroup.Settings, AppArea.Inventory, "Item Category"),
        new(AppActivity.Item,                 AppGroup.Settings, AppArea.Inventory, "Item"),
        new(AppActivity.PriceList,            AppGroup.Settings, AppArea.Inventory, "Price List"),
        new(AppActivity.BOM,                  AppGroup.Settings, AppArea.Inventory, "Bill of Materials"),

        // ── Settings / Financial ──────────────────────────────────────────
        new(AppActivity.Account,              AppGroup.Settings, AppArea.Financial, "Chart of Accounts"),
        new(AppActivity.AssetCategory,        AppGroup.Settings, AppArea.Financial, "Fixed Asset Categories"),
        new(AppActivity.FinancialClosing,     AppGroup.Settings, AppArea.Financial, "Financial Closing"),

        // ── Transactions / Financial Transactions ─────────────────────────
        new(AppActivity.FixedAsset,           AppGroup.Transactions, AppArea.FinancialTrans, "Fixed Assets"),
        new(AppActivity.AssetDepreciation,    AppGroup.Transactions, AppArea.FinancialTrans, "Run Depreciation"),
        new(AppActivity.AssetReports,         AppGroup.Report,       AppArea.FinancialReports, "Fixed Asset Reports"),
        new(AppActivity.ReceiptsReport,       AppGroup.Report,       AppArea.FinancialReports, "Receipts Report"),
        new(AppActivity.PaymentsReport,       AppGroup.Report,       AppArea.FinancialReports, "Payments Report"),
        new(AppActivity.PrepaidExpense,       AppGroup.Transactions, AppArea.FinancialTrans, "Prepaid Expenses"),

        // ── Transactions / Customer Transactions ──────────────────────────
        new(AppActivity.Estimate,             AppGroup.Transactions, AppArea.CustomerTrans, "Estimate"),
        new(AppActivity.SalesOrder,           AppGroup.Transactions, AppArea.CustomerTrans, "Sales Order"),
        new(AppActivity.DeliveryNote,         AppGroup.Transactions, AppArea.CustomerTrans, "Delivery Note"),
        new(AppActivity.Invoice,              AppGroup.Transactions, AppArea.CustomerTrans, "Invoice"),
        new(AppActivity.CreditLimitOverride,  AppGroup.Transactions, AppArea.CustomerTrans, "Override Credit Limit"),
        new(AppActivity.CounterApp,           AppGroup.Transactions, AppArea.CustomerTrans, "Counter App"),
        new(AppActivity.CounterReports,       AppGroup.Report,       AppArea.CustomerReports, "Counter Reports"),
        new(AppActivity.PostDelivery,         AppGroup.Transactions, AppArea.CustomerTrans, "Post-Delivery"),
        new(AppActivity.InvoicePmt,           AppGroup.Transactions, AppArea.CustomerTrans, "Invoice Payment"),
        new(AppActivity.SalesReturn,          AppGroup.Transactions, AppArea.CustomerTrans, "Sales Return"),
        new(AppActivity.CustomerCreditRefund, AppGroup.Transactions, AppArea.CustomerTrans, "Customer Credit Refund"),
        new(AppActivity.CustomerOpeningBalance, AppGroup.Transactions, AppArea.CustomerTrans, "Customer Opening Balance"),
        new(AppActivity.VanSale,              AppGroup.Transactions, AppArea.CustomerTrans, "Van Sale"),
        new(AppActivity.VanDayOpen,           AppGroup.Transactions, AppArea.CustomerTrans, "Van Day - Open"),
        new(AppActivity.VanDayClose,          AppGroup.Transactions, AppArea.CustomerTrans, "Van Day - Close"),
        new(AppActivity.VanDayReopen,         AppGroup.Transactions, AppArea.CustomerTrans, "Van Day - Reopen"),

        // ── Transactions / Vendor Transactions ────────────────────────────
        new(AppActivity.PurchaseOrder,        AppGroup.Transactions, AppArea.VendorTrans, "Purchase Order"),
        new(AppActivity.GoodsReceipt,         AppGroup.Transactions, AppArea.VendorTrans, "Goods Receipt"),
        new(AppActivity.Bill,                 AppGroup.Transactions, AppArea.VendorTrans, "Bill"),
        new(AppActivity.BillPmt,              AppGroup.Transactions, AppArea.VendorTrans, "Bill Payment"),
        new(AppActivity.PurchaseReturn,       AppGroup.Transactions, AppArea.VendorTrans, "Purchase Return"),
        new(AppActivity.VendorCreditRefund,   AppGroup.Transactions, AppArea.VendorTrans, "Vendor Credit Refund"),
        new(AppActivity.LandedCost,           AppGroup.Transactions, AppArea.VendorTrans, "Landed Cost"),
        new(AppActivity.VendorOpeningBalance, AppGroup.Transactions, AppArea.VendorTrans, "Vendor Opening Balance"),

        // ── Transactions / Accounting Transactions ────────────────────────
        new(AppActivity.JournalVoucher,       AppGroup.Transactions, AppArea.FinancialTrans, "Journal Voucher"),
        new(AppActivity.Expense,              AppGroup.Transactions, AppArea.FinancialTrans, "Expense"),
        new(AppActivity.MemorizedTransaction, AppGroup.Transactions, AppArea.FinancialTrans, "Memorized Transactions"),

        // ── Transactions / Banking Transactions ───────────────────────────
        new(AppActivity.TransferFund,         AppGroup.Transactions, AppArea.BankingTrans, "Transfer Fund"),
        new(AppActivity.Deposit,              AppGroup.Transactions, AppArea.BankingTrans, "Deposit"),
        new(AppActivity.Reconcile,            AppGroup.Transactions, AppArea.BankingTrans, "Reconcile"),
        new(AppActivity.PDCReceipt,           AppGroup.Transactions, AppArea.BankingTrans, "PDC Receipt"),
        new(AppActivity.PDCPayment,           AppGroup.Transactions, AppArea.BankingTrans, "PDC Payment"),

        // ── Transactions / Inventory Transactions ─────────────────────────
        new(AppActivity.StockRequest,         AppGroup.Transactions, AppArea.InventoryTrans, "Stock Request"),
        new(AppActivity.StockUsage,           AppGroup.Transactions, AppArea.InventoryTrans, "Stock Usage"),
        new(AppActivity.StockTransfer,        AppGroup.Transactions, AppArea.InventoryTrans, "Stock Transfer"),
        new(AppActivity.StockAccept,          AppGroup.Transactions, AppArea.InventoryTrans, "Stock Accept"),
        new(AppActivity.StockAdjust,          AppGroup.Transactions, AppArea.InventoryTrans, "Stock Adjust"),
        new(AppActivity.BuildAssembly,        AppGroup.Transactions, AppArea.InventoryTrans, "Build Assembly"),
        new(AppActivity.AssemblyRequest,      AppGroup.Transactions, AppArea.InventoryTrans, "Assembly Request"),
        new(AppActivity.PackingRecord,        AppGroup.Transactions, AppArea.InventoryTrans, "Packing Record"),
        new(AppActivity.Dispatch,             AppGroup.Transactions, AppArea.InventoryTrans, "Dispatch Center"),

        // ── Report / Management ───────────────────────────────────────────
        new(AppActivity.ManagementMonitor,    AppGroup.Report, AppArea.ManagementReports, "Management Monitor"),
        new(AppActivity.VanMonitor,           AppGroup.Report, AppArea.ManagementReports, "Van Monitor"),
        new(AppActivity.BusinessAnalysis,     AppGroup.Report, AppArea.ManagementReports, "Business Analysis"),
        new(AppActivity.MobileApp,            AppGroup.Report, AppArea.ManagementReports, "Mobile App"),

        // ── Point of Sale ─────────────────────────────────────────────────
        new(AppActivity.PosSetup,             AppGroup.Settings,     AppArea.PointOfSale, "POS Setup"),
        new(AppActivity.PosSell,              AppGroup.Transactions, AppArea.PointOfSale, "POS Sell"),
        new(AppActivity.PosSettle,            AppGroup.Transactions, AppArea.PointOfSale, "POS Settle"),
        new(AppActivity.PosShift,             AppGroup.Transactions, AppArea.PointOfSale, "POS Shift"),
        new(AppActivity.PosVoid,              AppGroup.Transactions, AppArea.PointOfSale, "POS Void"),
        new(AppActivity.PosRefund,            AppGroup.Transactions, AppArea.PointOfSale, "POS Refund"),
        new(AppActivity.PosDiscount,          AppGroup.Transactions, AppArea.PointOfSale, "POS Discount"),
        new(AppActivity.PosManager,           AppGroup.Transactions, AppArea.PointOfSale, "POS Manager Approval"),
        new(AppActivity.PosTableActions,      AppGroup.Transactions, AppArea.PointOfSale, "POS Table Actions"),
        new(AppActivity.PosReports,           AppGroup.Report,       AppArea.PointOfSale, "POS Reports"),

        // ── HR & Payroll (under HumanResources; Employee above) ───────────
        new(AppActivity.PayrollSetup,         AppGroup.Settings,     AppArea.HumanResources, "HR & Payroll Setup"),
        new(AppActivity.Payroll,              AppGroup.Transactions, AppArea.HumanResources, "Payroll"),
        new(AppActivity.SalaryPayment,        AppGroup.Transactions, AppArea.HumanResources, "Salary Payment"),
        new(AppActivity.Attendance,           AppGroup.Transactions, AppArea.HumanResources, "Attendance"),
        new(AppActivity.PayrollReports,       AppGroup.Report,       AppArea.HumanResources, "Payroll Reports"),
    };

    /// <summary>
    /// Tests membership in Cancellable, a HashSet, so the check is a constant-time lookup and never
    /// consults All. An activity is cancellable only if it is named in that set. Invoice returns
    /// true, while Estimate and SalesOrder return false, even though they are catalogued as
    /// customer transactions. The set is declared further down the class, but this method reads it
    /// as a static field, so static initialization has filled it before the lookup runs.
    /// </summary>
    public static bool IsCancellable(AppActivity a) =>
        Cancellable.Contains(a);

    /// <summary>
    /// Scans All linearly on each call and returns the label of the first row whose Activity
    /// matches. For example, AppActivity.PaymentMode gives "Payment Mode" and AppActivity.BOM gives
    /// "Bill of Materials". If no row matches, FirstOrDefault yields null, the null-conditional
    /// access yields null, and the fallback returns the enum value's ToString, so the result is
    /// never null. A value with no named enum member comes back as its number in text form.
    /// </summary>
    public static string DisplayName(AppActivity a) =>
        All.FirstOrDefault(x => x.Activity == a)?.DisplayName ?? a.ToString();

    /// <summary>
    /// Maps a stored reference-type string to an AppActivity using exact, case-sensitive matching.
    /// Null, any unknown text, or a differently cased name such as "invoice" falls to the discard
    /// arm and returns null, so callers must handle the no-activity case. Several strings share one
    /// target: "CustomerPayment" and "GroupReceipt" both give InvoicePmt, "PO" and "PurchaseOrder"
    /// both give PurchaseOrder, and the employee photo, document and custody types all resolve to
    /// Employee. Some names differ from their activity, e.g. "CreditNote" gives SalesReturn and
    /// "InventoryAdjustment" gives StockAdjust.
    /// </summary>
    public static AppActivity? FromRefType(string? refType) => refType switch
    {
        "Estimate"            => AppActivity.Estimate,
        "SalesOrder"          => AppActivity.SalesOrder,
        "DeliveryNote"        => AppActivity.DeliveryNote,
        "Invoice"             => AppActivity.Invoice,
        "CreditNote"          => AppActivity.SalesReturn,
        "CustomerPayment"     => AppActivity.InvoicePmt,
        "GroupReceipt"        => AppActivity.InvoicePmt,
        "CustomerCreditRefund" => AppActivity.CustomerCreditRefund,
        "PO"                  => AppActivity.PurchaseOrder,
        "PurchaseOrder"       => AppActivity.PurchaseOrder,
        "GoodsReceipt"        => AppActivity.GoodsReceipt,
        "Bill"                => AppActivity.Bill,
        "VendorCredit"        => AppActivity.PurchaseReturn,
        "VendorPayment"       => AppActivity.BillPmt,
        "VendorCreditRefund"  => AppActivity.VendorCreditRefund,
        "JournalVoucher"      => AppActivity.JournalVoucher,
        "Expense"             => AppActivity.Expense,
        "InventoryAdjustment" => AppActivity.StockAdjust,
        "InventoryUsage"      => AppActivity.StockUsage,
        "StockTransfer"       => AppActivity.StockTransfer,
        "Item"                => AppActivity.Item,
        "Employee"            => AppActivity.Employee,
        "EmployeePhoto"       => AppActivity.Employee,
        "CompanyDocument"     => AppActivity.CompanyDocuments,
        "OtherDocument"       => AppActivity.CompanyDocuments,
        "EmployeeDocument"    => AppActivity.Employee,
        "DocumentCustody"     => AppActivity.Employee,
        "AssetDocument"       => AppActivity.FixedAsset,
        _ => (AppActivity?)null
    };

    /// <summary>
    /// Activities whose Cancelled (soft-deleted) records the generic
    /// Retrieve may show to a user holding MODIFY.
    /// </summary>
    public static readonly HashSet<AppActivity> CancelledWithModifyRight =
    [
        AppActivity.Payroll,
        AppActivity.SalaryPayment,
    ];

    /// <summary>
    /// Activities whose records may be cancelled.
    /// </summary>
    public static readonly HashSet<AppActivity> Cancellable =
    [
        AppActivity.PostDelivery, AppActivity.DeliveryNote, AppActivity.Invoice, AppActivity.InvoicePmt,
        AppActivity.SalesReturn, AppActivity.CustomerCreditRefund,
        AppActivity.CustomerOpeningBalance,
        AppActivity.PurchaseOrder, AppActivity.GoodsReceipt, AppActivity.Bill, AppActivity.BillPmt,
        AppActivity.PurchaseReturn, AppActivity.VendorCreditRefund, AppActivity.LandedCost,
        AppActivity.VendorOpeningBalance,
        AppActivity.JournalVoucher,
        AppActivity.Expense,
        AppActivity.TransferFund,
        AppActivity.Deposit,
        AppActivity.PDCReceipt, AppActivity.PDCPayment,
        AppActivity.StockRequest, AppActivity.StockUsage, AppActivity.StockTransfer, AppActivity.StockAdjust,
        AppActivity.BuildAssembly, AppActivity.AssemblyRequest,
        AppActivity.PackingRecord,
        AppActivity.Payroll,
        AppActivity.SalaryPayment,
    ];

}
