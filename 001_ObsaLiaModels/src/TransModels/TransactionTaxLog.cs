/*
 * Stores one tax row per transaction line and tax, with voucher, master, detail and tax ids, rate,
 * amounts and the receivable and payable accounts.
 */
namespace ObsaLia.Models.TransModels;

public class TransactionTaxLog
{
    public int Id { get; set; }
    public int VchTypeId { get; set; }
    public int TransactionMasterId { get; set; }
    public int TransactionDetailId { get; set; }
    public int LineNo { get; set; }
    public int MasterTaxId { get; set; }
    public int ChildTaxId { get; set; }
    public decimal TaxRate { get; set; }
    public decimal TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public int ReceivableAccId { get; set; }
    public int PayableAccId { get; set; }
    public string TaxName { get; set; } = string.Empty;
    /// <summary>
    /// Stamped in UTC when the object is built, not when it is saved.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}
