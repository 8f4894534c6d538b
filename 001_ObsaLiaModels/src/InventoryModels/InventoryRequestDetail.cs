/*
 * One numbered line of an inventory request: the item, its unit and the requested quantity, with
 * display name and codes alongside.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.InventoryModels
{
    public class InventoryRequestDetail
    {
        public int Id { get; set; }
        public int RequestId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public int UnitId { get; set; }
        public decimal RequestedQty { get; set; }

        public string? ItemName { get; set; }
        public string? ItemCode { get; set; }
        public string? UnitCode { get; set; }
    }
}
