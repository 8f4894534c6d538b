namespace ObsaLia.Models.PosModels;

// ── Device pairing & staff PIN ──────────────────────────────────────────────

public class PosPairRequest
{
    /// <summary>
    /// The terminal this device is paired to.
    /// </summary>
    public int TerminalId { get; set; }
    public string DeviceName { get; set; } = "";
}

/// <summary>One tile in the idle screen's staff tray — just who and whether they have a PIN.</summary>
public class PosStaffTile
{
    public int UserId { get; set; }
    public string Name { get; set; } = "";
    /// <summary>
    /// A user without a PIN cannot use the PIN login, so the tray can show the tile as unusable.
    /// </summary>
    public bool HasPin { get; set; }
}

public class PosPinLoginRequest
{
    public int UserId { get; set; }
    public string Pin { get; set; } = "";
    /// <summary>
    /// Client details sent with the login attempt, alongside the terminal's PIN lockout count.
    /// </summary>
    public string? ClientIpAddress { get; set; }
    public string? ClientUserAgent { get; set; }
}

/// <summary>A leader's in-flow approval: the server re-verifies the PIN and checks the
/// user holds the permission being approved.</summary>
public class PosApproval
{
    public int UserId { get; set; }
    /// <summary>
    /// The leader's own PIN, not the cashier's; the server checks it again on every approval.
    /// </summary>
    public string Pin { get; set; } = "";
}

// ── Terminal screen payload ────────────────────────────────────────────────

/// <summary>Everything a POS screen needs to render and run: pinned terminal config,
/// the per-mode screen menus, discount/tender catalogs, the shift session, settings.</summary>
public class PosTerminalScreen
{
    /// <summary>
    /// The pinned terminal config; it defaults to an empty object, so the screen always has one.
    /// </summary>
    public PosTerminal Terminal { get; set; } = new();
    public string BranchName { get; set; } = "";
    /// <summary>
    /// One menu for each order mode: quick service, table service and delivery. Null when the
    /// terminal has no menu for that mode.
    /// </summary>
    public PosScreenMenu? QsMenu { get; set; }
    public PosScreenMenu? TsMenu { get; set; }
    public PosScreenMenu? DeliveryMenu { get; set; }
    public List<PosDiscount> Discounts { get; set; } = new();
    public List<PosTender> Tenders { get; set; } = new();
    /// <summary>Void / waste / note reasons for the till's pickers.</summary>
    public List<PosReason> Reasons { get; set; } = new();
    /// <summary>The currently open shift for the logged-in user, null when none.</summary>
    public PosShift? OpenShift { get; set; }
    /// <summary>Modifier groups the screen's variants attach to — the till opens the
    /// modifier dialog from this; each group carries its options.</summary>
    public List<ModifierGroup> ModifierGroups { get; set; } = new();
    /// <summary>Till settings for the branch.</summary>
    public PosSetting Settings { get; set; } = new();
    /// <summary>Cash-book accounts the shift window's Cash In/Out picks its contra from.</summary>
    public List<PosAccountOption> CashMovementAccounts { get; set; } = new();
}

/// <summary>One account choice for the Cash In/Out contra dropdown.</summary>
public class PosAccountOption
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
}

/// <summary>One category column rendered from pos_screen_category + its buttons.</summary>
public class PosScreenCategory
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    /// <summary>Catalog image — payload carries metadata only; the client pulls GET
    /// /api/images/{ImageId}. Null = text tile.</summary>
    public int? ImageId { get; set; }
    public string? ImagePath { get; set; }
    /// <summary>The category's other-language label, shown alongside
    /// Name like a button's RegionalName.</summary>
    public string? RegionalName { get; set; }
    public List<PosScreenButton> Buttons { get; set; } = new();
}

