namespace ObsaLia.Models.UiModels
{
    /// <summary>
    /// Header totals for a document, together with a per-rate tax breakdown.
    /// </summary>
    public class UiTotalsSummary
    {
        public decimal TotalGrossAmount { get; set; }

        /// <summary>Sum of per-line discount amounts (off-invoice).</summary>
        public decimal TotalLineDiscounts { get; set; }

        /// <summary>The document discount in money terms (on the goods
        /// subtotal), or the flat amount.</summary>
        public decimal DocumentDiscountAmount { get; set; }

        /// <summary>
        /// Meant to be line discounts plus the document discount.
        /// </summary>
        public decimal TotalDiscountAmount { get; set; }

        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        /// <summary>
        /// Taxable amount plus tax plus RoundOffAmount; the round-off may be negative.
        /// </summary>
        public decimal GrandTotal { get; set; }

        /// <summary>Tax breakdown grouped by TaxRate — one row per distinct
        /// rate; 0% rows included (website final-review UI-totals.md #4,
        /// discount-behaviour.md Phase 8). Rates are exact values (set by
        /// LoadTaxTable), so exact-decimal grouping is sound.</summary>
        public List<TaxSummaryLine> TaxBreakdown { get; set; } = new();
    }
}
