namespace ObsaLia.Models.CounterModels;

/// <summary>Shared filter of the counter sales reports — a date range plus, optionally, one
/// specific client.</summary>
public class CounterReportRequest
{
    public int BranchId { get; set; }
    /// <summary>
    /// Both dates default to today, so an unset range means today only.
    /// </summary>
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;
    /// <summary>
    /// Null means the report covers all customers.
    /// </summary>
    public int? CustomerId { get; set; }
}
