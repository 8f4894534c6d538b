namespace ObsaLia.Models.PosModels;

// ── Shifts and cash ──────────────────────────────────────────────────────────

/// <summary>One user's till session.
/// Opening fund, tender counts and the cash variance are snapshotted at close time.</summary>
public class PosShift
{
    public int Id { get; set; }
    public int UserId { get; set; }
    public int BranchId { get; set; }
    public DateTime OpenedAt { get; set; }
    public int OpenedOnTerminalId { get; set; }
    /// <summary>
    /// Cash placed in the drawer at opening; ExpectedCash starts from this figure.
    /// </summary>
    public decimal OpeningFloat { get; set; }
    public PosShiftStatus Status { get; set; } = PosShiftStatus.Open;
    public DateTime? ClosedAt { get; set; }
    public int? ClosedOnTerminalId { get; set; }
    /// <summary>Opening float + cash tenders − cash refunds − cash paid outs; set at close.</summary>
    public decimal? CashExpected { get; set; }
    /// <summary>
    /// Null until the shift is closed, like CashExpected and CashVariance.
    /// </summary>
    public decimal? CashCounted { get; set; }
    /// <summary>Counted − expected; negative is a shortage.</summary>
    public decimal? CashVariance { get; set; }
    /// <summary>The cashier's denomination counts, stored as counted.</summary>
    public string? DenominationJson { get; set; }
    /// <summary>A leader who approved a variance beyond the user's ceiling.</summary>
    public int? VarianceApprovedBy { get; set; }
    public string? Note { get; set; }
    public string? UserName { get; set; }
    public string? BranchName { get; set; }
}

public class PosOpenShiftRequest
{
    public decimal OpeningFloat { get; set; }
}

/// <summary>Cash In / Cash Out during a shift.  ContraAccId posts the voucher's contra leg.</summary>
public class PosCashMovementRequest
{
    /// <summary>
    /// Defaults to Out, so a request that leaves the type unset records a paid out.
    /// </summary>
    public PosCashMovementType MovementType { get; set; } = PosCashMovementType.Out;
    public decimal Amount { get; set; }
    /// <summary>
    /// Account for the voucher's contra leg; the client picks it from
    /// PosTerminalScreen.CashMovementAccounts.
    /// </summary>
    public int ContraAccId { get; set; }
    public int? ReasonId { get; set; }
    public string? Note { get; set; }
}

public class PosCloseShiftRequest
{
    /// <summary>
    /// The drawer total the cashier counted; the variance is this figure minus the expected cash.
    /// </summary>
    public decimal CashCounted { get; set; }
    /// <summary>The cashier's denomination counts, stored as counted.</summary>
    public string? DenominationJson { get; set; }
    public string? Note { get; set; }
    /// <summary>Leader approval for a variance over the user's limit.</summary>
    public int? ApproverUserId { get; set; }
    /// <summary>
    /// Checked together with ApproverUserId; both are needed only when the variance is over the
    /// user's limit.
    /// </summary>
    public string? ApproverPin { get; set; }
}

/// <summary>X/Z report — the shift's net snapshot, summed on demand from settlements,
/// refunds and cash movements.</summary>
public class PosShiftReport
{
    public PosShift Shift { get; set; } = new();
    public int BillCount { get; set; }
    public decimal SalesTotal { get; set; }
    public decimal TaxTotal { get; set; }
    public decimal DiscountTotal { get; set; }
    public decimal RoundOffTotal { get; set; }
    public decimal TipsTotal { get; set; }
    public List<PosShiftTenderLine> Tenders { get; set; } = new();
    /// <summary>Cash-tender total — part of the cash-drawer math.</summary>
    public decimal CashSales { get; set; }
    public int RefundCount { get; set; }
    public decimal RefundTotal { get; set; }
    /// <summary>Refund cash paid out — part of the drawer math (opening + cash sales −
    /// cash refunds + cash in − cash out), like cash tenders and Cash In/Out.</summary>
    public decimal CashRefunds { get; set; }
    /// <summary>Cash In / Cash Out totals (drawer comings and goings).</summary>
    public decimal CashIn { get; set; }
    public decimal CashOut { get; set; }
    /// <summary>Opening float + cash sales − cash refunds + cash in − cash out — the cash the drawer should hold.</summary>
    public decimal ExpectedCash => Shift.OpeningFloat + CashSales - CashRefunds + CashIn - CashOut;
    public DateTime GeneratedAt { get; set; }
}

public class PosShiftTenderLine
{
    public string TenderName { get; set; } = "";
    /// <summary>
    /// Lets the report pick out the cash lines, which feed CashSales.
    /// </summary>
    public PosTenderType TenderType { get; set; }
    public int Count { get; set; }
    public decimal Amount { get; set; }
    /// <summary>
    /// Tips are kept apart from Amount, so the tender total does not include them.
    /// </summary>
    public decimal Tips { get; set; }
}
