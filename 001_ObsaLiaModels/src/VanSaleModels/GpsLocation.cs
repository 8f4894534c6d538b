namespace ObsaLia.Models.VanSaleModels
{
    /// <summary>A single GPS fix: position + accuracy in metres.</summary>
    public class GpsLocation
    {
        /// <summary>
        /// Degrees of latitude and longitude; Accuracy stays null when the device reports none.
        /// </summary>
        public double  Lat      { get; set; }
        public double  Lng      { get; set; }
        public double? Accuracy { get; set; }
    }
}
