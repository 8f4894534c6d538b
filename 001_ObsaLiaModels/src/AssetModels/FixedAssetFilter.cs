namespace ObsaLia.Models.AssetModels;

/// <summary>All-optional filter for the Fixed Asset Register. All nulls = unfiltered.</summary>
public class FixedAssetFilter
{
    /// <summary>
    /// Kind is not nullable and defaults to FixedAsset. The register always shows one kind, never
    /// both together.
    /// </summary>
    public AssetKind Kind { get; set; } = AssetKind.FixedAsset;
    public string Search { get; set; }
    public int? CategoryId { get; set; }
    public int? BranchId { get; set; }
    public AssetStatus? Status { get; set; }
    public int? CustodianId { get; set; }
}
