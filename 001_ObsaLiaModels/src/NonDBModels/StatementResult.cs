/*
 * A party's statement as of a date: name and code, available credit, total outstanding, the open
 * items and an aging breakdown that starts as a new empty object.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class StatementResult
    {
        public string? PartyName { get; set; }
        public string? PartyCode { get; set; }
        public DateTime StatementDate { get; set; }
        public decimal AvailableCredit { get; set; }
        public decimal TotalOutstanding { get; set; }

        public List<StatementOpenItem> OpenItems { get; set; } = [];
        public AgingBucket Aging { get; set; } = new();
    }
}
