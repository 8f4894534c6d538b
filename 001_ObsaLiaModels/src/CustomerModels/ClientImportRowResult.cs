namespace ObsaLia.Models.CustomerModels;

public class ClientImportRowResult
{
    public int RowNumber { get; set; }
    public string? ClientCode { get; set; }
    public string? ClientName { get; set; }
    public bool Success { get; set; }
    public bool WasUpdate { get; set; }
    public string? ErrorMessage { get; set; }

    /// <summary>Non-blocking notes for this row (e.g. opening balance skipped because the client already has one).</summary>
    public string? Warning { get; set; }

    /// <summary>Opening balance outcome for this row.</summary>
    public string? OpeningBalanceNote { get; set; }
    /// <summary>
    /// Null when the row has no opening balance to act on.
    /// </summary>
    public OpeningBalanceImportAction? OpeningBalanceAction { get; set; }
}
