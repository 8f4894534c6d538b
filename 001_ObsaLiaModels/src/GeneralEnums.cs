namespace ObsaLia.Models;

/// <summary>
/// Posted and Cancelled take 2 and 3 implicitly, so inserting a member before them renumbers both.
/// </summary>
public enum BankDepositStatus { Draft = 1, Posted, Cancelled }

public enum BankReconciliationStatus { Draft = 1, Completed }

/// <summary>
/// Being const, these numbers are copied into calling code at compile time, so a changed value
/// reaches other assemblies only after they are rebuilt.
/// </summary>
public static class ItemTypeIds
{
    public const int Service = 1;
    public const int Inventory = 2;
    public const int Assembly = 3;
    public const int FixedAsset = 4;
    public const int MenuItem = 5;   // POS selling item (sellable only)
    public const int Combo = 6;      // POS selling item with components (sellable only)
}

public enum PosOrderMode
{
    QuickService = 1,        // pay-first counter/fast food, starts from empty
    TableService = 2,        // dine-in restaurant/cafe, waiter returns for payment
    Delivery = 3             // Pay-first delivery flow
}

public enum PosTenderType
{
    Cash = 1,
    Card = 2,
    Wallet = 3
}

/// <summary>
/// GeneralCredit is 0, so an unset field of this type reads as GeneralCredit.
/// </summary>
public enum CreditCustomerType
{
    GeneralCredit = 0,
    TemperoryCredit = 1
}

public enum PriceEntryMode
{
    Manual = 1,
    Percentage = 2
}

public enum RoundOffMode
{
    AutoFill = 1,
    StartAtZero = 2
}

/// <summary>
/// NoTax is 0 and is therefore the value of an unset TaxType.
/// </summary>
public enum TaxType
{
    NoTax = 0,
    Inclusive = 1,
    Exclusive = 2
}

/// <summary>
/// No member is 0, so a default-initialised status holds a value that Enum.IsDefined rejects.
/// </summary>
public enum CreditNoteStatus { Draft = 1, Open = 2, PartiallyApplied = 3, Closed = 4, Void = 5 }

public enum CreditSourceType
{
    OverPayment = 1,
    CreditNote = 2
}

public enum CreditUsageType
{
    InvoiceAdjustment = 1,
    Refund = 2
}

public enum InvoiceStatus { Draft = 1, Open = 2, Cancelled = 3, Void = 4, Closed = 5 }

public enum PaymentStatus { UnPaid = 1, PartiallyPaid = 2, Paid = 3 }

/// <summary>
/// Numeric order is not stage order: PartiallyBilled (8) comes after Closed (7), so statuses cannot
/// be compared with &lt; or &gt;.
/// </summary>
public enum PurchaseOrderStatus
{
    Draft = 1,
    Open = 2,
    Issued = 3,
    PartiallyReceived = 4,
    Received = 5,
    Cancelled = 6,
    Closed = 7,
    PartiallyBilled = 8,
    Billed = 9,
    FullyCommitted = 10,
}

/// <summary>
/// Cancelled (8) sits above Invoiced (6), so a greater value does not mean a later stage.
/// </summary>
public enum SalesOrderStatus
{
    Draft = 1,
    Open = 2,
    PartiallyDelivered = 3,
    Delivered = 4,
    PartiallyInvoiced = 5,
    Invoiced = 6,
    FullyCommitted = 7,
    Cancelled = 8,
    Closed = 9,
}

/// <summary>
/// PartiallyInvoiced (5) is numbered after Cancelled (4), so value order is not stage order.
/// </summary>
public enum DeliveryNoteStatus { Draft = 1, Open = 2, Delivered = 3, Cancelled = 4, PartiallyInvoiced = 5, Invoiced = 6 }

public enum PostDeliveryNoteStatus { Draft = 1, Delivered = 2, Cancelled = 3 }

public enum DispatchStatus
{
    Pending = 1,
    Partial = 2,
    Dispatched = 3,
    OverDispatched = 4,
}

public enum GoodsReceiptStatus { Draft = 1, Received = 2, Cancelled = 3, Billed = 4, PartiallyBilled = 5 }

public enum InventoryRequestStatus { Pending = 1, Converted = 2, Cancelled = 3 }

public enum JournalVoucherStatus { Draft = 1, Posted = 2, Cancelled = 3 }

