/*
 * Defines the shapes for moving a warehouse to another branch. The request names the warehouse,
 * the target branch and the user. The summary reports per-table row counts, journal rows, blockers
 * and warnings, and whether the move took place.
 */
namespace ObsaLia.Models.MasterModels
{
    public class WarehouseBranchMoveRequest
    {
        public int WarehouseId { get; set; }
        public int TargetBranchId { get; set; }
        public int UserId { get; set; }
    }

    public class WarehouseBranchMoveTableCount
    {
        public string Table { get; set; } = "";
        public string Column { get; set; } = "";
        public int Rows { get; set; }
    }

    public class WarehouseBranchMoveSummary
    {
        public string WarehouseName { get; set; } = "";
        public string SourceBranchName { get; set; } = "";
        public string TargetBranchName { get; set; } = "";
        public int JournalRows { get; set; }
        /// <summary>
        /// Sums Rows over Tables only and leaves JournalRows out; tables with 3 and 5 rows give 8.
        /// </summary>
        public int TotalRows => Tables.Sum(t => t.Rows);
        /// <summary>
        /// True exactly when Blockers is empty; Warnings have no effect on it.
        /// </summary>
        public bool CanMove => !Blockers.Any();
        public bool Moved { get; set; }
        public List<WarehouseBranchMoveTableCount> Tables { get; set; } = new();
        public List<string> Blockers { get; set; } = new();
        public List<string> Warnings { get; set; } = new();
    }
}
