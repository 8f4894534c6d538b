/*
 * Describes a two-step spreadsheet import: the preview returns column names, sample rows keyed by
 * column name, the row count and an upload token; the execute request sends a token back with
 * column mappings; each result row reports one row's outcome.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ImportPreviewResult
    {
        public List<string> ExcelColumns { get; set; } = [];
        public List<Dictionary<string, string>> SampleRows { get; set; } = [];
        public int TotalRowCount { get; set; }
        public string UploadToken { get; set; } = "";
    }

    public class ImportExecuteRequest
    {
        public string UploadToken { get; set; } = "";
        public List<ColumnMapping> Mappings { get; set; } = [];
    }

    public class ImportResultRow
    {
        public int RowNumber { get; set; }
        public bool Success { get; set; }
        public bool WasUpdate { get; set; }
        public string? ItemCode { get; set; }
        public string? ErrorMessage { get; set; }
    }
}
