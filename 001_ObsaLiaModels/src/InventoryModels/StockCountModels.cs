using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.InventoryModels
{
    /// <summary>
    /// Header of one stock count — a *physical* count at one branch and one
    /// warehouse. <see cref="SnapshotAt"/> pins when the system side of the
    /// count was captured, and each <see cref="StockCountLine.SystemQty"/>
    /// records what was on the books then.
    /// </summary>
    public class StockCountMaster
    {
        public int Id { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }

        /// <summary>
        /// A new count starts in Counting.
        /// </summary>
        public StockCountStatus Status { get; set; } = StockCountStatus.Counting;

        /// <summary>When the system quantities were captured.</summary>
        public DateTime SnapshotAt { get; set; }

        /// <summary>The sheet's sort order.</summary>
        public StockCountSheetSort SortBy { get; set; } = StockCountSheetSort.RackPosition;
        /// <summary>
        /// On by default, so items with zero stock appear on the sheet unless they are excluded.
        /// </summary>
        public bool IncludeZeroStock { get; set; } = true;
        public bool ShowSystemQty { get; set; }

        /// <summary>Comma-separated category ids the sheet was filtered to.</summary>
        public string? CategoryIds { get; set; }

        public string? Note { get; set; }

        /// <summary>The Stock Adjustment the count posted, once it is Posted.</summary>
        public int? AdjustmentId { get; set; }
        public string? CancelReason { get; set; }

        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // Display fields
        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? AdjustmentNo { get; set; }

        /// <summary>Display name of whoever started the count.</summary>
        public string? CreatedByName { get; set; }
        /// <summary>
        /// Display totals. The uncounted lines are LineCount minus CountedCount.
        /// </summary>
        public int LineCount { get; set; }
        public int CountedCount { get; set; }

        public List<StockCountLine> Lines { get; set; } = new();
    }

    public class StockCountLine
    {
        public int Id { get; set; }
        public int StockCountId { get; set; }
        public int LineNo { get; set; }

        public int ItemId { get; set; }
        public string ItemCode { get; set; } = "";
        public string ItemName { get; set; } = "";

        /// <summary>Which unit the count is keyed in.</summary>
        public int UnitId { get; set; }

        /// <summary>Empty for a line that isn't tracked by batch.</summary>
        public string? BatchNumber { get; set; }

        /// <summary>
        /// Copied from the stock side at snapshot. BatchManNumber is used for a new batch entered
        /// during the count.
        /// </summary>
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }

        /// <summary>What the system said the quantity was at snapshot time.</summary>
        public decimal SystemQty { get; set; }

        /// <summary>What was physically counted. NULL until the line has been
        /// counted.</summary>
        public decimal? CountedQty { get; set; }

        /// <summary>True when the shelf held stock the snapshot never saw — an
        /// item added to the count after it started.</summary>
        public bool IsExtra { get; set; }
        public string? Remarks { get; set; }

        // Display fields
        public string? RegionalName { get; set; }
        public string? CategoryName { get; set; }
        public string? RackPosition { get; set; }
        public string? UnitCode { get; set; }

        /// <summary>True for an item carrying batch tracking.</summary>
        public bool IsBatchItem { get; set; }

        /// <summary>A batch-tracked line that has no batch number yet.</summary>
        public bool IsNewBatch => IsBatchItem && string.IsNullOrEmpty(BatchNumber);

        // Batch and date of manufacture for a new batch.
        public string? BatchManNumber { get; set; }

        /// <summary>Expiry date for a new batch.</summary>
        public DateTime? BatchExpiry { get; set; }
    }

    /// <summary>Parameters for starting a count — what to pull from stock.</summary>
    public class StockCountStartRequest : StockCountSheetRequest
    {
        public string? Note { get; set; }
    }

    public class StockCountSaveRequest
    {
        public int StockCountId { get; set; }
        /// <summary>
        /// Lines sent back with the counts entered. CountedQty stays null on lines not yet counted.
        /// </summary>
        public List<StockCountLine> Lines { get; set; } = new();
        public string? Note { get; set; }
        public int UserId { get; set; }
    }

    public class StockCountPostRequest
    {
        public int StockCountId { get; set; }

        /// <summary>
        /// Use live stock as the adjustment base instead of the system
        /// quantity the count was taken against.
        /// </summary>
        public bool UseCurrentStock { get; set; }

        /// <summary>
        /// The date the adjustment is dated. Defaults to today.
        /// </summary>
        public DateTime VchDateTime { get; set; } = DateTime.Today;
        public int UserId { get; set; }
    }

    public class StockCountPostPreview
    {
        public bool UseCurrentStock { get; set; }

        /// <summary>Why the count cannot post yet — empty when it can.</summary>
        public List<string> Blockers { get; set; } = new();
        public List<string> Warnings { get; set; } = new();
        public int TotalLines { get; set; }
        public int CountedLines { get; set; }
        /// <summary>
        /// Derived, so it is never stored. It can only be correct if CountedLines never exceeds
        /// TotalLines.
        /// </summary>
        public int NotCountedLines => TotalLines - CountedLines;
        public int LinesOver { get; set; }
        public int LinesShort { get; set; }

        /// <summary>Lines where stock moved between snapshot and now.</summary>
        public int MovedLines { get; set; }
        /// <summary>
        /// Posting needs both no blockers and at least one line with a nonzero delta. A count that
        /// matches the books exactly cannot post, even with no blockers.
        /// </summary>
        public bool CanPost => !Blockers.Any() && Lines.Any(l => l.AdjustQty != 0);
        public string FullVchNo { get; set; } = "";
        public List<StockCountPostPreviewLine> Lines { get; set; } = new();
    }

    public class StockCountPostPreviewLine
    {
        public int LineNo { get; set; }
        public string ItemCode { get; set; } = "";
        public string ItemName { get; set; } = "";
        public string? Batch { get; set; }
        public decimal SystemQty { get; set; }

        /// <summary>Stock as it is <i>now</i>. Equal to <c>SystemQty</c> unless
        /// something moved during the count.</summary>
        public decimal CurrentQty { get; set; }
        public decimal CountedQty { get; set; }

        /// <summary>The delta the adjustment will carry.</summary>
        public decimal AdjustQty { get; set; }
        /// <summary>
        /// Stock after posting. For example, CurrentQty 10 with AdjustQty -2 gives ResultQty 8.
        /// </summary>
        public decimal ResultQty => CurrentQty + AdjustQty;

        /// <summary>True when live stock has drifted off the frozen snapshot.</summary>
        public bool Moved => SystemQty != CurrentQty;
        public string? UnitCode { get; set; }
    }

    /// <summary>
    /// What to pull from stock when building a count sheet.
    /// </summary>
    public class StockCountSheetRequest
    {
        public int WarehouseId { get; set; }
        public StockCountSheetSort SortBy { get; set; } = StockCountSheetSort.RackPosition;

        /// <summary>Null or empty = every category.</summary>
        public List<int>? CategoryIds { get; set; }

        /// <summary>Whether the sheet shows the system quantity.</summary>
        public bool ShowSystemQty { get; set; }
        public bool IncludeZeroStock { get; set; } = true;

        /// <summary>Minutes added to a UTC instant to reach the client's wall
        /// clock.</summary>
        public int UtcOffsetMinutes { get; set; }

        public int UserId { get; set; }
    }

    public class StockCountSheetLine
    {
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public string ItemCode { get; set; } = "";
        public string ItemName { get; set; } = "";
        public string? RegionalName { get; set; }
        public string? CategoryName { get; set; }
        public string? RackPosition { get; set; }
        public string UnitCode { get; set; } = "";
        public string? BatchNumber { get; set; }
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool IsBatchItem { get; set; }
        public decimal SystemQty { get; set; }
    }

    public class StockCountSheet
    {
        public string? CountNo { get; set; }
        public string WarehouseName { get; set; } = "";
        public string BranchName { get; set; } = "";
        public string? CategoryFilter { get; set; }
        public DateTime PrintedAt { get; set; }
        public string PrintedBy { get; set; } = "";

        /// <summary>The options the sheet was built with.</summary>
        public StockCountSheetRequest Options { get; set; } = new();
        public List<StockCountSheetLine> Lines { get; set; } = new();
    }
}
