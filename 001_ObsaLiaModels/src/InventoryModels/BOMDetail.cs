/*
 * Describes BOM lines and the flat lines derived from them. A BOMDetail is one numbered line of a
 * BOM, sourced either from an item or from another BOM, with a unit, a quantity and a rounding
 * flag. A BOMExpandedLine is a row item with quantity, pack, unit cost and depth, and its LineCost
 * is computed from those values.
 */
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.InventoryModels
{
    public class BOMDetail
    {
        public int Id { get; set; }
        public int BOMId { get; set; }
        public int LineNo { get; set; }
        /// <summary>
        /// SourceType defaults to Item; RowItemId and ReferencedBOMId are both nullable, so a line
        /// can point at either an item or another BOM.
        /// </summary>
        public BOMLineSourceType SourceType { get; set; } = BOMLineSourceType.Item;
        public int? RowItemId { get; set; }
        public int? ReferencedBOMId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        public bool RoundDownWhole { get; set; }

        public string? RowItemName { get; set; }
        public string? RowItemCode { get; set; }
        public string? ReferencedBOMName { get; set; }
        public string? ReferencedBOMCode { get; set; }
        public string? UnitCode { get; set; }
        public List<ItemUnit>? LineUnits { get; set; }
    }

    public class BOMExpandedLine
    {
        public int RowItemId { get; set; }
        public string? RowItemName { get; set; }
        public string? RowItemCode { get; set; }
        public int UnitId { get; set; }
        public string? UnitCode { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Pack defaults to 1, so LineCost equals Qty times UnitCost until a pack size is set.
        /// </summary>
        public decimal Pack { get; set; } = 1;
        public decimal UnitCost { get; set; }
        /// <summary>
        /// Multiplies Qty, Pack and UnitCost, then rounds to four decimals using Math.Round's
        /// default midpoint-to-even rule. For example, Qty 3, Pack 1 and UnitCost 0.33335 give
        /// 1.00005, which rounds to 1.0000.
        /// </summary>
        public decimal LineCost => Math.Round(Qty * Pack * UnitCost, 4);
        public int Depth { get; set; }
        public string SourceLabel { get; set; } = "";
    }
}
