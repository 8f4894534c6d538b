namespace ObsaLia.Models.PosModels;

/// <summary>
/// POS display fields attached to an item.
/// </summary>
public class PosItemFields
{
    /// <summary>
    /// Keyed by ItemId; all other fields are optional POS display overrides.
    /// </summary>
    public int ItemId { get; set; }
    public int? PosGroupId { get; set; }
    public string? PosDisplayName { get; set; }
    public string? PosDisplayNameRegional { get; set; }
    public string? PosImagePath { get; set; }
}
