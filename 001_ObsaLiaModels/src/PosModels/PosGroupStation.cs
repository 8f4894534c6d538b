namespace ObsaLia.Models.PosModels;

/// <summary>
/// Maps a POS group to the kitchen station that gets its tickets, per branch; the three ids
/// together form the mapping. A branch field is needed because stations belong to one branch while
/// POS groups do not.
/// </summary>
public class PosGroupStation
{
    public int BranchId { get; set; }
    public int PosGroupId { get; set; }
    public int StationId { get; set; }
}

/// <summary>
/// A print template for one document type.
/// </summary>
public class PosPrintTemplate
{
    public int Id { get; set; }
    public PosPrintType PrintType { get; set; } = PosPrintType.Receipt;
    public string Name { get; set; } = string.Empty;
    public string HtmlContent { get; set; } = string.Empty;
    public byte[]? LogoImage { get; set; }
    public int PaperWidthMm { get; set; } = 80;
    public bool IsDefault { get; set; }
    // Row-level accountability
    public int UserIdAdd { get; set; }
    public int? UserIdModify { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }
}

public class PosTerminalPrint
{
    public int TerminalId { get; set; }
    public PosPrintType PrintType { get; set; }
    /// <summary>
    /// Copies defaults to 1 per job unless set for this terminal and print type.
    /// </summary>
    public int? TemplateId { get; set; } // null → default template of this type
    /// <summary>How many copies per job at this terminal for this type.</summary>
    public int Copies { get; set; } = 1;
}

/// <summary>
/// One print queue row — the agent's work item.
/// </summary>
public class PosPrintJob
{
    public long Id { get; set; }
    public int BranchId { get; set; }
    public int PrinterId { get; set; }
    public int? TerminalId { get; set; }
    public int? StationId { get; set; }
    public PosPrintType PrintType { get; set; }
    public int? TemplateId { get; set; }
    public string RefType { get; set; } = string.Empty;
    public int RefId { get; set; }
    /// <summary>
    /// KotRound tells apart successive kitchen tickets sent for the same reference.
    /// </summary>
    public int? KotRound { get; set; }
    public bool OpenDrawer { get; set; }
    public int Copies { get; set; } = 1;
    public PosPrintJobStatus Status { get; set; } = PosPrintJobStatus.Pending;
    /// <summary>
    /// Attempts counts tries; ClaimedAt and ClaimedByDeviceId record which agent took the job and
    /// when.
    /// </summary>
    public int Attempts { get; set; }
    public DateTime? ClaimedAt { get; set; }
    public int? ClaimedByDeviceId { get; set; }
    public string? ErrorText { get; set; }
    public int CreatedByUserId { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? PrintedAt { get; set; }

    // Display fields (queue list join)
    public string? PrinterName { get; set; }
    public string? StationName { get; set; }
    public string? TerminalName { get; set; }
    public string? RefText { get; set; }
}
