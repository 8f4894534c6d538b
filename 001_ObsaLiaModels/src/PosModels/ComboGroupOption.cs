/*
 * Holds one combo-group option (item, optional portion or unit, extra price, default flag) plus
 * joined display fields that DisplayText turns into a label.
 */
namespace ObsaLia.Models.PosModels;

/// <summary>
/// One option inside a combo group, with a per-option extra price.
/// </summary>
public class ComboGroupOption
{
    public int Id { get; set; }
    public int ComboGroupId { get; set; }
    public int ItemId { get; set; }
    public int? PortionId { get; set; }
    public int? UnitId { get; set; }
    public decimal ExtraPrice { get; set; }
    public bool IsDefault { get; set; }
    public int SortOrder { get; set; } = 1;
    // Display (lookup join)
    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public int ItemTypeId { get; set; }
    public string? PortionName { get; set; }
    public string? UnitCode { get; set; }
    /// <summary>
    /// A portion name wins over a unit code. With both empty the label is just ItemName, or an
    /// empty string when that is null.
    /// </summary>
    public string DisplayText
        => string.IsNullOrEmpty(PortionName)
            ? (string.IsNullOrEmpty(UnitCode) ? ItemName ?? "" : $"{ItemName} ({UnitCode})")
            : $"{ItemName} ({PortionName})";
}
