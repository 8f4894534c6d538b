using System;

namespace ObsaLia.Models.AssetModels;

/// <summary>
/// One row of tblAssetDepreciationRun — a single depreciation posting event for
/// one month.
/// </summary>
public class AssetDepreciationRun
{
    public int Id { get; set; }
    /// <summary>
    /// There is one posting event per month and kind. Undoing a run marks it Undone rather than
    /// deleting it.
    /// </summary>
    public DateTime RunMonth { get; set; }
    public AssetKind Kind { get; set; } = AssetKind.FixedAsset;
    public decimal TotalAmount { get; set; }
    public string Note { get; set; }
    public AssetDepreciationRunStatus Status { get; set; } = AssetDepreciationRunStatus.Posted;
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }

    // list-projection joins (qrysp_AssetDepreciationRun_List).
    public int AssetCount { get; set; }
    public string UserName { get; set; }
    /// <summary>
    /// Computed by the list query, not stored.
    /// </summary>
    public bool CanUndo { get; set; }
}
