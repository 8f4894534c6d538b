namespace ObsaLia.Models.PosModels;

/// <summary>
/// POS sales analysis report keys.  One filter and one method per report family.
/// </summary>
public static class PosReports
{
    /// <summary>
    /// Callers pass these keys as report names, so renaming a value breaks any client that already
    /// sends the old string.
    /// </summary>
    public const string SalesBy = "sales-by", Items = "items", TopSellers = "top-sellers",
        SlowSellers = "slow-sellers", Payments = "payments", Discounts = "discounts",
        Tips = "tips", Voids = "voids", Refunds = "refunds", CashMovements = "cash-movements",
        Shifts = "shifts", OpenOrders = "open-orders", Deliveries = "deliveries",
        FoodCost = "food-cost", Usage = "usage", AverageBill = "average-bill";

    /// <summary>
    /// Every report key in one list, for checking a requested name; a new key added above must also
    /// be added here.
    /// </summary>
    public static readonly string[] All = { SalesBy, Items, TopSellers, SlowSellers,
        Payments, Discounts, Tips, Voids, Refunds, CashMovements, Shifts,
        OpenOrders, Deliveries, FoodCost, Usage, AverageBill };

    /// <summary>Sales-by grouping column keys.</summary>
    public static readonly string[] SalesGroupings =
        { "terminal", "user", "shift", "hour", "day", "order-type", "service" };

    /// <summary>Item-report classifications.</summary>
    public static readonly string[] ItemKinds = { "all", "menu", "modifier", "combo", "stock" };
}

/// <summary>The filter every report runs under.  Dates are business days; UtcOffsetMinutes
/// is the caller's own clock, used to bucket the hour report.</summary>
public class PosReportFilter
{
    /// <summary>Branch scope.</summary>
    public List<int>? BranchIds { get; set; }
    /// <summary>
    /// Both dates default to today on the server's clock, so an unset filter covers a single
    /// business day.
    /// </summary>
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;
    public int? TerminalId { get; set; }

    /// <summary>Sales-by grouping key — one of PosReports.SalesGroupings.</summary>
    public string GroupBy { get; set; } = "terminal";
    /// <summary>Item-report classification — one of PosReports.ItemKinds.</summary>
    public string ItemKind { get; set; } = "all";
    /// <summary>Row cap for the top-N sales-mix and usage reports.</summary>
    public int Take { get; set; } = 50;
    /// <summary>
    /// Offset in minutes from UTC, for example 300 for UTC+5, so the hour report buckets sales by
    /// the caller's local hour. 0 means UTC.
    /// </summary>
    public int UtcOffsetMinutes { get; set; }
}