public class PosScreenButton
{
    /// <summary>
    /// The catalog item this tile rings up.
    /// </summary>
    public int ItemId { get; set; }
    /// <summary>fc_mst_item_type.id — used as the KOT grouping key.</summary>
    public int TypeId { get; set; }
    public string ItemCode { get; set; } = "";
    public string ItemName { get; set; } = "";
    /// <summary>
    /// The caption shown on the tile, which may differ from ItemName.
    /// </summary>
    public string Text { get; set; } = "";
    /// <summary>Other-language label shown with the English name on one tile;
    /// null = English only.</summary>
    public string? RegionalName { get; set; }
    /// <summary>fc_mst_item.regional_text — the menu-card secondary line, distinct from
    /// RegionalName.</summary>
    public string? RegionalText { get; set; }
    /// <summary>Catalog image — button pictures. Null = letter tile.</summary>
    public int? ImageId { get; set; }
    /// <summary>
    /// Set alongside ImageId; when both are null the till draws a letter tile.
    /// </summary>
    public string? ImagePath { get; set; }
    /// <summary>Pinned to the category root — the till renders it across all
    /// sub-category tabs, first.</summary>
    public bool IsFavourite { get; set; }
    public int TaxId { get; set; }
    /// <summary>Catalog barcode.</summary>
    public string? BarCode { get; set; }
    /// <summary>
    /// Portion or unit choices for this item. The till uses the one marked IsDefault when the tile
    /// is tapped.
    /// </summary>
    public List<PosScreenVariant> Variants { get; set; } = new();
    // Combo offers. A non-empty list makes this button a combo tile.
    public List<ComboGroup> ComboGroups { get; set; } = new();
}

public class PosScreenVariant
{
    public int PortionId { get; set; }
    public int UnitId { get; set; }
    public string Name { get; set; } = "";
    /// <summary>Other-language variant label.</summary>
    public string? RegionalName { get; set; }
    /// <summary>
    /// Units per sale; defaults to 1, a single unit.
    /// </summary>
    public decimal Pack { get; set; } = 1;
    public decimal Price { get; set; }
    public bool IsDefault { get; set; }
    /// <summary>
    /// Ids that point into PosTerminalScreen.ModifierGroups, which carries each group's options.
    /// </summary>
    public List<int> ModifierGroupIds { get; set; } = new();
    /// <summary>This variant's unit's alternate barcode (null when none), so a scan
    /// resolves to one specific variant rather than the item button's default.</summary>
    public string? BarCode { get; set; }
}

// ── Posted-invoice print data ────────────────────────────────────────────────

/// <summary>The flat shape the receipt renderer ESC/POS-formats — scheme-neutral;
/// a country profile is a formatting pass *inside* the renderer, never a schema change.</summary>
public class PosReceipt
{
    /// <summary>Empty until the company row is seeded.</summary>
    public string CompanyName { get; set; } = "";
    public string? CompanyNameRegional { get; set; }
    /// <summary>VAT number for the branch the bill was rung in.</summary>
    public string? VatNumber { get; set; }
    public string? BranchName { get; set; }
    public string? BranchAddress { get; set; }
    public string? TerminalName { get; set; }
    /// <summary>
    /// The posted invoice's full voucher number, the same value as PosSettleResult.FullVchNo.
    /// </summary>
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public int OrderNo { get; set; }
    public PosServiceType ServiceType { get; set; }
    public string? CashierName { get; set; }
    public string? CustomerName { get; set; }
    public List<PosReceiptLine> Lines { get; set; } = new();
    public decimal TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal RoundOffAmount { get; set; }
    /// <summary>
    /// The bill total after tax, discount and round-off; the payments below add up to at least this
    /// amount.
    /// </summary>
    public decimal TotalAmount { get; set; }
    public List<PosReceiptPayment> Payments { get; set; } = new();
    /// <summary>
    /// The amount tendered beyond the total and handed back to the customer.
    /// </summary>
    public decimal ChangeGiven { get; set; }
    public decimal TipAmount { get; set; }
    /// <summary>Server-encoded QR code, base64 PNG.</summary>
    public string? QrCodeBase64 { get; set; }
    /// <summary>Return receipt mode — printed when the invoice is a return.</summary>
    public bool IsCreditNote { get; set; }
}

public class PosReceiptLine
{
    public string Text { get; set; } = "";
    /// <summary>Other-language label stored on the order line at settlement.</summary>
    public string? RegionalText { get; set; }
    public decimal Qty { get; set; }
    public decimal Amount { get; set; }
    /// <summary>
    /// Marks a modifier or combo child, so the renderer can indent it under its parent line.
    /// </summary>
    public bool IsChild { get; set; }
}

public class PosReceiptPayment
{
    public string TenderName { get; set; } = "";
    public decimal Amount { get; set; }
}
