/*
 * Holds one line of a journal voucher, ordered by LineNo and linked by JournalVoucherId. It names
 * an account, an optional client and its narration, and can carry the loaded Account object for
 * editing.
 */
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class JournalVoucherDetail
    {
        public int Id { get; set; }
        public int JournalVoucherId { get; set; }
        public int LineNo { get; set; }
        public int AccId { get; set; }
        /// <summary>
        /// Debit and credit sit in separate fields, so a line can hold either side.
        /// </summary>
        public decimal DrAmount { get; set; }
        public decimal CrAmount { get; set; }
        public int? ClientId { get; set; }
        public string? Narration { get; set; }

        public string? AccNumber { get; set; }
        public string? AccName { get; set; }
        public string? ClientName { get; set; }
        public Account? SelectedAccount { get; set; }
    }
}
