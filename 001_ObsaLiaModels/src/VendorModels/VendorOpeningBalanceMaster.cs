/*
 * Represents a vendor opening-balance voucher: its voucher numbering, date, branch, vendor and
 * currency, the amount and how much of it is paid, a payment status and record status, notes and
 * audit fields, plus joined display names.
 */
namespace ObsaLia.Models.VendorModels
{
    public class VendorOpeningBalanceMaster
    {
        public int           Id             { get; set; }
        public int           VchTypeId      { get; set; }
        public int           VchNo          { get; set; }
        public string        FullVchNo      { get; set; } = "";
        public DateTime      VchDateTime    { get; set; }
        public int           BranchId       { get; set; }
        public int           VendorId       { get; set; }
        public int           CurrencyId     { get; set; }
        public decimal       Amount         { get; set; }
        /// <summary>
        /// ExchangeRate starts at 1 rather than 0 when not set.
        /// </summary>
        public decimal       ExchangeRate   { get; set; } = 1m;
        public decimal       AmountPaid     { get; set; }
        /// <summary>
        /// Computed on each read, not stored: for Amount 500 and AmountPaid 200 it gives 300; it
        /// goes negative if AmountPaid exceeds Amount.
        /// </summary>
        public decimal       RemainingAmount => Amount - AmountPaid;
        /// <summary>
        /// New records start as UnPaid.
        /// </summary>
        public PaymentStatus PaymentStatus  { get; set; } = PaymentStatus.UnPaid;
        public int           Status         { get; set; } = 1;
        public string?       CancelReason   { get; set; }
        public string?       Note           { get; set; }
        public int           UserIdAdd      { get; set; }
        public int?          UserIdModify   { get; set; }
        public DateTime      CreatedAt      { get; set; }
        public DateTime?     UpdatedAt      { get; set; }

        public string? BranchName  { get; set; }
        public string? VendorName  { get; set; }
        public string? VendorCode  { get; set; }
        public string? CurrencyCode { get; set; }
    }
}
