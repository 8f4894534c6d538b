namespace ObsaLia.Models.CustomerModels;

public class ClientImportPreviewResult
{
    /// <summary>
    /// Column headers read from the Excel file, shown to the user to choose the mapping.
    /// </summary>
    public List<string> ExcelColumns { get; set; } = new();

    /// <summary>
    /// Total data rows detected, so the user can confirm before committing.
    /// </summary>
    public int TotalRowCount { get; set; }

    /// <summary>
    /// Token for the cached parsed file, so the execute step
    /// doesn't need to re-upload or re-parse.
    /// </summary>
    public string UploadToken { get; set; } = "";
}
