using System;

namespace ObsaLia.Models.AssetModels;

/// <summary>
/// One row of tblAssetDepreciationLine, the per-asset monthly depreciation schedule.
/// A line is posted once it belongs to a run.
/// </summary>
public class AssetDepreciationLine
{
    public int Id { get; set; }
    public int AssetId { get; set; }
    /// <summary>
    /// LineNo orders the schedule for each asset. Accumulated and BookValue are running totals up
    /// to this line.
    /// </summary>
    public int LineNo { get; set; }
    public DateTime PeriodStart { get; set; }
    public DateTime PeriodEnd { get; set; }
    public decimal Amount { get; set; }
    public decimal Accumulated { get; set; }
    public decimal BookValue { get; set; }
    public int? RunId { get; set; }
    /// <summary>
    /// A line counts as posted only through RunId, so clearing RunId un-posts it.
    /// </summary>
    public bool IsPosted => RunId != null;
}
