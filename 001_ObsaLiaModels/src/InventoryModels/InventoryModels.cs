using ObsaLia.Models.ReportModels;

namespace ObsaLia.Models.InventoryModels;

/// <summary>
/// Sort order of a stock-count sheet.
/// </summary>
public enum StockCountSheetSort
{
    RackPosition = 1,
    Category = 2,
    ItemCode = 3,
    ItemName = 4
}

/// <summary>Physical-count session status: Counting → Posted; Cancelled discards the draft.</summary>
public enum StockCountStatus
{
    /// <summary>
    /// No member is 0; Counting is the only open state, and Posted or Cancelled ends the session.
    /// </summary>
    Counting = 1,
    Posted = 2,
    Cancelled = 3,
}
