namespace ObsaLia.Models.VanSaleModels
{
    /// <summary>
    /// One GPS fix as the driver's device recorded it. The device keeps a local
    /// queue and replays it in order once the network is back, so points carry
    /// their OWN capture time — the server never trusts (and never overwrites)
    /// the arrival time when reconstructing a live path.
    /// </summary>
    public class VanLocationPoint
    {
        /// <summary>
        /// Taken as the device sent it; the replay depends on RecordedAtMs and not on arrival
        /// order.
        /// </summary>
        public double  Lat        { get; set; }
        public double  Lng        { get; set; }
        public double? Accuracy   { get; set; }
        public double? Speed      { get; set; }
        public double? Heading    { get; set; }

        /// <summary>Milliseconds since the Unix epoch, on the device clock.</summary>
        public long    RecordedAtMs { get; set; }
    }

    /// <summary>
    /// A batch of queued points, so one request can replay a whole offline backlog.
    /// </summary>
    public class VanLocationPingRequest
    {
        public List<VanLocationPoint> Points { get; set; } = new();
    }

    /// <summary>Result of a ping — tells the device whether tracking is live.</summary>
    public class VanTrackingStatus
    {
        public int?   VanId       { get; set; }
        public string? VanName    { get; set; }
        public int?   SessionId   { get; set; }
        public bool   SessionOpen { get; set; }
        /// <summary>
        /// Number of points from the batch that the server kept.
        /// </summary>
        public int    Accepted    { get; set; }
    }
}
