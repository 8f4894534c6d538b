/*
 * Defines the shapes for merging one warehouse into another. The request names the source and
 * target, whether to delete the source, and the user. The summary reports per-table row counts,
 * blockers and warnings, and whether the merge and the source deletion took place.
 */
namespace ObsaLia.Models.MasterModels
{
    public class WarehouseMergeRequest
    {
        public int SourceWarehouseId { get; set; }
        public int TargetWarehouseId { get; set; }
        public bool DeleteSource { get; set; }
        public int UserId { get; set; }
    }

    public class WarehouseMergeTableCount
    {
        public string Table { get; set; } = "";
        public string Column { get; set; } = "";
        public int Rows { get; set; }
    }

    public class WarehouseMergeSummary
    {
        public string SourceName { get; set; } = "";
        public string TargetName { get; set; } = "";
        public string BranchName { get; set; } = "";
        /// <summary>
        /// Adds Rows across all entries in Tables, giving 0 when the list is empty.
        /// </summary>
        public int TotalRows => Tables.Sum(t => t.Rows);
        /// <summary>
        /// True only when Blockers is empty, however many warnings are listed.
        /// </summary>
        public bool CanMerge => !Blockers.Any();
        public bool Merged { get; set; }
        public bool SourceDeleted { get; set; }
        public List<WarehouseMergeTableCount> Tables { get; set; } = new();
        public List<string> Blockers { get; set; } = new();
        public List<string> Warnings { get; set; } = new();
    }
}
