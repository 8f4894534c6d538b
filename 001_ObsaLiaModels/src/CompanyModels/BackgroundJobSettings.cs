using System.ComponentModel.DataAnnotations;

namespace ObsaLia.Models.CompanyModels
{
    /// <summary>
    /// Tunables for the recurring background jobs.
    /// </summary>
    public class BackgroundJobSettings
    {
        /// <summary>Minimum and maximum interval (minutes) an operator can pick.</summary>
        public const int MinIntervalMinutes = 1;
        /// <summary>
        /// 1440 minutes is one day; the picked interval is meant to lie between MinIntervalMinutes
        /// and this bound.
        /// </summary>
        public const int MaxIntervalMinutes = 1440; // 1 day

        /// <summary>Default when no row exists or the stored value is invalid.</summary>
        public const int DefaultIntervalMinutes = 15;

        /// <summary>SystemSetting row key.</summary>
        public const string IntervalKey = "BackgroundJobs.IntervalMinutes";

        /// <summary>Minutes between consecutive background-job runs.</summary>
        public int IntervalMinutes { get; set; } = DefaultIntervalMinutes;

        /// <summary>When this row was last written (UTC). Null when no admin
        /// has saved yet.</summary>
        public DateTime? UpdatedAt { get; set; }

        /// <summary>Display name of the operator who last saved.</summary>
        public string? UpdatedByName { get; set; }
    }
}
