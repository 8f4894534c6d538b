/*
 * Defines the request and result shapes for asset work. These are document lines a prepaid asset
 * can be registered from, envelopes for activating, disposing, adjusting and running depreciation,
 * a preview of an adjustment, and the filter and row types for register, schedule and movement
 * reports. The classes carry data only; the one computed member is PrepaidSourceLine.Available.
 */
using System;
using System.Collections.Generic;

// The fixed asset (Kind=FixedAsset) vs Prepaid Expense (Kind=Prepaid) distinction is a
// `Kind` value on the same records.
namespace ObsaLia.Models.AssetModels;

/// <summary>
/// One posted amount on a source document, identified by RefType and RefTrId against an account,
/// together with the part of it already registered.
/// </summary>
public class PrepaidSourceLine
{
    public int RefTrId { get; set; }
    public DateTime DocDate { get; set; }
    public int BranchId { get; set; }
    public string BranchName { get; set; }
    public int? VendorId { get; set; }
    public string VendorName { get; set; }
    public string RefType { get; set; } = "";
    public string DocNo { get; set; } = "";
    public int AccId { get; set; }
    public string AccName { get; set; }
    public string Narration { get; set; }
    public decimal Amount { get; set; }
    public decimal Registered { get; set; }              // amount already registered as prepaid assets
    /// <summary>
    /// Amount minus Registered, with no clamping: Amount 1200 and Registered 800 give 400, and
    /// Registered above Amount gives a negative value.
    /// </summary>
    public decimal Available => Amount - Registered;
}

#region Request envelopes (asset actions)

public class AssetActivateRequest
{
    public int AssetId { get; set; }
    public int UserId { get; set; }
}

/// <summary>
/// ReceivedAccId is nullable, so a request that is not a sale can leave it unset.
/// </summary>
public class AssetDisposalRequest
{
    public int AssetId { get; set; }
    public DateTime DisposalDate { get; set; } = DateTime.Today;
    public bool IsSale { get; set; }
    // sale only — the gross proceeds.
    public decimal SaleAmount { get; set; }
    // sale only — the bank/cash account the proceeds landed in.
    public int? ReceivedAccId { get; set; }
    public string Note { get; set; }
    public int UserId { get; set; }
}

/// <summary>
/// Type decides which inputs matter: Addition reads the signed Amount, and CostCorrection reads
/// Mode, NewCost, NewResidual and ExtendMonths. Mode defaults to Repost here, while a stored
/// AssetAdjustment's Mode defaults to None.
/// </summary>
public class AssetAdjustmentRequest
{
    public int AssetId { get; set; }
    public DateTime AdjDate { get; set; } = DateTime.Today;
    public AssetAdjustmentType Type { get; set; } = AssetAdjustmentType.Addition;
    public decimal Amount { get; set; }                       // Addition — the delta (+/-)
    public AssetCorrectionMode Mode { get; set; } = AssetCorrectionMode.Repost;
    public int ExtendMonths { get; set; }                     // correction only
    public decimal NewCost { get; set; }                      // correction only
    public decimal NewResidual { get; set; }                  // correction only
    public int? OffsetAccId { get; set; }
    public bool ChangeSourceEntry { get; set; }
    public string Reference { get; set; }
    public string Note { get; set; }
    public int UserId { get; set; }
}

/// <summary>
/// Before and after figures for a proposed adjustment, including its effect on depreciation already
/// posted.
/// </summary>
public class AssetAdjustmentPreview
{
    public decimal OldCost { get; set; }
    public decimal NewCost { get; set; }
    public decimal OldResidual { get; set; }
    public decimal NewResidual { get; set; }
    public int OldLifeMonths { get; set; }
    public int NewLifeMonths { get; set; }
    public decimal BookValueBefore { get; set; }
    public decimal BookValueAfter { get; set; }
    public DateTime EffectiveMonth { get; set; }              // month the new depreciable amount is spread from
    public int RemainingMonths { get; set; }
    public decimal OldMonthly { get; set; }
    public decimal NewMonthly { get; set; }

