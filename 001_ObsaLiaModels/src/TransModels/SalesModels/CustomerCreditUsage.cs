/*
 * Records one use of a credit: the credit id, the kind of use, the target transaction id and the
 * amount.
 */
using System;

namespace ObsaLia.Models.TransModels.SalesModels;

public class CustomerCreditUsage
{
        public int Id { get; set; }

        public int CreditId { get; set; }

        public CreditUsageType UsageType { get; set; }

        public int TargetTrId { get; set; }

        public decimal Amount { get; set; }

        public DateTime CreatedAt { get; set; }
}
