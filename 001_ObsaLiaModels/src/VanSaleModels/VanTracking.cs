
namespace ObsaLia.Models.VanSaleModels
{
    // ── Live map (one marker per van) ───────────────────────────────────────

    public class VanMonitorRow
    {
        /// <summary>
        /// One marker row on the live map; the session and position fields stay null when the van
        /// has no session or fix.
        /// </summary>
        public int     VanId          { get; set; }
        public string  VanCode        { get; set; } = "";
        public string  VanName        { get; set; } = "";
        public string? VehiclePlateNo { get; set; }
        public string? DriverName     { get; set; }
        public string? BranchName     { get; set; }
        public int?    RouteId        { get; set; }
        public string? RouteName      { get; set; }

        public int?      SessionId     { get; set; }
        public int?      SessionStatus { get; set; }
        public DateTime? BusinessDate  { get; set; }
        public DateTime? OpenedAt      { get; set; }
        public DateTime? ClosedAt      { get; set; }

        public double?   Lat     { get; set; }
        public double?   Lng     { get; set; }
        public double?   Accuracy { get; set; }
        public double?   Speed   { get; set; }
        public double?   Heading { get; set; }
        /// <summary>
        /// Time of the latest fix; the "Signal lost" status is judged from its age.
        /// </summary>
        public DateTime? LastSeenAt { get; set; }

        /// <summary>NotStarted | Moving | Idle | Signal lost | Closed.</summary>
        public string  Status { get; set; } = "NotStarted";

        public int     InvoiceCount   { get; set; }
        public decimal SalesAmount    { get; set; }
        public decimal ReceivedAmount { get; set; }
        public int     CustomersVisited { get; set; }
        /// <summary>
        /// Customer count on the route, the denominator for CustomersVisited.
        /// </summary>
        public int     RouteCustomers   { get; set; }
    }

    // ── Route replay ────────────────────────────────────────────────────────

    public class VanTrackPoint
    {
        /// <summary>
        /// Device capture time, so sorting by it restores the driving order.
        /// </summary>
        public DateTime RecordedAt { get; set; }
        public double   Lat        { get; set; }
        public double   Lng        { get; set; }
        public double?  Accuracy   { get; set; }
        public double?  Speed      { get; set; }
    }

    /// <summary>A period the van is stationary but its tracking is still alive.</summary>
    public class VanStop
    {
        public DateTime From    { get; set; }
        public DateTime To      { get; set; }
        public double   Lat     { get; set; }
        public double   Lng     { get; set; }
        /// <summary>
        /// Whole minutes between From and To.
        /// </summary>
        public int      Minutes { get; set; }
    }

    /// <summary>A customer on the selected van's route, with what happened there.</summary>
    public class VanMonitorCustomer
    {
        public int    Id    { get; set; }
        public string? Code { get; set; }
        public string Name  { get; set; } = "";
        public double Lat   { get; set; }
        public double Lng   { get; set; }

        /// <summary>Seeded onto the route as a delivery stop.</summary>
        public bool OnRoute    { get; set; }
        /// <summary>1-based index in the route list, like the dialog's “Stop”.</summary>
        public int? VisitOrder { get; set; }

        /// <summary>
        /// Visited and the amounts come from the documents raised against this customer.
        /// </summary>
        public bool    Visited        { get; set; }
        public decimal SalesAmount    { get; set; }
        public decimal ReceivedAmount { get; set; }
    }

    /// <summary>A document raised against a customer (sales invoice or collection).</summary>
    public class VanMonitorDocument
    {
        public int       Id         { get; set; }
        public string?   FullVchNo  { get; set; }
        public DateTime  CreatedAt  { get; set; }
        public int?      CustomerId { get; set; }
        public string?   CustomerName { get; set; }
        /// <summary>
        /// The invoice total or the collection amount, depending on RefType.
        /// </summary>
        public decimal   Amount     { get; set; }
        /// <summary>Sales or Collection.</summary>
        public string    RefType    { get; set; } = "";
    }

    /// <summary>
    /// Everything the replay screen needs for one van and session in a single response.
    /// </summary>
    public class VanTrackDetail
    {
        public VanMonitorRow              Van        { get; set; } = new();
        public List<VanTrackPoint>        Points     { get; set; } = new();
        public List<VanStop>              Stops      { get; set; } = new();
        public List<VanMonitorCustomer>   Customers  { get; set; } = new();
        public List<VanMonitorDocument>   Documents  { get; set; } = new();

        // Mileage in km — straight-line, from the time-ordered points.
        public double DistanceKm      { get; set; }
        public int    MovingMinutes   { get; set; }
        public int    StoppedMinutes  { get; set; }

        // Start / close positions — shown on the timeline as they're captured.
        public double? OpenLat  { get; set; }
        public double? OpenLng  { get; set; }
        public double? CloseLat { get; set; }
        public double? CloseLng { get; set; }
    }
}
