/*
 * Holds a vendor credit balance: the vendor, the type and id of the document that raised it, the
 * original amount, the amount still left, and display names.
 */
using System;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorCredit 
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public VendorCreditSourceType SourceType { get; set; }
        public int SourceTrId { get; set; }
        public decimal Amount { get; set; }
        public decimal RemainingAmount { get; set; }
        public DateTime CreatedAt { get; set; }
        public string? VendorName { get; set; }
        public string? SourceVchNo { get; set; }
    }
}
