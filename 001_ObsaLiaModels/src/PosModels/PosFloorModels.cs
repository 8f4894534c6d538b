namespace ObsaLia.Models.PosModels;

// ── Floor view ───────────────────────────────────────────────────────────────

/// <summary>The table-management screen's payload: floor areas/tables plus every live
/// dine-in order on them.</summary>
public class PosFloor
{
    public List<PosFloorArea> Areas { get; set; } = new();
}

public class PosFloorArea
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? RegionalName { get; set; }
    public List<PosFloorTable> Tables { get; set; } = new();
}

public class PosFloorTable
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public int Seats { get; set; }
    public List<PosFloorOrder> Orders { get; set; } = new();
    /// <summary>Derived, not stored: a table with no unsettled dine-in order is free.</summary>
    public bool IsFree => Orders.Count == 0;
    /// <summary>True when every occupying order has been billed but not yet settled.</summary>
    public bool BillPrinted => Orders.Count > 0 && Orders.All(o => o.Status == PosOrderStatus.BillPrinted);
    /// <summary>
    /// Sums the totals of every order on the table, since a table can hold more than one live
    /// order.
    /// </summary>
    public decimal Total => Orders.Sum(o => o.Total);
    public int Guests => Orders.Sum(o => o.Guests);
}

/// <summary>A live order as the floor view needs it — status drives the table colour
/// (Blue = occupied, Orange = bill printed), LockedBy* names who's viewing/ordering it.</summary>
public class PosFloorOrder
{
    public int Id { get; set; }
    public int OrderNo { get; set; }
    public int TableId { get; set; }
    public int Guests { get; set; }
    public PosOrderStatus Status { get; set; }
    public string? WaiterName { get; set; }
    public decimal Total { get; set; }
    public DateTime CreatedAt { get; set; }
    /// <summary>
    /// Null when nobody holds the order lock.
    /// </summary>
    public string? LockedByName { get; set; }
}

/// <summary>Returned by the open/work/mark endpoints: RowVersion and Round feed the same
/// concurrency check POST /save uses.</summary>
public class PosOrderSaveResult
{
    public int OrderId { get; set; }
    public int OrderNo { get; set; }
    /// <summary>
    /// The client must send this back on its next save, or the save is refused as stale.
    /// </summary>
    public int RowVersion { get; set; }
    /// <summary>
    /// The current kitchen round, as kept in PosOrderLine.KotRound.
    /// </summary>
    public int Round { get; set; }
    /// <summary>Kitchen/branch print routing warning; null when none.</summary>
    public string? PrintWarning { get; set; }
}

/// <summary>POST /tables/lock then /tables/release: who's viewing/working the order.</summary>
public class PosLockResult
{
    /// <summary>
    /// When false, LockedByName says who holds the order instead.
    /// </summary>
    public bool Locked { get; set; }
    public string? LockedByName { get; set; }
}

// ── Table operations ─────────────────────────────────────────────────────────

/// <summary>Voids a quantity of one order line, with a leader's approval when required.</summary>
public class PosVoidLineRequest
{
    public int OrderId { get; set; }
    public int LineId { get; set; }
    /// <summary>
    /// May be less than the line's quantity, so only part of the line is voided.
    /// </summary>
    public decimal Qty { get; set; }
    public int ReasonId { get; set; }
    public string? Note { get; set; }
    public int? ApproverUserId { get; set; }
    public string? ApproverPin { get; set; }
}

public class PosVoidResult
{
    /// <summary>
    /// The waste voucher created when the voided stock is written off; null when none was created.
    /// </summary>
    public string? WasteVchNo { get; set; }
    public string? PrintWarning { get; set; }
}

/// <summary>Moves a whole order to another table.</summary>
public class PosChangeTableRequest
{
    public int OrderId { get; set; }
    /// <summary>
    /// The table the order moves to.
    /// </summary>
    public int TableId { get; set; }
}

/// <summary>Moves selected lines from one order to another order or table.</summary>
public class PosMoveLinesRequest
{
    public int OrderId { get; set; }
    /// <summary>
    /// The order the lines move to. TargetTableId is the destination table, used when no existing
    /// order is chosen.
    /// </summary>
    public int TargetOrderId { get; set; }
    public int? TargetTableId { get; set; }
    /// <summary>
    /// Ids of the lines to move. Child lines point to their parents through ParentLineId.
    /// </summary>
    public List<int> LineIds { get; set; } = new();
}

/// <summary>Merges one order into another.</summary>
public class PosMergeRequest
{
    public int OrderId { get; set; }
    /// <summary>
    /// The order that remains afterwards; the merged order records it in MergedIntoOrderId.
    /// </summary>
    public int TargetOrderId { get; set; }
}

/// <summary>One line's assignment to a split check.</summary>
public class PosLineCheck
{
    public int LineId { get; set; }
    /// <summary>
    /// The check the line goes to; it matches PosOrderLine.CheckNo, which defaults to 1.
    /// </summary>
    public int CheckNo { get; set; }
}

public class PosChecksRequest
{
    public int OrderId { get; set; }
    public List<PosLineCheck> Lines { get; set; } = new();
}
