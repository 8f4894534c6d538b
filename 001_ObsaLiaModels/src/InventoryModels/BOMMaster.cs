/*
 * Holds a BOM header: its type (Production by default), code, name, the item and unit it produces,
 * the quantity, an active flag and audit fields. Details holds the BOM's lines and starts empty.
 * ExpandedLines, BuildLines and TotalCost are nullable and stay null unless assigned.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.InventoryModels
{
    public class BOMMaster
    {
        public int Id { get; set; }
        public BOMType BOMType { get; set; } = BOMType.Production;
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        public string? Description { get; set; }
        public int ItemToProduceId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        public bool IsActive { get; set; } = true;
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? ItemToProduceCode { get; set; }
        public string? ItemToProduceName { get; set; }
        public string? UnitCode { get; set; }

        public List<BOMDetail> Details { get; set; } = new();
        /// <summary>
        /// ExpandedLines and BuildLines are separate nullable lists, so a null list and an empty
        /// list are distinct states that readers need to tell apart.
        /// </summary>
        public List<BOMExpandedLine>? ExpandedLines { get; set; }
        public List<BOMExpandedLine>? BuildLines { get; set; }
        public decimal? TotalCost { get; set; }
    }
}
