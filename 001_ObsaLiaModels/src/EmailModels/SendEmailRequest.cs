namespace ObsaLia.Models.EmailModels
{
    /// <summary>
    /// A request to send an email: which RefType/RefTrId the email is about, which templates to use,
    /// who to copy, and any extra wording.
    /// </summary>
    public class SendEmailRequest
    {
        /// <summary>
        /// RefType and RefTrId identify the voucher whose content and attachment are sent.
        /// </summary>
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        public string ToEmail { get; set; } = "";
        public int? EmailTemplateId { get; set; }
        public int? AttachmentTemplateId { get; set; }

        public string? CcEmail { get; set; }
        public string? BccEmail { get; set; }
        public string? ReplyTo { get; set; }
        /// <summary>
        /// Adds the sending user as a recipient.
        /// </summary>
        public bool SendCopyToSelf { get; set; }

        /// <summary>Extra wording to include in the message.</summary>
        public string? AdditionalMessage { get; set; }

        public int UserId { get; set; }
    }
}