    // impact on history
    public decimal PostedBefore { get; set; }
    public decimal PostedAfter { get; set; }
    public decimal DepAdjustment { get; set; }
    public int RunsAffected { get; set; }

    public DateTime? AcquisitionEntryDate { get; set; }
    /// <summary>
    /// Starts as an empty list, so warnings can be added without a null check.
    /// </summary>
    public List<string> Warnings { get; set; } = new();
}

/// <summary>
/// BranchIds has no initializer and is null unless set. RunMonth is DateTime.MinValue until
/// assigned.
/// </summary>
public class AssetDepreciationRunRequest
{
    public DateTime RunMonth { get; set; }
    public List<int> BranchIds { get; set; }
    public string Note { get; set; }
    public int UserId { get; set; }
}

/// <summary>
/// One asset's share of a depreciation run. Months counts the months spanning FromDate to ToDate,
/// and BookValueAfter is the value left once Amount is taken.
/// </summary>
public class AssetDepreciationPreviewRow
{
    public int AssetId { get; set; }
    public string AssetCode { get; set; } = "";
    public string AssetName { get; set; } = "";
    public string CategoryName { get; set; }
    public string BranchName { get; set; }
    public int Months { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public decimal Amount { get; set; }
    public decimal BookValueAfter { get; set; }
}

#endregion

#region Report inputs / rows

/// <summary>
/// The date defaults are read per instance at construction. Built on any day of year Y, the range
/// runs from 1 January Y to that day, and AsOfDate is that day too.
/// </summary>
public class AssetReportFilter
{
    public AssetKind Kind { get; set; } = AssetKind.FixedAsset;
    /// <summary>
    /// BranchIds, CategoryId and Status are null unless set.
    /// </summary>
    public List<int> BranchIds { get; set; }
    public int? CategoryId { get; set; }
    public AssetStatus? Status { get; set; }
    public DateTime AsOfDate { get; set; } = DateTime.Today;
    public DateTime FromDate { get; set; } = new DateTime(DateTime.Today.Year, 1, 1);
    public DateTime ToDate { get; set; } = DateTime.Today;
}

public class AssetRegisterRow
{
    public int AssetId { get; set; }
    public string AssetCode { get; set; } = "";
    public string AssetName { get; set; } = "";
    public string CategoryName { get; set; }
    public string BranchName { get; set; }
    public string CustodianName { get; set; }
    public string Location { get; set; }
    public DateTime InServiceDate { get; set; }
    public int UsefulLifeMonths { get; set; }
    public decimal Cost { get; set; }
    public decimal AccumulatedDepreciation { get; set; }
    public decimal BookValue { get; set; }
    public string StatusText { get; set; } = "";
}

public class AssetScheduleRow
{
    public int AssetId { get; set; }
    public string AssetCode { get; set; } = "";
    public string AssetName { get; set; } = "";
    public string CategoryName { get; set; }
    /// <summary>
    /// Holds one cell per month of the period; Total and BookValueAtEnd are stored separately
    /// rather than computed from these cells.
    /// </summary>
    public List<decimal> Months { get; set; } = new();   // one cell per month of the period
    public decimal Total { get; set; }
    public decimal BookValueAtEnd { get; set; }
}

/// <summary>
/// A per-category roll of cost and accumulated depreciation from opening to closing, with book
/// values at both ends.
/// </summary>
public class AssetMovementRow
{
    public int CategoryId { get; set; }
    public string CategoryName { get; set; } = "";
    public decimal OpeningCost { get; set; }
    public decimal Additions { get; set; }
    public decimal DisposalsCost { get; set; }
    public decimal ClosingCost { get; set; }
    public decimal OpeningAccumDep { get; set; }
    public decimal DepreciationForPeriod { get; set; }
    public decimal DisposalsAccumDep { get; set; }
    public decimal ClosingAccumDep { get; set; }
    public decimal OpeningBookValue { get; set; }
    public decimal ClosingBookValue { get; set; }
}

#endregion
