namespace ObsaLia.Models.MasterModels
{
    /// <summary>
    /// Subscription package: limits, module switches and per-unit prices beyond the included
    /// limits.
    /// </summary>
    public class SubscriptionPlan
    {
        public int Id { get; set; }
        public string PlanName { get; set; }
        /// <summary>
        /// Branch and user limits are non-nullable, so they always have a cap, unlike vans and
        /// employees.
        /// </summary>
        public int MaxBranchLimit { get; set; }
        public int MaxUserLimit { get; set; }
        public decimal Price { get; set; }
        public SubscriptionBillingCycle BillingCycle { get; set; }

        // ── Module access ─────────────────────────────────────────────────────
        public bool EnablePos { get; set; }
        public bool EnableFixedAssets { get; set; }
        public bool EnablePayroll { get; set; }

        // ── Metered line-item pricing ─────────────────────────────────────────
        public decimal ExtraBranchPrice { get; set; }
        public decimal ExtraUserPrice { get; set; }

        // Metered like MaxBranchLimit/MaxUserLimit, each with its own per-unit price.
        // NULL = unlimited on the package itself (no extra charge).
        public int? MaxVanLimit      { get; set; }
        public int? MaxEmployeeLimit { get; set; }
        /// <summary>
        /// Charged per unit above the max limit; unused when that limit is null.
        /// </summary>
        public decimal ExtraVanPrice      { get; set; }
        public decimal ExtraEmployeePrice { get; set; }
    }
}
