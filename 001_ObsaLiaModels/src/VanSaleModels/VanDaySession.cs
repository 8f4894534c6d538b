
/*
 * Records one van's working day from opening to closing: who opened and closed it and where, as
 * optional GPS coordinates with accuracy, the expected and collected cash and their variance, and
 * reopen bookkeeping.
 */
namespace ObsaLia.Models.VanSaleModels
{
    public class VanDaySession
    {
        public int        Id                { get; set; }
        public int        VanId             { get; set; }
        public DateTime   BusinessDate      { get; set; }   // date only
        public DateTime   OpenedAt          { get; set; }
        public int        OpenedByUserId    { get; set; }
        public double?    OpenLat           { get; set; }
        public double?    OpenLng           { get; set; }
        public double?    OpenAccuracy      { get; set; }
        public DateTime?  ClosedAt          { get; set; }
        public int?       ClosedByUserId    { get; set; }
        public double?    CloseLat          { get; set; }
        public double?    CloseLng          { get; set; }
        public double?    CloseAccuracy     { get; set; }
        /// <summary>
        /// CashExpected is non-nullable, while CashCollected and CashVariance are nullable and may
        /// be absent.
        /// </summary>
        public decimal    CashExpected      { get; set; }
        public decimal?   CashCollected     { get; set; }
        public decimal?   CashVariance      { get; set; }
        public string?    Note              { get; set; }
        /// <summary>
        /// ReopenCount counts reopenings; only the latest reopen's reason, user and time are kept.
        /// </summary>
        public int        ReopenCount       { get; set; }
        public string?    LastReopenReason  { get; set; }
        public int?       LastReopenedByUserId { get; set; }
        public DateTime?  LastReopenedAt    { get; set; }
        public int        Status            { get; set; } = 1;
    }
}
