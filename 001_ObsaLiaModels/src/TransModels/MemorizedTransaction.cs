using ObsaLia.Models.UserModels;
using System.Globalization;

namespace ObsaLia.Models.TransModels
{
    /// <summary>
    /// A reusable transaction template (memorized-transactions.md §1/§M3,
    /// website memorized-transactions.md #12/§3).
    ///
    /// Non-recurring templates are pure templates: PayloadJson is a complete
    /// save payload for doc/{DocType}/save and Use = deserialize + normal
    /// save (stock, payment logic and permissions run exactly as for a
    /// hand-made document).
    ///
    /// Scheduled templates (IsScheduled) are reminders: PayloadJson is a
    /// display snapshot only, the amount is user-entered (DisplayAmount) and
    /// Use prefills the matching generic register — nothing is auto-saved,
    /// and the controllers keep their #417-#446 guards regardless.
    /// </summary>
    public class MemorizedTransaction
    {
        /// <summary>
        /// Template row; PayloadJson is read differently depending on IsScheduled.
        /// </summary>
        public int                 Id                { get; set; }
        public string              Name              { get; set; } = "";
        public MemorizedDocType    DocType           { get; set; }
        public int?                BranchId          { get; set; }
        public int?                PartyId           { get; set; }
        /// <summary>Memorized display amount — NOT guaranteed to equal the
        /// payload's computed total (amounts may change at Use).</summary>
        public decimal             DisplayAmount     { get; set; }
        public string?             Notes             { get; set; }
        /// <summary>Serialized save payload; placeholders are substituted at
        /// Use time before deserializing into the request DTO.</summary>
        public string              PayloadJson       { get; set; } = "";

        // ── Schedule (memorized-scheduling.md) ───────────────────────────
        public bool                IsScheduled       { get; set; }
        public MemorizedFrequency? Frequency         { get; set; }
        public int?                DayOfWeek         { get; set; }
        public int?                DayOfMonth        { get; set; }
        /// <summary>
        /// Defaults to 1, every period. A value of 2 with a monthly frequency means every other
        /// month.
        /// </summary>
        public int                 IntervalCount     { get; set; } = 1;
        public DateTime?           StartDate         { get; set; }
        public DateTime?           EndDate           { get; set; }
        /// <summary>
        /// Null means no occurrence cap. OccurrencesDone is checked against it when set.
        /// </summary>
        public int?                MaxOccurrences    { get; set; }
        public int                 OccurrencesDone   { get; set; }
        /// <summary>
        /// The next occurrence to act on, moved forward as runs are recorded.
        /// </summary>
        public DateTime?           NextDueDate       { get; set; }
        /// <summary>Auto-create lead time in days (0 = due date).</summary>
        public int                 RemindDaysBefore  { get; set; }
        public bool                IsActive          { get; set; } = true;
        public DateTime?           LastUsedAt        { get; set; }
        public int                 UserIdAdd         { get; set; }
        public int?                UserIdModify      { get; set; }
        public DateTime            CreatedAt         { get; set; }
        public DateTime?           UpdatedAt         { get; set; }

        // ── Read-side helpers (joined, not stored) ───────────────────────
        public string? BranchName       { get; set; }
        public string? PartyName        { get; set; }
        public string? CreatedByName    { get; set; }
        /// <summary>Count of Overdue runs — drives the memorized-today banner;
        /// controller-computed, zero for non-schedule rows.</summary>
        public int     OverdueCount     { get; set; }

        /// <summary>
        /// Computed on read from DocType and the schedule fields, never stored.
        /// </summary>
        public string  DocTypeName      => DocTypeDisplay(DocType);
        public string  ScheduleText     => MemorizedSchedule.Describe(this);

        /// <summary>
        /// Text for display, with a space in "Journal Voucher". It must not be used as a RefType;
        /// RefTypeOf gives that.
        /// </summary>
        public static string DocTypeDisplay(MemorizedDocType type) => type switch
        {
            MemorizedDocType.Invoice        => "Invoice",
            MemorizedDocType.Bill           => "Bill",
            MemorizedDocType.JournalVoucher => "Journal Voucher",
            MemorizedDocType.Expense        => "Expense",
            _                               => type.ToString()
        };

        /// <summary>Transaction RefType string used to open a generic-register
        /// prefill for scheduled templates.</summary>
        public static string RefTypeOf(MemorizedDocType type) => type switch
        {
            MemorizedDocType.Invoice        => "Invoice",
            MemorizedDocType.Bill           => "Bill",
            MemorizedDocType.JournalVoucher => "JournalVoucher",
            MemorizedDocType.Expense        => "Expense",
            _                               => type.ToString()
        };

        /// <summary>
        /// Any doc type not listed here maps to Expense, so a new type would be checked against
        /// Expense rights until it is added.
        /// </summary>
        public static AppActivity ActivityOf(MemorizedDocType type) => type switch
        {
            MemorizedDocType.Invoice        => AppActivity.Invoice,
            MemorizedDocType.Bill           => AppActivity.Bill,
            MemorizedDocType.JournalVoucher => AppActivity.JournalVoucher,
            _                               => AppActivity.Expense
        };

