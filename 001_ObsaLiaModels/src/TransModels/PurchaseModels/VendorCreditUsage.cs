/*
 * Records one use of a vendor credit of a given usage type, pointing at TargetTrId for Amount.
 */
using System;

namespace ObsaLia.Models.TransModels.PurchaseModels
{
    public class VendorCreditUsage
    {
        public int Id { get; set; }
        public int CreditId { get; set; }
        public VendorCreditUsageType UsageType { get; set; }
        public int TargetTrId { get; set; }
        public decimal Amount { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
