namespace ObsaLia.Models.PosModels;

/// <summary>
/// Head of a POS menu (Regular, Lunch, Family, ...), with its categories and
/// menu-specific prices.
/// </summary>
public class PosMenu
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? RegionalName { get; set; }
    public string? Note { get; set; }
    public bool IsActive { get; set; } = true;

    // Counts (list screen only)
    public int CategoryCount { get; set; }
    public int ItemCount { get; set; }
    public int TerminalCount { get; set; }

    public List<PosMenuCategory> Categories { get; set; } = new();
    public List<PosMenuPrice> Prices { get; set; } = new();
}
