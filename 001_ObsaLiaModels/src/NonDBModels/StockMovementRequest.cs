/*
 * Describes one stock movement of an item in a warehouse: a quantity in a given unit, its
 * direction and date, the reference of the document causing it and an optional unit cost.
 * RefDtlId, UnitCost and both batch lists are nullable, so a request may leave out a line
 * reference, a cost or any batch detail.
 */
using ObsaLia.Models.UiModels;

namespace ObsaLia.Models.NonDBModels
{
    public class StockMovementRequest
    {
        public int ItemId { get; set; }
        public int WarehouseId { get; set; }
        public int UnitId { get; set; }
        public decimal Qty { get; set; }
        public StockFlow Flow { get; set; }
        public DateTime TranDate { get; set; }
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        public int? RefDtlId { get; set; }
        public decimal? UnitCost { get; set; }

        /// <summary>
        /// لیست BATCHهای این سطر.
        /// </summary>
        public List<LineBatchAllocation>? NewBatches { get; set; }

        /// <summary>انتخاب مستقیم BATCHهای از قبل موجود برای پوشش خروج</summary>
        public List<BatchAllocation>? ManualAllocations { get; set; }

        public decimal Pack { get; set; } = 1m;

        public InventoryTrackingMethod TrackingMethod { get; set; } = InventoryTrackingMethod.Normal;

        /// <summary>مرجع سند مبدأ برای خروج قرینه</summary>
        public string? MirrorSourceRefType { get; set; }
        public int? MirrorSourceRefTrId { get; set; }
        public int? MirrorSourceRefDtlId { get; set; }
    }
}
