/*
 * Carries the client and user identifiers for emailing a statement.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class SendStatementEmailRequest
    {
        public int ClientId { get; set; }
        public int UserId { get; set; }
    }
}
