/*
 * Holds one asset adjustment record: the before and after cost, residual and life, the
 * depreciation adjustment, the offset account and effective month, plus audit fields and a Posted
 * or Undone status. Two joined names come from the list query, and TypeText turns the type and
 * mode into a display label.
 */
using System;

namespace ObsaLia.Models.AssetModels;

/// <summary>One tblAssetAdjustment row — either an addition or a cost correction (mode Repost = re-posted / CatchUp = catch-up).
/// Status records Posted vs Undone.</summary>
public class AssetAdjustment
{
    public int Id { get; set; }
    public int AssetId { get; set; }
    /// <summary>
    /// Defaults to the local date with no time part, taken when the instance is built.
    /// </summary>
    public DateTime AdjDate { get; set; } = DateTime.Today;
    public AssetAdjustmentType AdjType { get; set; } = AssetAdjustmentType.Addition;
    /// <summary>
    /// There is no initializer, so a new instance starts at AssetCorrectionMode.None (0), not
    /// Repost.
    /// </summary>
    public AssetCorrectionMode Mode { get; set; }
    public decimal Amount { get; set; }
    public decimal OldCost { get; set; }
    public decimal NewCost { get; set; }
    public decimal OldResidual { get; set; }
    public decimal NewResidual { get; set; }
    public int OldLifeMonths { get; set; }
    public int NewLifeMonths { get; set; }
    public decimal DepAdjustment { get; set; }
    public int OffsetAccId { get; set; }
    public DateTime EffectiveMonth { get; set; }
    public string Reference { get; set; }
    public string Note { get; set; }
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }
    public AssetAdjustmentStatus Status { get; set; } = AssetAdjustmentStatus.Posted;

    // list-projection joins (qrysp_AssetAdjustment_List) — not real columns.
    public string OffsetAccName { get; set; }
    public string UserName { get; set; }
    /// <summary>
    /// Any type other than Addition is labelled a correction, and only Repost reads "re-posted".
    /// None and CatchUp both fall to "catch-up", so AdjType=CostCorrection with Mode=None gives
    /// "Cost Correction (catch-up)".
    /// </summary>
    public string TypeText => AdjType == AssetAdjustmentType.Addition
        ? "Addition"
        : Mode == AssetCorrectionMode.Repost ? "Cost Correction (re-posted)" : "Cost Correction (catch-up)";
}
