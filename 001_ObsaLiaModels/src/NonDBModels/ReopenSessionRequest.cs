/*
 * Carries a user identifier and a reason for reopening a session.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ReopenSessionRequest
    {
        public int UserId { get; set; }
        public string Reason { get; set; } = "";
    }
}
