namespace ObsaLia.Models.PosModels;

// ── Kitchen / branch printing ────────────────────────────────────────────────

/// <summary>An agent polls with this machine's local printer names; the server replies
/// with the jobs that designated it and how often to poll next.</summary>
public class PosAgentPollResult
{
    public string BranchName { get; set; } = "";
    public List<PosAgentPrinter> Printers { get; set; } = new();
    public List<PosAgentJob> Jobs { get; set; } = new();
    /// <summary>
    /// Seconds the agent waits before its next poll; 2 unless the server sets another value.
    /// </summary>
    public int PollSeconds { get; set; } = 2;
}

/// <summary>A job waiting for an agent to fetch.</summary>
public class PosAgentJob
{
    public long JobId { get; set; }
    /// <summary>
    /// The printer this job is routed to, so an agent prints only the jobs for printers it
    /// reported.
    /// </summary>
    public int PrinterId { get; set; }
    public PosPrintType PrintType { get; set; }
    public string Title { get; set; } = "";
}

/// <summary>The agent's announcement of itself — its build and machine.</summary>
public class PosAgentHello
{
    public string? AppVersion { get; set; }
    public string? MachineName { get; set; }
}

/// <summary>A fetched job's rendered, printer-ready bytes, base64-encoded for JSON.</summary>
public class PosAgentJobData
{
    public long JobId { get; set; }
    public int PrinterId { get; set; }
    /// <summary>
    /// The renderer's raw output, base64-encoded so it can travel in JSON; the agent decodes it and
    /// sends the bytes to the printer unchanged.
    /// </summary>
    public string DataBase64 { get; set; } = "";
}

/// <summary>The agent's report on one job.</summary>
public class PosAgentJobResult
{
    public long JobId { get; set; }
    /// <summary>
    /// When false, Error carries the agent's reason.
    /// </summary>
    public bool Success { get; set; }
    public string? Error { get; set; }
}

/// <summary>One printer's reachability, checked on demand.</summary>
public class PosAgentPrinterCheck
{
    public int PrinterId { get; set; }
    /// <summary>
    /// When false, Error says why the printer could not be reached.
    /// </summary>
    public bool Ok { get; set; }
    public string? Error { get; set; }
}
