/*
 * Carries a user identifier and the email address for the daily report.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class SendDailyReportRequest
    {
        public int UserId { get; set; }
        public string ToEmail { get; set; } = "";
    }
}
