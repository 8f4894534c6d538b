namespace ObsaLia.Models.PosModels;

// ── Terminal tenders (mode toggles) ──────────────────────────────────────────

public class PosTender
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    /// <summary>The other-language tender label (Arabic, Urdu) — shown on screen and
    /// printed on the bill; null falls back to Name.</summary>
    public string? RegionalName { get; set; }
    /// <summary>fc_pos_payment.tender_type — cash / card / mobile / credit / staff.</summary>
    public PosTenderType TenderType { get; set; } = PosTenderType.Cash;
    /// <summary>Posting account for this tender's settlement line.</summary>
    public int? AccId { get; set; }
    /// <summary>Account name for the POS Tenders admin UI's "Posts to" column.</summary>
    public string? AccountName { get; set; }
    /// <summary>Opens the cash drawer after settlement — real column, not
    /// name-matched, so "Card"/"Credit"/"Staff"/"EasyPaisa" tenders never fire it.</summary>
    public bool OpensDrawer { get; set; }
    /// <summary>Terminal sequence (sys_prepared_tender.seq).</summary>
    public int SortOrder { get; set; } = 1;
    /// <summary>
    /// Setting this to false hides the tender on the terminal without deleting it.
    /// </summary>
    public bool IsActive { get; set; } = true;
}

// ── Void / waste / note reasons ─────────────────────────────────────────────

public class PosReason
{
    public int Id { get; set; }
    public PosReasonType ReasonType { get; set; } = PosReasonType.Void;
    public string Text { get; set; } = string.Empty;
    /// <summary>The other-language reason label (Arabic, Urdu) on printed vouchers;
    /// null falls back to Text.</summary>
    public string? RegionalText { get; set; }
    /// <summary>
    /// Setting this to false takes the reason off the till's pickers; orders that already use it
    /// keep the id.
    /// </summary>
    public bool IsActive { get; set; } = true;
}

// ── Per-branch POS settings ──────────────────────────────────────────────────

/// <summary>Per-branch POS knobs (pos_setting) — the till fetches its own row on pair/PIN
/// login.</summary>
public class PosSetting
{
    /// <summary>
    /// Defaults to 1 for a new settings object before it is loaded.
    /// </summary>
    public int Id { get; set; } = 1;
    public bool AllowMenuItemsOnInvoice { get; set; } = false;
    /// <summary>
    /// The customer put on the bill when the cashier picks none; null means no default customer.
    /// </summary>
    public int? WalkInCustomerId { get; set; }
    /// <summary>Whether the till takes tips.</summary>
    public bool EnableTips { get; set; } = false;
    /// <summary>
    /// The account that holds tips until they are paid out; it matters only when EnableTips is
    /// true.
    /// </summary>
    public int? AccIdTipsPayable { get; set; }
    /// <summary>Null falls back to the tender's own account.</summary>
    public int? AccIdCash { get; set; }
    /// <summary>Cash In/Out clearing account.</summary>
    public int? AccIdShiftTransfer { get; set; }
    /// <summary>Short/over variance account; null falls back to the tender's own account.</summary>
    public int? AccIdCashDifference { get; set; }
    /// <summary>Cashier self-close variance ceiling — beyond it a leader approves in-flow.</summary>
    public decimal VarianceApprovalLimit { get; set; }
    public bool EnableCashRounding { get; set; }
    /// <summary>
    /// The step cash totals are rounded to when EnableCashRounding is true; with 0.05 a total of
    /// 10.03 becomes 10.05 or 10.00, depending on the rounding rule. The difference goes to
    /// RoundOffAmount.
    /// </summary>
    public decimal CashRoundingStep { get; set; } = 0.05m;
    /// <summary>Display name for the walk-in customer.</summary>
    public string? WalkInCustomerName { get; set; }
    // Till-PIN lockout: consecutive bad PINs at the terminal
    // before the user is locked for PinLockMinutes. 0 lockout threshold disables it.
    public int PinLockAttempts { get; set; } = 5;
    /// <summary>
    /// How long a lockout lasts after PinLockAttempts bad PINs in a row.
    /// </summary>
    public int PinLockMinutes { get; set; } = 5;
    /// <summary>Hour (0–23) a day's sales stop resetting and roll into the next business day -
    /// so 3am shifts stay grouped with the night they started. 0 = midnight = calendar day.</summary>
    public int BusinessDayStartHour { get; set; } = 4;
}
