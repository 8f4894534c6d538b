/*
 * One journal line with its date, account identifier, number and name, debit and credit amounts,
 * narration, and an item identifier and name that may be absent.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class JournalEntryRow
    {
        public long Id { get; set; }
        public DateTime TranDate { get; set; }
        public int AccId { get; set; }
        public string AccNumber { get; set; } = "";
        public string AccName { get; set; } = "";
        public decimal DrAmount { get; set; }
        public decimal CrAmount { get; set; }
        public string? Narration { get; set; }
        public int? ItemId { get; set; }
        public string? ItemName { get; set; }
    }
}
