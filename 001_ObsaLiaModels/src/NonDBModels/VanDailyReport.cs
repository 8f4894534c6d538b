using ObsaLia.Models.VanSaleModels;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// Totals for one van day session, split into sales, receipts collected and returns.
/// </summary>
public class VanDailyReport
{
    public VanDaySession Session { get; set; }
    public string VanName { get; set; }
    public string VanCode { get; set; }

    public int SalesCount { get; set; }         // Qty of unreturned sales vouchers
    public decimal TotalSales { get; set; }       // Sum of NetAmount on unreturned vouchers
    public decimal CashSales { get; set; }        // NetAmount on unreturned vouchers where IsCashTransaction (excl. Count Adjustments)
    /// <summary>
    /// For example, TotalSales 1000 and CashSales 600 give CreditSales 400.
    /// </summary>
    public decimal CreditSales { get; set; }      // TotalSales - CashSales
    public decimal TotalTax { get; set; }          // Sum of TotalTaxAmount on unreturned vouchers

    public int PaymentsCount { get; set; }          // Qty of Receipt vouchers collected
    public decimal TotalPaymentsCollected { get; set; }  // Sum of amounts collected via receipt vouchers

    public int ReturnsCount { get; set; }           // Qty of vouchers that were returned
    public decimal TotalReturns { get; set; }       // Sum of NetAmount on returned vouchers
}
