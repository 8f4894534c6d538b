/*
 * Carries the figures a business dashboard shows: receivable, payable and cash-and-bank totals,
 * and this month's and last month's sales and purchases. It also holds a monthly sales/purchase
 * trend and short drill-down lists of overdue invoices and bills, low stock, near-expiry batches
 * and recent activity. DashboardListItem is the shared row shape for those lists, and its RefId
 * points back to the record it came from.
 */
using ObsaLia.Models.CommonModels;

namespace ObsaLia.Models.DashBoardModels;

public class DashboardSummary
{
    public decimal TotalReceivable { get; set; }
    public decimal TotalPayable { get; set; }
    public decimal CashAndBankBalance { get; set; }
    public decimal ThisMonthSales { get; set; }
    public decimal ThisMonthPurchases { get; set; }
    public decimal LastMonthSales { get; set; }
    public decimal LastMonthPurchases { get; set; }



    /// <summary>
    /// Each point holds both series for one month, labelled by MonthLabel.
    /// </summary>
    public List<MonthlyTrendPoint> SalesPurchaseTrend { get; set; } = new();
    public List<DashboardListItem> OverdueInvoices { get; set; } = new();
    public List<DashboardListItem> OverdueBills { get; set; } = new();
    public List<DashboardListItem> LowStockItems { get; set; } = new();
    public List<ActivityLog> RecentActivity { get; set; } = new();
    public List<DashboardListItem> NearExpiryBatches { get; set; } = new();
}

public class MonthlyTrendPoint
{
    public string MonthLabel { get; set; } = "";  // e.g. "Jul", "Aug"
    public decimal Sales { get; set; }
    public decimal Purchases { get; set; }
}

public class DashboardListItem
{
    public string Label { get; set; } = "";   // client name / item name
    public string SubLabel { get; set; } = "";   // e.g. due date / qty in hand
    public decimal Amount { get; set; }   // overdue amount / low stock qty
    public int    RefId { get; set; }    // invoice/bill/item id for drill-down
    public int    DaysOverdue { get; set; }
}