public enum OpeningBalanceImportAction
{
    Created = 1,
    Overwritten = 2,
    Unchanged = 3
}

public enum InventoryAdjustmentStatus { Draft = 1, Posted = 2, Cancelled = 3 }

public enum InventoryAdjustmentReason
{
    OpeningBalance = 1,
    Recount = 2,
    Damage = 3,
    Other = 4
}

/// <summary>
/// Adjustment is 0, so an unset grid mode gives the delta-column layout.
/// </summary>
public enum InventoryAdjustmentGridMode
{
    Adjustment = 0,   // DataGrid columns: Qty delta + Value delta  (full accounting impact)
    SingleQty  = 1    // DataGrid columns: Qty Before + Qty After          (qty only, no value)
}

/// <summary>
/// Cast to int, the value is the sign of the movement: +1 in, -1 out, and 0 for a row with no
/// impact.
/// </summary>
public enum StockFlow
{
    None = 0,     // Stock Query row — reference only, no stock or value impact
    Increase = 1,     // stock IN  → quantity added in input, amount debited
    Decrease = -1     // stock OUT → quantity removed in output, amount credited
}

public enum InventoryUsageReason
{
    Waste = 1,        // Discarded food  (Dr Spoilage Expense / Cr Inventory)
    Usage = 2,        // Internal consumption (Dr Expense Account / Cr Inventory)
    Spoilage = 3,        // Goods no longer fit for sale (Dr Spoilage Expense / Cr Inventory)
    Other = 4
}

public enum InventoryUsageStatus
{
    Draft = 1,
    Posted = 2,
    Cancelled = 3
}

// Tracking method of an item.
public enum InventoryTrackingMethod
{
    Normal = 1,      // ordinary average-cost item
    BatchWise = 2    // tracked by batch
}

public enum BatchAllocationRule
{
    FEFO = 1,        // First-Expired-First-Out
    FIFO = 2         // First-In-First-Out by production date
}

// Manual: only typed qty. AutoAtSave: allocated for every batched line at Save.
// AutoPrefill: a fill action run before saving.
public enum BatchAllocationMode
{
    Manual = 1,
    AutoAtSave = 2,
    AutoPrefill = 3
}

/// <summary>
/// NotRequired is 0, so a line whose status was never set reads as not needing batches.
/// </summary>
public enum BatchLineStatus
{
    NotRequired = 0,
    NotBatched = 1,
    PartiallyBatched = 2,
    FullyBatched = 3,
    OverBatched = 4
}

public enum CostingMethod
{
    MovingAverage = 1,
    FIFO = 2
}

/// <summary>
/// FreeSelection is 0 and is the value of an unset field.
/// </summary>
public enum VanBatchSelectionMode
{
    FreeSelection = 0,
    ConstrainedToSource = 1,
    Locked = 2
}

public enum StockTransferStatus { Initiated = 1, Transferred = 2, Cancelled = 3 }

public enum StockStatus
{
    Available = 1,
    PackingInProgress = 2,
}

public enum ModifierOptionType
{
    MenuItem = 1,
    Note = 2
}

public enum ModifierPriceMode
{
    OwnPrice = 1,
    CustomPrice = 2
}

public enum VendorPaymentStatus { Draft = 1, Confirmed = 2, Cancelled = 3 }

public enum CustomerPaymentStatus { Draft = 1, Confirmed = 2, Cancelled = 3 }

/// <summary>
/// This has the same names and numbers as CreditUsageType but is a separate type, so moving a value
/// between them needs an explicit cast.
/// </summary>
public enum CustomerCreditUsageType
{
    InvoiceAdjustment = 1,
    Refund = 2
}

public enum CustomerCreditRefundStatus { Confirmed = 1, Cancelled = 2 }

// The seven document rights. ModifyOneDay edits transactions of the current
// business day only.
public enum RightType
{
    View = 1,
    Create = 2,
    ModifyOneDay = 3,
    Modify = 4,
    Delete = 5,
    Print = 6,
    Cancel = 7
}

// The data kind a custom field captures.
public enum FieldDataType
{
    Number = 1,
    String = 2,
    List = 3,
    Date = 4,
    Time = 5,
    Boolean = 6,
}

