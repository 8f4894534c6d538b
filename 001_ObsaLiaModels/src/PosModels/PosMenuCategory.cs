/*
 * One category of a POS menu, linked by MenuId, with sort order, active flag, optional image and
 * the items placed in it.
 */
namespace ObsaLia.Models.PosModels;

public class PosMenuCategory
{
    public int Id { get; set; }
    public int MenuId { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? RegionalName { get; set; }
    public int SortOrder { get; set; } = 1;
    public string? ImagePath { get; set; }
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// Image reference for the category's photo (nullable).
    /// </summary>
    public int? ImageId { get; set; }

    /// <summary>
    /// Starts as an empty list, so it is not null unless reassigned.
    /// </summary>
    public List<PosMenuItem> Items { get; set; } = new();
}
