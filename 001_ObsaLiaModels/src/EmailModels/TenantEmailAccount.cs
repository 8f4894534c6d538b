/*
 * Holds the SMTP settings and sender identity used to send a tenant's mail.
 */
namespace ObsaLia.Models.EmailModels
{
    /// <summary>A tenant's own SMTP server and from-address.</summary>
    public class TenantEmailAccount
    {
        public int Id { get; set; }
        public string SmtpHost { get; set; } = "";
        /// <summary>
        /// A new account defaults to port 587 with UseSsl true.
        /// </summary>
        public int SmtpPort { get; set; } = 587;
        public string SmtpUsername { get; set; } = "";
        /// <summary>
        /// The password is nullable, while the username defaults to an empty string.
        /// </summary>
        public string? SmtpPassword { get; set; }
        public bool UseSsl { get; set; } = true;
        public string FromEmail { get; set; } = "";
        public string? FromDisplayName { get; set; }
        public string? DefaultReplyTo { get; set; }
        public bool IsActive { get; set; } = true;
    }
}
