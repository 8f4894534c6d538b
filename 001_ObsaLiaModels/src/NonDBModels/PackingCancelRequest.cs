/*
 * Carries the reason text for cancelling a packing record.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class PackingCancelRequest
    {
        public string Reason { get; set; } = "";
    }
}
