/*
 * Summarizes one journal batch: its identifier, branch, voucher date, net debit and net credit.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class JournalBatchRow
    {
        public long TrId { get; set; }
        public int BranchId { get; set; }
        public DateTime VchDate { get; set; }
        public decimal NetDr { get; set; }
        public decimal NetCr { get; set; }
    }
}
