namespace ObsaLia.Models.PosModels;

/// <summary>
/// Print type display names and groupings.
/// </summary>
public static class PosPrintTypes
{
    public static string Name(PosPrintType type)
        => type switch
        {
            PosPrintType.Receipt => "Receipt",
            PosPrintType.Bill => "Bill (pre-check)",
            PosPrintType.Kot => "Kitchen ticket",
            PosPrintType.VoidTicket => "Void ticket",
            PosPrintType.DeliverySlip => "Delivery slip",
            PosPrintType.ShiftReport => "X / Z report",
            _ => type.ToString()
        };

    /// <summary>Print types that are in use.</summary>
    public static readonly PosPrintType[] InUse =
    {
        PosPrintType.Receipt,
        PosPrintType.Bill,
        PosPrintType.Kot,
        PosPrintType.VoidTicket,
        PosPrintType.DeliverySlip,
        PosPrintType.ShiftReport
    };

    /// <summary>Types that can be set per terminal in the template-map grid.</summary>
    public static readonly PosPrintType[] PerTerminal =
    {
        PosPrintType.Receipt,
        PosPrintType.Bill,
        PosPrintType.DeliverySlip,
        PosPrintType.ShiftReport
    };
}

/// <summary>
/// A printer of a branch, with its last known state and pending queue.
/// </summary>
public class PosPrinter
{
    public int Id { get; set; }
    public int BranchId { get; set; }
    public string Name { get; set; } = string.Empty;
    public PosPrinterConnection ConnectionType { get; set; } = PosPrinterConnection.Network;
    public string Address { get; set; } = string.Empty;
    /// <summary>
    /// Paper width in millimetres; 80 is the default.
    /// </summary>
    public int PaperWidthMm { get; set; } = 80;
    public bool CanOpenDrawer { get; set; }
    public bool IsActive { get; set; } = true;
    public DateTime? LastOkAt { get; set; }
    public string? LastError { get; set; }
    public DateTime? LastErrorAt { get; set; }

    // Display fields
    public string? BranchName { get; set; }
    public int PendingJobs { get; set; }
    public DateTime? OldestPendingAt { get; set; }

    /// <summary>
    /// An error counts only when it is newer than the last success, so a later good print clears
    /// it. An error with no success ever recorded also counts.
    /// </summary>
    public bool HasError
        => LastErrorAt.HasValue && (!LastOkAt.HasValue || LastErrorAt > LastOkAt);
}
