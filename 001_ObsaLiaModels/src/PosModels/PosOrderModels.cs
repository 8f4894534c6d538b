namespace ObsaLia.Models.PosModels;

// ── Orders (fc_pos_order + fc_pos_order_line) ────────────────────────────────

/// <summary>One order line.  ParentLineId builds variant trees (modifier/combo children
/// point at their parent); the client's ClientKey/ParentClientKey pair lets a cart
/// that's only partly saved still serialize into a valid tree on the wire.</summary>
public class PosOrderLine
{
    public int Id { get; set; }
    public int OrderId { get; set; }
    public int LineNo { get; set; }
    /// <summary>
    /// For a modifier or combo child, this is its parent line's Id. Null for a top-level line.
    /// </summary>
    public int? ParentLineId { get; set; }
    public string? ClientKey { get; set; }
    /// <summary>
    /// Points at the parent's ClientKey while the parent has not been saved and has no Id yet.
    /// </summary>
    public string? ParentClientKey { get; set; }
    public PosLineKind LineKind { get; set; } = PosLineKind.Item;
    /// <summary>Null for non-item tree children.</summary>
    public int? ItemId { get; set; }
    /// <summary>Hydrated display fields.</summary>
    public string? Text { get; set; }
    /// <summary>The other-language half of the item's name (Urdu/Arabic), hydrated
    /// alongside Text.</summary>
    public string? RegionalText { get; set; }
    /// <summary>The item's type, hydrated from the item catalog — what kitchen routing needs.</summary>
    public int ItemTypeId { get; set; }
    /// <summary>The item's POS tax id, hydrated from the item catalog.</summary>
    public int TaxId { get; set; }
    public int? PortionId { get; set; }
    public int? UnitId { get; set; }
    /// <summary>
    /// Defaults to 1, so a new line is a single unit.
    /// </summary>
    public decimal Qty { get; set; } = 1;
    public decimal Price { get; set; }
    public int? ModifierOptionId { get; set; }
    public int? ComboOptionId { get; set; }
    public string? NoteText { get; set; }
    /// <summary>
    /// The split check this line belongs to; every line starts on check 1.
    /// </summary>
    public int CheckNo { get; set; } = 1;
    /// <summary>
    /// The kitchen round the line was sent in. 0 means it has not been sent, and IsSent is false.
    /// </summary>
    public int KotRound { get; set; }
    public DateTime? SentAt { get; set; }
    public PosLineStatus Status { get; set; } = PosLineStatus.Active;
    public int? VoidReasonId { get; set; }
    public int? VoidApprovedBy { get; set; }
    public DateTime? VoidedAt { get; set; }
    /// <summary>
    /// The waste record written when the line was voided.
    /// </summary>
    public int? WasteUsageId { get; set; }
    public int AddedByUserId { get; set; }

    /// <summary>A line already sent to the kitchen (KOT round > 0).</summary>
    public bool IsSent => KotRound > 0;
}

