/*
 * Allocates part of a vendor payment to a bill or an opening balance, with an optional write-off
 * and display values for the bill.
 */
using System;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorPaymentDetail
    {
        public int Id { get; set; }
        public int PaymentId { get; set; }

        public int? BillId { get; set; }
        public int? OpeningBalanceId { get; set; }

        public decimal PayAmount { get; set; }
        /// <summary>
        /// The write-off is kept apart from PayAmount on each allocation.
        /// </summary>
        public decimal WriteOffAmount { get; set; }

        // Display helpers
        public string? BillFullVchNo { get; set; }
        public DateTime? BillDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal BillAmount { get; set; }
    }
}
