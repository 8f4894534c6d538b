/*
 * Outcome of a client import run: row totals plus one result for each row.
 */
namespace ObsaLia.Models.CustomerModels;

public class ClientImportExecuteResult
{
    public int TotalRows { get; set; }
    public int SuccessCount { get; set; }
    public int FailureCount { get; set; }
    public List<ClientImportRowResult> Rows { get; set; } = [];
}
