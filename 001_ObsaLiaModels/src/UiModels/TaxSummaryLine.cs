/*
 * Holds one tax-rate row of a totals breakdown; TaxName defaults to "No Tax" until set.
 */
namespace ObsaLia.Models.UiModels
{
    public class TaxSummaryLine
    {
        public decimal TaxableAmount { get; set; }
        public decimal TaxAmount     { get; set; }
        public decimal TaxRate       { get; set; }
        public string  TaxName       { get; set; } = "No Tax";
    }
}
