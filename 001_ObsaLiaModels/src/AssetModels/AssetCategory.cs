/*
 * Carries a category's asset, accumulated-depreciation and expense account bindings, optional
 * disposal gain and loss accounts, and the default depreciation setup for its assets. The list
 * query adds the joined account names and an asset count.
 */
namespace ObsaLia.Models.AssetModels;

/// <summary>
/// One asset category — its account bindings and the depreciation defaults for its assets.
/// </summary>
public class AssetCategory
{
    public int Id { get; set; }
    public AssetKind Kind { get; set; } = AssetKind.FixedAsset;
    public string Name { get; set; } = "";
    public string RegionalName { get; set; }
    public DepreciationMethod DepMethod { get; set; } = DepreciationMethod.StraightLine;
    /// <summary>
    /// The default is 60 months, which is five years.
    /// </summary>
    public int UsefulLifeMonths { get; set; } = 60;
    public AssetFirstMonthRule FirstMonthRule { get; set; } = AssetFirstMonthRule.ByDays;
    public bool OnePerUnit { get; set; } = true;
    public int AccIdAsset { get; set; }
    public int AccIdAccumDep { get; set; }
    public int AccIdDepExpense { get; set; }
    /// <summary>
    /// Only the two disposal accounts are nullable; the three required account ids read 0 until
    /// they are set.
    /// </summary>
    public int? AccIdDisposalGain { get; set; }
    public int? AccIdDisposalLoss { get; set; }
    public decimal ResidualPercent { get; set; }
    public bool IsActive { get; set; } = true;

    // list/detail joins (qrysp_AssetCategory_List)
    public string AccAssetName { get; set; }
    public string AccAccumDepName { get; set; }
    public string AccDepExpenseName { get; set; }
    public int AssetCount { get; set; }
}
