/*
 * Holds an email subject and body template that belongs to one VchTypeId.
 */
namespace ObsaLia.Models.EmailModels
{
    /// <summary>An editable email subject and HTML body for a voucher type.</summary>
    public class EmailTemplate
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public string Name { get; set; } = "";
        public string Subject { get; set; } = "";
        public string BodyHtml { get; set; } = "";
        public string? DefaultCc { get; set; }
        public string? DefaultBcc { get; set; }
        /// <summary>
        /// Nothing in this class stops two templates of the same VchTypeId from both being marked
        /// default.
        /// </summary>
        public bool IsDefault { get; set; }
        /// <summary>
        /// A new template starts out active.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
