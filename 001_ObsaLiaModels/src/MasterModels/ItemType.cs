/*
 * Names an item type, with a SortOrder for ordering type lists.
 */
namespace ObsaLia.Models.MasterModels
{
    public class ItemType
    {
        public int Id { get; set; }
        public required string TypeName { get; set; }
        public int SortOrder { get; set; }
    }
}