        /// <summary>Client route for "Use" — non-recurring templates open the
        /// normal new/edit page in memorized mode.</summary>
        public static string UseRoute(MemorizedDocType type, int id, DateTime? dueDate) =>
            (type switch
            {
                MemorizedDocType.Invoice        => $"/customer/invoices/memorized/{id}",
                MemorizedDocType.Bill           => $"/vendor/bills/memorized/{id}",
                MemorizedDocType.JournalVoucher => $"/financial/journalvouchers/memorized/{id}",
                _                               => $"/financial/expenses/memorized/{id}"
            })
            + (dueDate.HasValue ? $"?due={dueDate.Value:yyyy-MM-dd}" : "");
    }

    /// <summary>
    /// One created-document record for a schedule (memorized-scheduling.md
    /// #449): the idempotency ledger — (memorized_id, due_date) UNIQUE.
    /// </summary>
    public class MemorizedTransactionRun
    {
        /// <summary>
        /// The unique key on (memorized_id, due_date) lets a due date be recorded only once, so
        /// retrying a run cannot create a duplicate.
        /// </summary>
        public int                   Id                      { get; set; }
        public int                   MemorizedTransactionId  { get; set; }
        /// <summary>
        /// Status says whether the run created a document or was skipped. RefType and RefTrId point
        /// at the document when there is one.
        /// </summary>
        public DateTime?             DueDate                 { get; set; }
        public MemorizedRunStatus    Status                  { get; set; }
        public string?               RefType                 { get; set; }
        public int?                  RefTrId                 { get; set; }
        public string?               Note                    { get; set; }
        public int                   UserId                  { get; set; }
        public DateTime              CreatedAt               { get; set; }

        /// <summary>Joined reference doc number (e.g. DOC/2605-15).</summary>
        public string? RefVchNo { get; set; }
        /// <summary>Joined username for the history panel.</summary>
        public string? UserName { get; set; }
    }

    /// <summary>
    /// Request body for skipping one occurrence with a reason note — the
    /// history then shows who skipped which scheduled transaction when. The
    /// DueDate is the occurrence's own due date (not a calendar "today"), so
    /// a missed-but-unsaved occurrence actually writes the tombstone the
    /// list says it will.
    /// </summary>
    public class MemorizedSkipRequest
    {
        /// <summary>
        /// The due date of the occurrence being skipped, which becomes its ledger key.
        /// </summary>
        public DateTime DueDate { get; set; }
        public string?  Note    { get; set; }
    }

    /// <summary>memorized-reminders.md #457 — reminder settings + status.</summary>
    public class MemorizedReminderSetting
    {
        public bool      EmailEnabled  { get; set; }
        /// <summary>Comma/semicolon list; blank ⇒ the logged-in user's email.</summary>
        public string?   Recipients    { get; set; }
        /// <summary>Client clock offset (Date.getTimezoneOffset() convention) —
        /// the hourly job runs on the server clock, so this anchors "08:00".
        /// Value-less settings write 0, so each save refreshes it from the
        /// user's own browser clock.</summary>
        public int       UtcOffsetMinutes { get; set; }
        /// <summary>
        /// Local hour for sending, 0–23, taken relative to UtcOffsetMinutes.
        /// </summary>
        public int       SendHour      { get; set; } = 8;
        public DateTime? LastSentAt    { get; set; }
        public string?   LastError     { get; set; }
        public int?      UserIdModify  { get; set; }
        public DateTime? UpdatedAt     { get; set; }
    }

    /// <summary>
    /// Name placeholders substituted from the occurrence's due date at Use
    /// time (memorized-transactions.md §D3). Formatting is culture-invariant,
    /// month names included.
    /// </summary>
    public static class MemorizedPlaceholders
    {
        /// <summary>
        /// Texts without '{' are returned as they are, which covers null and empty too. Matching
        /// ignores case, so {monthname} is also replaced.
        /// </summary>
        public static string Apply(string text, DateTime date)
        {
            // Skips the six scans when no placeholder can be present.
            if (string.IsNullOrEmpty(text) || !text.Contains('{')) return text;
            var culture   = CultureInfo.InvariantCulture;
            // AddMonths handles the year rollover. For a January date this gives December of the
            // prior year, so {PrevMonthYear} is year − 1 while {Year} is unchanged.
            var prevMonth = date.AddMonths(-1);
            // Every token includes its braces, so none is a substring of another and the order
            // does not matter. For a March date, {Month} gives "03" and {MonthName} gives "March".
            return text
                .Replace("{MonthName}",     date.ToString("MMMM", culture),   StringComparison.OrdinalIgnoreCase)
                .Replace("{PrevMonthName}", prevMonth.ToString("MMMM", culture), StringComparison.OrdinalIgnoreCase)
                .Replace("{PrevMonthYear}", prevMonth.Year.ToString(culture),    StringComparison.OrdinalIgnoreCase)
                .Replace("{Month}",         date.Month.ToString("00", culture),   StringComparison.OrdinalIgnoreCase)
                .Replace("{Year}",          date.Year.ToString(culture),          StringComparison.OrdinalIgnoreCase)
                .Replace("{Date}",          date.ToString("dd/MM/yyyy", culture), StringComparison.OrdinalIgnoreCase);
        }
    }
}
