/*
 * Places one item in a menu category with its own order, favourite and active flags and image,
 * plus joined item fields used for the button.
 */
namespace ObsaLia.Models.PosModels;

public class PosMenuItem
{
    public int Id { get; set; }
    public int CategoryId { get; set; }
    public int ItemId { get; set; }
    public int SortOrder { get; set; } = 1;
    public bool IsFavourite { get; set; }
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// Image reference for this placement's photo (nullable).
    /// </summary>
    public int? ImageId { get; set; }

    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public int ItemTypeId { get; set; }
    public string? PosDisplayName { get; set; }
    public string? PosDisplayNameRegional { get; set; }
    public string? PosImagePath { get; set; }
    public int? PosGroupId { get; set; }
    public decimal BaseSellPrice { get; set; }

    /// <summary>
    /// Uses ItemName when PosDisplayName is null, empty or whitespace, and an empty string if
    /// ItemName is also null.
    /// </summary>
    public string ButtonText
        => string.IsNullOrWhiteSpace(PosDisplayName) ? ItemName ?? "" : PosDisplayName;
}
