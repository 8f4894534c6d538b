/*
 * One stock movement row tied to a source document through RefType, RefTrId and RefDtlId. It
 * records the warehouse, item, optional batch, unit, quantity, base quantity and pack, plus an
 * optional ReversedEntryId and a note.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.InventoryModels
{
    public class DispatchEntry
    {
        public int Id { get; set; }
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        /// <summary>
        /// RefDtlId is 0 unless a detail line id is assigned.
        /// </summary>
        public int RefDtlId { get; set; } = 0;
        public int WarehouseId { get; set; }
        public int ItemId { get; set; }
        public string? BatchNumber { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Qty, BaseQty and Pack are stored independently; nothing here checks that BaseQty equals
        /// Qty times Pack.
        /// </summary>
        public decimal BaseQty { get; set; }
        public decimal Pack { get; set; } = 1;
        public int? ReversedEntryId { get; set; }
        public string? Note { get; set; }
        public int UserId { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
