using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.UiModels
{
    /// <summary>
    /// UI wrapper for one inventory-adjustment line. The stock figures
    /// (on-hand, new quantity, adjustment) are UI-only inputs, and the
    /// resulting posted quantity is parked in <see cref="Qty"/>.
    ///
    /// Posted Qty is SIGNED — a declared new count can be short of OR over
    /// on-hand — and may legitimately be 0 (an item counted and found empty).
    /// </summary>
    public class InventoryAdjustmentLine
    {
        /// <summary>Sl.</summary>
        public int    LineNo          { get; set; }
        /// <summary>
        /// ItemId, SelectedItem and the name and code fields must be kept pointing at the same
        /// item.
        /// </summary>
        public int    ItemId          { get; set; }
        public string? ItemName       { get; set; }
        public string? ItemCode       { get; set; }
        public Item?  SelectedItem    { get; set; }

        /// <summary>Base (stock) unit.</summary>
        public int             UnitId         { get; set; }
        public string?         UnitCode       { get; set; }
        public ItemUnit?       SelectedUnit   { get; set; }
        /// <summary>
        /// The units the item offers; SelectedUnit should be one of these.
        /// </summary>
        public List<ItemUnit>  AvailableUnits { get; set; } = new();

        /// <summary>How the line reconciles back to on-hand — drives the UI only.</summary>
        public InventoryTrackingMethod TrackingMethod { get; set; }

        /// <summary>System on-hand; displayed, never sent (the server recomputes it).</summary>
        public decimal InHandQty     { get; set; }
        /// <summary>Declared new on-hand; feeds <see cref="Qty"/>. 0 is valid (found empty).</summary>
        public decimal NewQty        { get; set; }
        /// <summary>Adjustment, derived: NewQty − InHandQty.</summary>
        public decimal AdjustedQty   => NewQty - InHandQty;

        /// <summary>
        /// Unit rate for the posted quantity.
        /// </summary>
        public decimal Rate          { get; set; }

        /// <summary>Book cost — displayed for the magnitude, never posted.</summary>
        public decimal BookCost      { get; set; }

        /// <summary>
        /// <see cref="BookCost"/> is genuinely loaded — the ONLY flag the value
        /// banner counts a residual against (website value-per-line.md §5/§6).
        /// After a load → server → re-open round trip the bit is recomputed from
        /// whether the persisted cost is positive, so re-edit and fresh create
        /// count and group identically.
        /// </summary>
        public bool    CostLoaded    { get; set; }

        /// <summary>Posted quantity — the column the server validates and persists.</summary>
        public decimal Qty           { get; set; }

        /// <summary>
        /// Per-batch split. Optional; when empty the whole line is one batch.
        /// API clients may supply it directly; the UI leaves it to the server.
        /// </summary>
        public List<LineBatchAllocation> BatchAllocations { get; set; } = new();
    }
}
