/*
 * Holds one capitalized asset or prepaid charge, marked by Kind. It stores identity, source links,
 * cost and depreciation setup, opening accumulated depreciation for assets loaded part-way through
 * their life, the resolved account triple, lifecycle and disposal data, and audit fields. List
 * queries fill the joined names and the derived balances, and StatusText gives the status wording
 * for each kind.
 */
using System;

namespace ObsaLia.Models.AssetModels;

/// <summary>One row of tblFixedAsset — a capitalized asset, or (Kind=Prepaid) a charge held back for being consumed over months rather than expensed on the day it's paid.</summary>
public class FixedAsset
{
    public int Id { get; set; }
    public string RegionalName { get; set; }
    public AssetKind Kind { get; set; } = AssetKind.FixedAsset;
    public string AssetCode { get; set; } = "";
    public string Name { get; set; } = "";
    public int CategoryId { get; set; }
    public int BranchId { get; set; }
    public string Location { get; set; }
    public int? CustodianId { get; set; }
    public string SerialNo { get; set; }
    public string Description { get; set; }

    // source
    public AssetSourceType SourceType { get; set; } = AssetSourceType.Manual;
    public int? VendorId { get; set; }
    public int? SourceBillId { get; set; }
    public int? SourceBillDetailId { get; set; }
    public string SourceRefType { get; set; }
    public int? SourceRefTrId { get; set; }
    public int? SourceAccId { get; set; }

    // amounts & depreciation setup
    public decimal Cost { get; set; }
    public decimal ResidualValue { get; set; }
    public DepreciationMethod DepMethod { get; set; } = DepreciationMethod.StraightLine;
    public int UsefulLifeMonths { get; set; }
    public AssetFirstMonthRule FirstMonthRule { get; set; } = AssetFirstMonthRule.ByDays;

    // opening setup for mid-life loads
    public decimal OpeningAccumDep { get; set; }
    public DateTime? OpeningAsOfDate { get; set; }

    // optional explicit acquisition credit account
    public int? AcqCreditAccId { get; set; }

    // resolved account triple
    public int AccIdAsset { get; set; }
    public int AccIdAccumDep { get; set; }
    public int AccIdDepExpense { get; set; }

    // lifecycle
    public AssetStatus Status { get; set; } = AssetStatus.Draft;
    public DateTime PurchaseDate { get; set; } = DateTime.Today;
    public DateTime InServiceDate { get; set; } = DateTime.Today;
    public DateTime? DisposalDate { get; set; }
    public decimal? DisposalAmount { get; set; }
    public int? DisposalAccId { get; set; }
    public string DisposalNote { get; set; }

    // audit
    public int UserIdAdd { get; set; }
    public int? UserIdModify { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }

    // ---- list-projection joins / derived state (not columns of tblFixedAsset) ----

    public string CategoryName { get; set; }
    public string CategoryRegionalName { get; set; }
    public string BranchName { get; set; }
    public string CustodianName { get; set; }
    public string VendorName { get; set; }
    public string SourceBillNo { get; set; }
    public string SourceDocNo { get; set; }
    public decimal AccumulatedDepreciation { get; set; }
    public decimal BookValue { get; set; }
    public DateTime? LastDepreciatedTo { get; set; }

    /// <summary>
    /// Running reads the same for both kinds; the other terminal states use prepaid wording when
    /// Kind is Prepaid, so Kind=Prepaid with Status=Sold shows "Refunded". Draft, and any value
    /// outside the enum, falls to "Draft".
    /// </summary>
    public string StatusText => Status switch
    {
        AssetStatus.Running => "Running",
        AssetStatus.FullyDepreciated => Kind == AssetKind.Prepaid ? "Fully Used" : "Fully Depreciated",
        AssetStatus.WrittenOff => Kind == AssetKind.Prepaid ? "Ended Early" : "Written Off",
        AssetStatus.Sold => Kind == AssetKind.Prepaid ? "Refunded" : "Sold",
        _ => "Draft",
    };
}
