namespace ObsaLia.Models.PosModels;

/// <summary>
/// Print agent pairing request.
/// </summary>
public class PosAgentPairRequest
{
    public int BranchId { get; set; }
    public string DeviceName { get; set; } = "";
}

/// <summary>
/// Print agent pairing result.
/// </summary>
public class PosAgentPairResult
{
    public int DeviceId { get; set; }
    /// <summary>
    /// The token the agent uses after pairing.
    /// </summary>
    public string AgentToken { get; set; } = "";
}

/// <summary>
/// The print agent's setup-key fields.
/// </summary>
public class PosAgentSetupKey
{
    /// <summary>
    /// Fields packed into the key the agent is set up with; SecretCode and AgentToken are
    /// credentials.
    /// </summary>
    public int CompanyId { get; set; }
    public string ApiUrl { get; set; } = "";
    public string SecretCode { get; set; } = "";
    public string AgentToken { get; set; } = "";
}

/// <summary>
/// Status of one printer in the print queue page.
/// </summary>
public class PosPrinterStatus
{
    public int PrinterId { get; set; }
    public string Name { get; set; } = "";
    public bool IsOffline { get; set; }
    public string? Problem { get; set; }
    public int PendingJobs { get; set; }
}

/// <summary>
/// Print queue status — agent and printer state.
/// </summary>
public class PosPrintStatus
{
    /// <summary>
    /// Whether the branch has a receipt printer at all, shown apart from agent state.
    /// </summary>
    public bool HasReceiptPrinter { get; set; }
    public bool AgentOnline { get; set; }
    public List<PosPrinterStatus> Printers { get; set; } = new();
}

/// <summary>
/// Shift X/Z report print request.
/// </summary>
public class PosPrintShiftRequest
{
    /// <summary>
    /// A specific shift to print, or null for the current shift.
    /// </summary>
    public int? ShiftId { get; set; }
}
