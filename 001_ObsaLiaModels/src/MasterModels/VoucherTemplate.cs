using System;

namespace ObsaLia.Models.MasterModels
{
    /// <summary>
    /// Voucher Template — named HTML/CSS print layout assigned to one voucher type.
    /// Many templates per voucher type allowed; one marked IsDefault is used silently
    /// when printing without showing the template picker.
    /// </summary>
    public class VoucherTemplate
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public required string Name { get; set; }
        public string HtmlContent { get; set; } = "";
        /// <summary>
        /// PageSize and Orientation are free strings, defaulting to "A4" and "Portrait".
        /// </summary>
        public string PageSize { get; set; } = "A4";
        public string Orientation { get; set; } = "Portrait";
        public bool IsDefault { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // ── UI display fields ──
        public string VoucherTypeName { get; set; }
        public string VoucherTypeCode { get; set; }
    }
}
