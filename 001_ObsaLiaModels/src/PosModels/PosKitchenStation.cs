namespace ObsaLia.Models.PosModels;

/// <summary>
/// A kitchen/bar station that receives its own kitchen ticket.
/// </summary>
public class PosKitchenStation
{
    public int Id { get; set; }
    public int BranchId { get; set; }
    public string Name { get; set; } = string.Empty;
    public int? PrinterId { get; set; }
    /// <summary>
    /// Copies of the kitchen ticket printed per job at this station.
    /// </summary>
    public int Copies { get; set; } = 1;
    public bool IsActive { get; set; } = true;

    public string? BranchName { get; set; }
    public string? PrinterName { get; set; }
}