/// <summary>
/// POS device identity.
/// </summary>
public enum PosDeviceKind
{
    Terminal = 1,
    PrintAgent = 2,
    Counter = 3
}

/// <summary>
/// The reason categories of a reason catalog.
/// </summary>
public enum PosReasonType
{
    Void = 1,
    CashIn = 2,
    CashOut = 3,
    NoSale = 4,
    Refund = 5
}

public enum PDCReceiptStatus { Pending = 1, Cleared = 2, Bounced = 3, Cancelled = 4 }

public enum PDCPaymentStatus { Pending = 1, Cleared = 2, Bounced = 3, Cancelled = 4 }

public enum DocumentState
{
    Draft = 1,
    Issued = 2,
    Canceled = 3,
    Refunded = 4,
}

public enum EstimateStatus
{
    Draft = 1,
    Sent = 2,
    Viewed = 3,
    Accepted = 4,
    Invoiced = 5,
    Declined = 6,
    Expired = 7
}

public enum PackingRecordStatus
{
    Open = 1,
    Cancelled = 2,
}

public enum EmployeeType
{
    Normal = 1,
    Salesman = 2,
    Driver = 3,
    KitchenStaff = 4
}

public enum BillStatus
{
    Draft = 1,
    Open = 2,
    Void = 3,
    Cancelled = 4,
}

public enum InvoiceMode
{
    Cash = 1,
    Credit = 2,
}

public enum LandedCostAllocationStatus
{
    Open = 1,
    Cancelled = 2
}

public enum LandedCostDistributionMethod
{
    ByValue = 1,
    ByQuantity = 2
}

public enum VendorCreditStatus { Draft = 1, Open = 2, PartiallyApplied = 3, Closed = 4, Void = 5 }

public enum VendorCreditSourceType
{
    OverPayment = 1,
    VendorCredit = 2
}

public enum VendorCreditUsageType
{
    BillAdjustment = 1,
    Refund = 2
}

public enum VendorCreditRefundStatus { Confirmed = 1, Cancelled = 2 }

public enum CancelJournalMode
{
    Reverse = 1,
    Delete = 2
}

public enum DepreciationMethod
{
    StraightLine = 1
}

public enum BuildAssemblyStatus
{
    Draft = 1,
    Assembled = 2,
    Cancelled = 3,
}

public enum ExpenseStatus { Draft = 1, Posted = 2, Cancelled = 3 }

public enum FundTransferStatus { Posted = 1, Cancelled = 2 }

/// <summary>
/// None is 0, the value of an unset field.
/// </summary>
public enum eInvoiceType
{
    None = 0,
    B2B = 1,
    B2C = 2
}

/// <summary>
/// None is 0, so an unset regime is None.
/// </summary>
public enum EInvoiceRegime
{
    None = 0,
    KsaPhase1 = 1,
    KsaPhase2 = 2,
    UaePeppol = 3
}

public enum ZatcaEnvironment
{
    Simulation = 1,
    Production = 2
}

/// <summary>
/// NotApplicable is 0, so a document whose status was never set reads as NotApplicable rather than
/// Pending.
/// </summary>
public enum EInvoiceStatus
{
    NotApplicable = 0,  // no direct transmission
    Pending = 1,
    Cleared = 2,
    Reported = 3,
    Failed = 4
}

public enum ProjectState
{
    Open = 1,
    InProgress = 2,
    Cancelled = 3,
    Completed = 4
}

public enum ProjectType
{
    Private = 1,
    Public = 2
}

public enum DocumentOwnerType
{
    Company = 1,
    Employee = 2,
    FixedAsset = 3,
    Other = 4
}

public enum DocumentRecordStatus
{
    Active = 1,
    Renewed = 2,
    Cancelled = 3
}

public enum DocumentAlertFrequency
{
    Daily = 1,
    Weekly = 2
}

/// <summary>
/// Amount is 1 and Percentage is 2, while PosDiscountType numbers them the other way round.
/// </summary>
public enum DiscountType
{
    Amount = 1,
    Percentage = 2
}

public enum SubscriptionBillingCycle
{
    Monthly = 1,
    Yearly = 2,
    Unlimited = 3
}

public enum SubscriptionStatus
{
    Active = 1,
    Expired = 2,
    Suspended = 3,
    Pending = 4
}

public enum MoneyDirection
{
    Debit = 1,
    Credit = 2
}
