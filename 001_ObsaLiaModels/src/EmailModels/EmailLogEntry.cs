/*
 * Holds one logged send attempt, tied to a voucher by the RefType and RefTrId pair.
 */
namespace ObsaLia.Models.EmailModels
{
    /// <summary>A logged email send attempt, successful or not.</summary>
    public class EmailLogEntry
    {
        public int Id { get; set; }
        /// <summary>
        /// RefType is nullable here, whereas SendEmailRequest defaults it to an empty string.
        /// </summary>
        public string? RefType { get; set; }
        public int RefTrId { get; set; }
        public string? ToEmail { get; set; }
        public string? CcEmail { get; set; }
        public string? BccEmail { get; set; }
        public string? Subject { get; set; }
        public int? EmailTemplateId { get; set; }
        public int? AttachmentTemplateId { get; set; }
        /// <summary>
        /// Status is a plain int; no enum for its values is declared in this class.
        /// </summary>
        public int Status { get; set; }
        public string? ErrorMessage { get; set; }
        public int SentByUserId { get; set; }
        public DateTime SentAt { get; set; }

        public string? SentByUserName { get; set; }
    }
}
