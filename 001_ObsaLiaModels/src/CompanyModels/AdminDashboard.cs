/*
 * Holds the figures an admin dashboard shows about companies and their users: plain counts, an
 * estimated revenue total, label/count series and per-company rows. DashboardCount pairs a label
 * with a number for the grouped series. DashboardCompanyRow carries one company's plan expiry and
 * works out the days left each time it is read.
 */
namespace ObsaLia.Models.CompanyModels;

public class AdminDashboard
{
    public int TotalCompanies { get; set; }
    public int ActiveCompanies { get; set; }
    public int InactiveCompanies { get; set; }
    public int WithCurrentPlan { get; set; }
    public int WithoutCurrentPlan { get; set; }
    public int ExpiringIn7Days { get; set; }
    public int ExpiringIn30Days { get; set; }
    public int NoRegion { get; set; }
    /// <summary>
    /// Estimated monthly revenue from plan prices, not collected revenue.
    /// </summary>
    public decimal MonthlyRevenue { get; set; }
    public int TotalUsers { get; set; }
    public int ActiveUsers { get; set; }
    public List<DashboardCount> ByRegion { get; set; } = new();
    public List<DashboardCount> ByPlan { get; set; } = new();
    public List<DashboardCount> NewCompaniesByMonth { get; set; } = new();
    public List<DashboardCompanyRow> ExpiringSoon { get; set; } = new();
    public List<DashboardCompanyRow> RecentCompanies { get; set; } = new();
}

public class DashboardCount
{
    public string Label { get; set; } = "";
    public int Count { get; set; }
}

public class DashboardCompanyRow
{
    public int Id { get; set; }
    public string? CompanyName { get; set; }
    public string? RegionName { get; set; }
    public string? PlanName { get; set; }
    public DateTime? ExpiryDate { get; set; }
    public DateTime CreatedAt { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// Subtracts calendar dates against today's UTC date, so the time of day is ignored: an expiry
    /// of tomorrow gives 1, today 0 and yesterday -1. Null when no expiry date is set.
    /// </summary>
    public int? DaysLeft => ExpiryDate.HasValue
        ? (int)(ExpiryDate.Value.Date - DateTime.UtcNow.Date).TotalDays
        : null;
}
