/*
 * Models a stock reset in three parts: a preview listing stock per warehouse, transfers in
 * transit, dispatch status, blockers and warnings; the per-warehouse and per-transfer rows it
 * holds; and the result reporting lines zeroed, transfers closed, adjustment numbers and dispatch
 * changes.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class StockResetPreview
    {
        public List<StockResetWarehouseRow> Warehouses { get; set; } = [];
        public List<StockResetTransferRow> TransfersInTransit { get; set; } = [];
        public bool DispatchCenterEnabled { get; set; }
        public int OpenDispatchLines { get; set; }

        public List<string> Blockers { get; set; } = [];
        public List<string> Warnings { get; set; } = [];

        /// <summary>
        /// A reset is allowed only with no blockers and something to clear; for example, no
        /// blockers, every warehouse at zero lines, no transfers and 2 open dispatch lines gives
        /// true, while any single blocker gives false.
        /// </summary>
        public bool CanReset => Blockers.Count == 0 && (Warehouses.Any(w => w.Lines > 0) || TransfersInTransit.Count > 0 || OpenDispatchLines > 0);
    }

    public class StockResetWarehouseRow
    {
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; } = "";
        public string BranchName { get; set; } = "";
        public int Items { get; set; }
        public int Lines { get; set; }
        public int NegativeLines { get; set; }
        /// <summary>ارزش موجودی</summary>
        public decimal Value { get; set; }
    }

    public class StockResetTransferRow
    {
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public string SourceWarehouseName { get; set; } = "";
        public string DestWarehouseName { get; set; } = "";
        public decimal Value { get; set; }
    }

    public class StockResetResult
    {
        public int LinesZeroed { get; set; }
        public int TransfersClosed { get; set; }
        public List<string> AdjustmentNos { get; set; } = [];
        public int DispatchLinesCleared { get; set; }
        public bool DispatchStartDateMoved { get; set; }
    }
}