/// <summary>An order as the tills see it — one row in the <c>fc_pos_order</c> table plus
/// its lines.</summary>
public class PosOrder
{
    public int Id { get; set; }
    public int BranchId { get; set; }
    public int TerminalId { get; set; }
    /// <summary>
    /// The trading day the order counts toward. It follows PosSetting.BusinessDayStartHour, so it
    /// can be earlier than the calendar date of CreatedAt.
    /// </summary>
    public DateTime BusinessDate { get; set; }
    public int OrderNo { get; set; }
    public PosOrderMode OrderType { get; set; } = PosOrderMode.QuickService;
    public PosServiceType ServiceType { get; set; } = PosServiceType.TakeAway;
    public int? TableId { get; set; }
    public int Guests { get; set; }
    public int? CustomerId { get; set; }
    public string? DeliveryPhone { get; set; }
    public string? DeliveryAddress { get; set; }
    /// <summary>Delivery progress, its own axis next to <see cref="Status"/>;
    /// null when this isn't a delivery order.</summary>
    public PosDeliveryStatus? DeliveryStatus { get; set; }
    public int WaiterUserId { get; set; }
    public string? Note { get; set; }
    /// <summary>Optimistic lock counter: saves must echo the
    /// <c>fc_pos_order.row_version</c> they last saw back as RowVersion or the save is
    /// refused.</summary>
    public int RowVersion { get; set; }
    public PosOrderStatus Status { get; set; } = PosOrderStatus.Open;
    public DateTime CreatedAt { get; set; }
    public DateTime? SettledAt { get; set; }
    /// <summary>
    /// Set when this order was merged into another; it points at the order that was kept.
    /// </summary>
    public int? MergedIntoOrderId { get; set; }
    public int? LockedByUserId { get; set; }
    /// <summary>
    /// The lock holder, as shown through LockedByName and PosLockResult.
    /// </summary>
    public int? LockedByDeviceId { get; set; }
    public DateTime? LockedAt { get; set; }
    public string? CustomerName { get; set; }
    public string? WaiterName { get; set; }
    /// <summary>
    /// A display total filled in when the order is read.
    /// </summary>
    public decimal Total { get; set; }
    public int ItemCount { get; set; }
    public string? TableName { get; set; }
    public string? AreaName { get; set; }
    public string? LockedByName { get; set; }
    /// <summary>
    /// The check being settled in this request; SettledChecks lists the ones that are already done.
    /// </summary>
    public int? SettleCheckNo { get; set; }
    public List<PosOrderLine> Lines { get; set; } = new();
    /// <summary>Invoice-level discounts as recorded on fc_pos_order_discount.</summary>
    public List<PosOrderDiscount> Discounts { get; set; } = new();

    /// <summary>Check numbers already settled on this order.</summary>
    public List<int> SettledChecks { get; set; } = new();
}

// ── Payments (fc_pos_payment) ────────────────────────────────────────────────

public class PosPaymentInput
{
    /// <summary>fc_prepared_tender.id — which mode button / tender key was used.</summary>
    public int TenderId { get; set; }
    /// <summary>Tendered minus change given — the remaining balance this method settled.</summary>
    public decimal Amount { get; set; }
    /// <summary>
    /// The amount the customer handed over. Example: 100 tendered against a balance of 85 gives 85
    /// as Amount and 15 as change.
    /// </summary>
    public decimal Tendered { get; set; }
    /// <summary>
    /// Kept apart from Amount, so tips are not counted toward the bill.
    /// </summary>
    public decimal TipAmount { get; set; }
    public string? RefNo { get; set; }
}

/// <summary>Settlement request: the cart plus ≥1 payments whose total must cover it
/// (change = total tendered − total).</summary>
public class PosSettleRequest
{
    /// <summary>The cart being settled.</summary>
    public PosOrder Order { get; set; } = new();
    /// <summary>
    /// There must be at least one payment, and together they must cover the total.
    /// </summary>
    public List<PosPaymentInput> Payments { get; set; } = new();
}

/// <summary>Settlement's own response — every figure the bill-done screen needs, on one
/// shape so the caller never needs a follow-up read of the just-written invoice.</summary>
public class PosSettleResult
{
    public int OrderId { get; set; }
    public int OrderNo { get; set; }
    /// <summary>The voucher the settlement created.</summary>
    public int InvoiceId { get; set; }
    public string? FullVchNo { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// Total tendered minus total amount; for example 200 tendered on a 185 bill gives 15.
    /// </summary>
    public decimal ChangeDue { get; set; }
    /// <summary>True when the receipt's print job was queued — false
    /// only if printing itself failed (the settlement still committed).</summary>
    public bool ReceiptQueued { get; set; }
    /// <summary>Non-null only when ReceiptQueued is false — which stage failed.</summary>
    public string? PrintWarning { get; set; }
    /// <summary>Hints the UI to refresh the floor view.</summary>
    public bool OrderClosed { get; set; } = true;
}
