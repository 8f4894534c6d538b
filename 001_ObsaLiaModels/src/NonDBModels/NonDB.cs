namespace ObsaLia.Models.NonDBModels;
#nullable enable

/// <summary>
/// How a stock reset treats dispatches still in transit.
/// </summary>
public enum StockResetDispatchMode
{
    MarkDispatched = 1,
    MoveStartDate = 2
}

/// <summary>
/// How a stock reset treats transfers still in transit.
/// </summary>
public enum StockResetTransitMode
{
    /// <summary>
    /// Numbering starts at 1, so an unset mode (0) matches neither CloseWithoutStock nor Block.
    /// </summary>
    CloseWithoutStock = 1,  // transit dropped with the reset window
    Block = 2  // the reset is refused while transfer-out is in flight
}
