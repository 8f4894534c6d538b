using ObsaLia.Models.ReportModels;

namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// درخواست ارسال مانده گردش‌های تسویه نشده برای یک طرف‌حسابِ تکی (PartyId) یا یک گروه (GroupId).
    /// </summary>
    public class SendOutstandingStatementRequest
    {
        /// <summary>
        /// Both PartyId and GroupId are nullable, so callers must set the one that fits the
        /// request.
        /// </summary>
        public int UserId { get; set; }
        public int? PartyId { get; set; }
        public int? GroupId { get; set; }
        /// <summary>فیلتر شعبه‌ها — خالی = همهٔ شعبه‌ها.</summary>
        public List<int>? BranchIds { get; set; }
        /// <summary>سمت گزارش گروهی.</summary>
        public GroupReportSide Side { get; set; } = GroupReportSide.Receivables;
        public string? CcEmail { get; set; }
        /// <summary>
        /// Defaults are taken when the object is built, in local time. A value sent in the JSON
        /// replaces them.
        /// </summary>
        public DateTime AsOfDate { get; set; } = DateTime.Today;
        /// <summary>
        /// Ages the amounts in steps of this many days. For example, with 15: 0–15, 16–30, and so
        /// on.
        /// </summary>
        public int AgingInterval { get; set; } = 15;
        public string ToEmail { get; set; } = "";
        /// <summary>تعداد اعشار نمایش مبالغ PDF.</summary>
        public int AmountDecimals { get; set; } = 2;
        /// <summary>
        /// Uses local time, not UTC.
        /// </summary>
        public DateTime GeneratedAt { get; set; } = DateTime.Now;
        /// <summary>موضوع ایمیل.</summary>
        public string? Subject { get; set; }
        /// <summary>متن داخل بدنهٔ ایمیل.</summary>
        public string? Message { get; set; }
        /// <summary>
        /// Replaces the PDF captions by key when set. Null keeps the defaults.
        /// </summary>
        public Dictionary<string, string>? Labels { get; set; }
        public bool IsRtl { get; set; }
        public string? CurrencyCode { get; set; }
        /// <summary>
        /// Sends a copy of the email to the requesting user.
        /// </summary>
        public bool SendCopyToSelf { get; set; }
    }
}
