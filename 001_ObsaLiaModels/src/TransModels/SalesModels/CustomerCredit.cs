/*
 * Stores a customer's credit: its source type and id, the original Amount, a separately stored
 * RemainingAmount, and display names.
 */
namespace ObsaLia.Models.TransModels.SalesModels;

public class CustomerCredit
{
    public int Id { get; set; }
    public int CustomerId { get; set; }
    public CreditSourceType SourceType { get; set; }
    public int SourceTrId { get; set; }
    public decimal Amount { get; set; }
    public decimal RemainingAmount { get; set; }
    public DateTime CreatedAt { get; set; }

    public string? CustomerName { get; set; }
    public string? SourceVchNo { get; set; }
}
