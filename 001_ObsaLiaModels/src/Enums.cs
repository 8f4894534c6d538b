/*
 * Integer-backed enums shared by the models, each member given an explicit number. Because of
 * that, reordering members keeps their values, but renumbering one changes how existing stored
 * integers are read. Every enum here starts at 1 except AssetCorrectionMode. As a result, a
 * property of these types with no initializer holds 0, which names no member.
 */
namespace ObsaLia.Models;

public enum AccountMasterType
{
    EQUITY = 1,
    ASSET = 2,
    LIABILITY = 3,
    EXPENSE = 4,
    REVENUE = 5,
    NON_POSTING = 99,
}

public enum AccountPostingMethod
{
    Grouped = 1,
    Detailed = 2,
}

/// <summary>
/// Numbered 1 to 97 without gaps, so the next activity would take 98.
/// </summary>
public enum AppActivity
{
    Company = 1,
    UserGroup = 2,
    User = 3,
    Country = 4,
    Currency = 5,
    Region = 6,
    City = 7,
    Branch = 8,
    Tax = 9,
    PaymentMode = 10,
    PaymentTerm = 11,
    ClientGroup = 12,
    Customer = 13,
    Vendor = 14,
    Unit = 15,
    ItemCategory = 16,
    Item = 17,
    PriceList = 18,
    BOM = 19,
    Preference = 20,
    Account = 21,
    Project = 22,
    Estimate = 23,
    SalesOrder = 24,
    PreDelivery = 25,
    Invoice = 26,
    PostDelivery = 27,
    InvoicePmt = 28,
    SalesReturn = 29,
    PurchaseOrder = 30,
    GoodsReceipt = 31,
    Bill = 32,
    BillPmt = 33,
    PurchaseReturn = 34,
    JournalVoucher = 35,
    Expense = 36,
    TransferFund = 37,
    Deposit = 38,
    Reconcile = 39,
    StockRequest = 40,
    StockUsage = 41,
    StockTransfer = 42,
    StockAdjust = 43,
    BuildAssembly = 44,
    VoucherType = 45,
    Employee = 46,
    Warehouse = 47,
    DeliveryNote = 48,
    CustomerCreditRefund = 49,
    VendorCreditRefund = 50,
    LandedCost = 51,
    PDCReceipt = 52,
    PDCPayment = 53,
    VanSale = 54,
    CustomerOpeningBalance = 55,
    VendorOpeningBalance = 56,
    PackingRecord = 57,
    VanRoute = 58,
    Dispatch = 59,
    StockAccept = 60,
    VanDayOpen = 61,
    VanDayClose = 62,
    VanDayReopen = 63,
    ManagementMonitor = 64,
    VanMonitor = 65,
    BusinessAnalysis = 66,
    MemorizedTransaction = 67,
    MobileApp = 68,
    PosSetup = 69,
    PosSell = 70,
    PosSettle = 71,
    PosShift = 72,
    PosVoid = 73,
    PosRefund = 74,
    PosDiscount = 75,
    PosManager = 76,
    PosTableActions = 77,
    PosReports = 78,
    AssetCategory = 79,
    FixedAsset = 80,
    AssetDepreciation = 81,
    AssetReports = 82,
    FinancialClosing = 83,
    PayrollSetup = 84,
    Payroll = 85,
    SalaryPayment = 86,
    Attendance = 87,
    PayrollReports = 88,
    PrepaidExpense = 89,
    AssemblyRequest = 90,
    CounterApp = 91,
    CounterReports = 92,
    CompanyDocuments = 93,
    DocumentExpiryAlerts = 94,
    ReceiptsReport = 95,
    PaymentsReport = 96,
    CreditLimitOverride = 97,
}

public enum AppArea
{
    General = 1,
    User = 2,
    Client = 3,
    Inventory = 4,
    Customer = 5,
    Vendor = 6,
    Financial = 7,
    BankingTrans = 8,
    CustomerTrans = 9,
    VendorTrans = 10,
    FinancialTrans = 11,
    InventoryTrans = 12,
    CustomerReports = 13,
    VendorReports = 14,
    FinancialReports = 15,
    InventoryReports = 16,
    ManagementReports = 17,
    PointOfSale = 18,
    HumanResources = 19,
}

public enum AppGroup
{
    Settings = 1,
    Transactions = 2,
    Report = 3,
}

public enum AssemblyRequestPriority
{
    Low = 1,
    Normal = 2,
    High = 3,
    Urgent = 4,
}

public enum AssemblyRequestStatus
{
    Draft = 1,
    Posted = 2,
    InProduction = 3,
    Produced = 4,
    Cancelled = 5,
}

/// <summary>
/// Has the same two values as AssetDepreciationRunStatus, and both are the status defaults of their
/// records.
/// </summary>
public enum AssetAdjustmentStatus
{
    Posted = 1,
    Undone = 2,
}

public enum AssetAdjustmentType
{
    Addition = 1,
    CostCorrection = 2,
}

/// <summary>
/// This is the only enum here with a member at 0, so None is the value of any field left
/// uninitialized. AssetAdjustment.TypeText labels anything other than Repost as catch-up, None
/// included.
/// </summary>
public enum AssetCorrectionMode
{
    None = 0,
    Repost = 1,
    CatchUp = 2,
}

public enum AssetDepreciationRunStatus
{
    Posted = 1,
    Undone = 2,
}

/// <summary>
/// ByDays is the default for both AssetCategory and FixedAsset.
/// </summary>
public enum AssetFirstMonthRule
{
    ByDays = 1,
    FullMonth = 2,
    NextMonth = 3,
}

/// <summary>
/// Kind values are shared by assets, categories, runs and filters. FixedAsset.StatusText switches
/// to prepaid wording when Kind is Prepaid.
/// </summary>
public enum AssetKind
{
    FixedAsset = 1,
    Prepaid = 2,
}

/// <summary>
/// Manual is the default on FixedAsset.
/// </summary>
public enum AssetSourceType
{
    Manual = 1,
    Bill = 2,
    Document = 3,
}

/// <summary>
/// FixedAsset.StatusText maps each member to a label, and Draft is a new asset's default.
/// </summary>
public enum AssetStatus
{
    Draft = 1,
    Running = 2,
    FullyDepreciated = 3,
    WrittenOff = 4,
    Sold = 5,
}

public enum BOMLineSourceType
{
    Item = 1,
    BOM = 2,
}

public enum BOMType
{
    Production = 1,
    Packaging = 2,
}

public enum BankDepositSourceType
{
    CustomerPayment = 1,
    Manual = 2,
    CashInvoice = 3,
}
