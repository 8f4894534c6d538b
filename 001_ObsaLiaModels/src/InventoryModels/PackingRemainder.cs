/*
 * Stores a remainder quantity for one packaging item against one build assembly, with an optional
 * last-update time.
 */
namespace ObsaLia.Models.InventoryModels
{
    public class PackingRemainder
    {
        public int Id { get; set; }
        public int BuildAssemblyId { get; set; }
        public int PackagingItemId { get; set; }
        public decimal RemainderQty { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
