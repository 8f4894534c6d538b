/*
 * Pairs one spreadsheet column name with the field key it fills.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ColumnMapping
    {
        public string? ExcelColumnName { get; set; }
        public string FieldKey { get; set; } = "";
    }
}
