namespace ObsaLia.Models.PosModels;

/// <summary>
/// Header row of a modifier group — a set of options the cashier picks from,
/// with a minimum and maximum selection count.
/// </summary>
public class ModifierGroup
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? RegionalName { get; set; }
    public int MinSelect { get; set; }
    public int MaxSelect { get; set; } = 1;
    public bool IsActive { get; set; } = true;

    public List<ModifierGroupOption> Options { get; set; } = new();
    public int PortionCount { get; set; } // join display field
    /// <summary>
    /// A MaxSelect of 0 means no upper limit, so 0/0 reads as any number and Min&gt;0 with Max 0 as
    /// "At least". Min equal to Max reads as exact, with 1 worded as mandatory.
    /// </summary>
    public string SelectionText => MinSelect == 0 && MaxSelect == 0
        ? "Optional, any number"
        : MinSelect == 0 && MaxSelect == 1
            ? "Optional, one"
            : MinSelect == 0
                ? $"Optional, up to {MaxSelect}"
                : MaxSelect == 0
                    ? $"At least {MinSelect}"
                    : MinSelect == MaxSelect
                        ? (MinSelect == 1 ? "Mandatory, one" : $"Exactly {MinSelect}")
                        : $"{MinSelect} to {MaxSelect}";
}
