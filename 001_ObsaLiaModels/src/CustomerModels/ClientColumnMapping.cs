namespace ObsaLia.Models.CustomerModels;

public class ClientColumnMapping
{
    public string? ExcelColumnName { get; set; }
    /// <summary>
    /// ExcelColumnName stays null when the user maps no column to this field.
    /// </summary>
    public string FieldKey { get; set; } = ""; // matches ClientImportFieldDefinition.Key e.g. ClientCode, CompanyName…
}
