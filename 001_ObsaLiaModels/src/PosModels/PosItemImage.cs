namespace ObsaLia.Models.PosModels;

/// <summary>
/// Size and type rules for item/category photos.
/// </summary>
public static class PosImageRules
{
    /// <summary>
    /// Upload ceiling of 1,048,576 bytes; MaxSide is the limit in pixels for the longer image side.
    /// </summary>
    public const int MaxBytes = 1_048_576;  // 1 MB
    public const int MaxSide = 600;
    public static readonly string[] ContentTypes = { "image/jpeg", "image/png", "image/webp" };
}

/// <summary>
/// One image of an item's photo gallery.
/// </summary>
public class PosItemImage
{
    /// <summary>
    /// Links an item to one stored image; both ids together identify the row.
    /// </summary>
    public int ItemId { get; set; }
    public int ImageId { get; set; }
}
