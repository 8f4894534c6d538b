namespace ObsaLia.Models.VanSaleModels
{
    /// <summary>
    /// A named sales route within one branch; its customers are held in RouteCustomer rows.
    /// </summary>
    public class Route
    {
        public int    Id          { get; set; }
        public string RouteCode   { get; set; } = "";
        public string RouteName   { get; set; } = "";
        public int    BranchId    { get; set; }
        public bool   IsActive    { get; set; } = true;
        public int    UserIdAdd   { get; set; }

        // Read-side helpers (joined, not stored)
        public string? BranchName    { get; set; }
        /// <summary>
        /// Joined count of RouteCustomer rows, shown in lists and not stored.
        /// </summary>
        public int     CustomerCount { get; set; }
    }

    /// <summary>One customer on a route, in visiting order.</summary>
    public class RouteCustomer
    {
        public int    Id          { get; set; }
        public int    RouteId     { get; set; }
        public int    CustomerId  { get; set; }
        /// <summary>
        /// Sort key for the visiting sequence; the map and the driver list follow this order.
        /// </summary>
        public int    VisitOrder  { get; set; }

        // Read-side helpers (joined, not stored)
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        // Saved delivery location — the online-mode map fallback. Null until
        // the customer's location is captured in the master.
        public double? LocationLat  { get; set; }
        /// <summary>
        /// Both coordinates are null together until a location is captured, so check either before
        /// plotting.
        /// </summary>
        public double? LocationLng  { get; set; }
    }
}
