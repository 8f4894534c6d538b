namespace ObsaLia.Models.PosModels;

/// <summary>
/// Discount kind: a percentage or a fixed amount.
/// </summary>
public enum PosDiscountType
{
    /// <summary>
    /// Percent is 1 and Amount is 2, the reverse of DiscountType, so map between them by name and
    /// never by cast.
    /// </summary>
    Percent = 1,
    Amount = 2
}

public enum PosOrderStatus
{
    /// <summary>
    /// Numbering starts at 1, so an order whose status was never set holds 0, which matches no
    /// stage.
    /// </summary>
    Open = 1,                // bill session active — waiter can add/edit lines
    BillPrinted = 2,         // bill printed, waiting payment
    Settled = 3,             // paid and closed into sales
    Voided = 4,              // user cancelled from the bill preview
    Merged = 5               // this table's check was merged into another open check
}

public enum PosDeliveryStatus
{
    New = 1,
    Preparing = 2,
    Ready = 3,
    Out = 4,
    Delivered = 5
}

/// <summary>A Paid In/Out movement on a shift's drawer.</summary>
public enum PosCashMovementType
{
    In = 1,
    Out = 2
}

/// <summary>Discount-rule scope: the whole bill, listed items, or listed POS groups.</summary>
public enum PosDiscountScope
{
    /// <summary>
    /// Scope Items is 2 while target Item is 1, so the two enums do not share numbers.
    /// </summary>
    WholeBill = 1,
    Items = 2,
    PosGroups = 3
}

/// <summary>Rule target kind.</summary>
public enum PosDiscountTargetType
{
    Item = 1,
    PosGroup = 2,
    Terminal = 3
}

/// <summary>Bill-line kind.</summary>
public enum PosLineKind
{
    Item = 1,
    Modifier = 2,
    ComboComponent = 3,
    Note = 4
}

/// <summary>Bill-line status.</summary>
public enum PosLineStatus
{
    Active = 1,
    Voided = 2
}

public enum PosPrintJobStatus
{
    Pending = 1,
    Printing = 2,
    Done = 3,
    Failed = 4
}

public enum PosPrintType
{
    Receipt = 1,
    Bill = 2,
    Kot = 3,
    VoidTicket = 4,
    DeliverySlip = 5,
    ShiftReport = 6
}

public enum PosPrinterConnection
{
    Network = 1,
    Windows = 2
}

public enum PosShiftStatus
{
    Open = 1,
    Closed = 2
}

public enum PosServiceType
{
    DineIn = 1,
    TakeAway = 2
}
