/*
 * Carries the inputs for merging a source item into a target item, including whether the source is
 * deleted.
 */
namespace ObsaLia.Models.MasterModels
{
    public class ItemMergeRequest
    {
        public int SourceItemId { get; set; }
        public int TargetItemId { get; set; }
        public bool DeleteSource { get; set; }
        public int UserId { get; set; }
    }
}
