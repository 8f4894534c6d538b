/*
 * Pairs a sales total with the number of invoices behind it.
 */
namespace ObsaLia.Models.NonDBModels;

public class VanTodaySummary
{
    public decimal TotalSales { get; set; }
    public int InvoiceCount { get; set; }
}
