/*
 * Carries the new estimate status and the identifier of a user.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class SetEstimateStatusRequest
    {
        public EstimateStatus Status { get; set; }
        public int UserId { get; set; }
    }
}
