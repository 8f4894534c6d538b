namespace ObsaLia.Models.UiModels
{
    public class TransactionListFilter
    {
        /// <summary>
        /// Null means no branch filter, which is different from an empty list.
        /// </summary>
        public List<int>? BranchIds { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? Status { get; set; }
        public string? SearchText { get; set; }
        /// <summary>
        /// Defaults to 100 rows when a caller builds the filter directly; Latest and LastDays set
        /// it themselves.
        /// </summary>
        public int? Limit { get; set; } = 100;
        public int? WarehouseId { get; set; }

        /// <summary>
        /// Optional client / customer / vendor filter. Stock registers read
        /// this as the customer/vendor id; most other lists ignore it.
        /// </summary>
        public int? ClientId { get; set; }

        // Used by dashboard modules (Collections, Van Deliveries) to filter by pay mode.
        public int? PayModeId { get; set; }

        // Default window, agreed in transaction-lists-website.md §0.2 #2: an
        // empty-state filter used to resend the server's own 30-day window, so
        // the caption read "No filters" while the table hid old transactions.
        // Every caller now states its window explicitly — this is the single
        // place it is agreed.
        public const int DefaultDays  = 30;
        /// <summary>
        /// Row count used by Latest() when none is given.
        /// </summary>
        public const int DefaultCount = 50;

        /// <summary>"The latest N" — no date borders at all. N is the returned
        /// row count, the left column's wording reversed.</summary>
        public static TransactionListFilter Latest(int count = DefaultCount) =>
            new TransactionListFilter { Limit = count };

        /// <summary>The last <paramref name="days"/> days inclusive of TODAY
        /// (29 + today for the 30-day default) to end-of-day-23:59:59 so a
        /// *Native-mode server-local row on today's date stays inside the
        /// bound regardless of the client's UTC offset. Chosen over conversion
        /// at translate time — see transaction-lists-website.md §0.2 #1.</summary>
        public static TransactionListFilter LastDays(int days = DefaultDays) =>
            new TransactionListFilter
            {
                FromDate = DateTime.Today.AddDays(-(days - 1)),
                ToDate   = EndOfDay(DateTime.Today),
                Limit    = null
            };

        /// <summary>
        /// The last whole second of the date. For example, any time on a day gives that day at
        /// 23:59:59, while the time part of the input is dropped.
        /// </summary>
        public static DateTime EndOfDay(DateTime date)
            => date.Date.AddDays(1).AddSeconds(-1);
    }
}
