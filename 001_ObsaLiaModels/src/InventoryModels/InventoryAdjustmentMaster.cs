/*
 * Holds an inventory adjustment header with its lines, along with the request, result and status
 * shapes for inventory cost reposting and cost adjustment. An adjustment starts with Reason
 * Recount and Status Draft and carries an account override id. InventoryCostRepostRequest and
 * CostAdjustmentRequest each take a user id, a Commit flag and an optional date.
 * InventoryCostRepostResult reports counters, a total adjustment and a list of corrections, each
 * comparing a posted amount with an expected one. CostAdjustmentStatus reports whether triggers
 * are installed and lists the pending queued items.
 */
using ObsaLia.Models;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryAdjustmentMaster
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int WarehouseId { get; set; }
        public InventoryAdjustmentReason Reason { get; set; } = InventoryAdjustmentReason.Recount;
        public InventoryAdjustmentStatus Status { get; set; } = InventoryAdjustmentStatus.Draft;
        public string? Note { get; set; }
        public string? CancelReason { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// A non-nullable int, so it is 0 on a new instance until assigned;
        /// AccIdInventoryAdjustmentOverrideName is its display name.
        /// </summary>
        public int AccIdInventoryAdjustmentOverride { get; set; }

        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? AccIdInventoryAdjustmentOverrideName { get; set; }

        public List<InventoryAdjustmentDetail> Details { get; set; } = new();
    }

    public class InventoryCostRepostRequest
    {
        public int UserId { get; set; }
        public bool Commit { get; set; }
        public DateTime? PostingDate { get; set; }
    }

    public class InventoryCostRepostResult
    {
        public bool Committed { get; set; }
        public int StockRowsScanned { get; set; }
        public int StockRowsRecosted { get; set; }
        public int CancelledDocumentsReversed { get; set; }
        public int OrphanBalanceRowsRemoved { get; set; }
        public int GoodsReceiptsReposted { get; set; }
        public int BillsReposted { get; set; }
        public int DocumentsCorrected { get; set; }
        public decimal TotalInventoryAdjustment { get; set; }
        /// <summary>
        /// Corrections and Notes start as empty lists, so they can be appended to without a null
        /// check.
        /// </summary>
        public List<InventoryCostCorrection> Corrections { get; set; } = new();
        public List<string> Notes { get; set; } = new();
    }

    public class CostAdjustmentRequest
    {
        public int UserId { get; set; }
        public bool Commit { get; set; }
        public DateTime? FromDate { get; set; }
    }

    public class CostAdjustmentQueueRow
    {
        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime QueuedAt { get; set; }
    }

    public class CostAdjustmentStatus
    {
        public bool TriggersInstalled { get; set; }
        public List<CostAdjustmentQueueRow> Pending { get; set; } = new();
    }

    public class InventoryCostCorrection
    {
        public int RefTrId { get; set; }
        public string? DocumentNo { get; set; }
        public string RefType { get; set; } = "";
        public string? ItemName { get; set; }
        public string? BranchName { get; set; }
        public DateTime TranDate { get; set; }
        public decimal PostedAmount { get; set; }
        public decimal ExpectedAmount { get; set; }
        /// <summary>
        /// ExpectedAmount minus PostedAmount, so the value is positive when less was posted than
        /// expected. A posted amount of 120 against an expected 150 gives 30; 150 against 120 gives
        /// -30.
        /// </summary>
        public decimal Adjustment => ExpectedAmount - PostedAmount;
        public string? CounterAccount { get; set; }
    }
}
