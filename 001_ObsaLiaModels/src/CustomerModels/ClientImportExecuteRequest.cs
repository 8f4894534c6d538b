/*
 * Input for the execute step of a client import: the upload token, column mappings, and a default
 * branch and date with flags to use them.
 */
namespace ObsaLia.Models.CustomerModels;

public class ClientImportExecuteRequest
{
    public string UploadToken { get; set; } = "";
    public List<ClientColumnMapping> Mappings { get; set; } = [];
    public int DefaultBranchId { get; set; }
    public DateTime? DefaultOpeningBalanceDate { get; set; }
    public bool UseCommonBranch { get; set; }
    public bool UseCommonDate { get; set; }
}
