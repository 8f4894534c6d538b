/*
 * Describes a sales van: its code, name and plate, an optional driver and route, the warehouse and
 * branch it belongs to, and joined display names filled on read.
 */
namespace ObsaLia.Models.VanSaleModels
{
    public class Van
    {
        public int      Id              { get; set; }
        public string   VanCode         { get; set; } = "";
        public string   VanName         { get; set; } = "";
        public string?  VehiclePlateNo  { get; set; }
        /// <summary>
        /// DriverUserId and RouteId are nullable, so a van can exist without a driver or route;
        /// WarehouseId and BranchId are not.
        /// </summary>
        public int?     DriverUserId    { get; set; }
        public int      WarehouseId     { get; set; }
        public int?     RouteId         { get; set; }
        public int      BranchId        { get; set; }
        public bool     IsActive        { get; set; } = true;
        public int      UserIdAdd       { get; set; }

        // Read-side helpers (joined, not stored)
        public string? DriverName    { get; set; }
        public string? WarehouseName { get; set; }
        public string? RouteName     { get; set; }
        public string? BranchName    { get; set; }
    }
}
