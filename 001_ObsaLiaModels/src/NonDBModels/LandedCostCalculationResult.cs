using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// نتیجه محاسبه توزیع هزینه جانبی برای یک هدر خرید.
    /// </summary>
    public class LandedCostCalculationResult
    {
        public List<LandedCostAllocationDetail> Details { get; set; } = [];
        /// <summary>
        /// The sum of the allocated amounts in Details. Keep it equal to them when details change.
        /// </summary>
        public decimal TotalAllocated { get; set; }
    }
}
