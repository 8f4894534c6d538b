namespace ObsaLia.Models.ReportModels;

/// <summary>Filters shared by the customer-group and supplier-group reports.</summary>
public class GroupReportFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;
    public DateTime AsOfDate { get; set; } = DateTime.Today;

    public List<int>? BranchIds { get; set; }

    /// <summary>Null for the general (all-groups) view.</summary>
    public int? GroupId { get; set; }

    public GroupReportSide Side { get; set; } = GroupReportSide.Receivables;
    public bool ShowCancelled { get; set; }

    /// <summary>Aging bucket width in days.</summary>
    public int AgingInterval { get; set; } = 15;
}

/// <summary>Aging buckets per group.</summary>
public class GroupAgingRow
{
    public int GroupId { get; set; }
    public string GroupName { get; set; } = "";

    /// <summary>Not yet due.</summary>
    public decimal Current { get; set; }
    /// <summary>
    /// Buckets 1 to 4 each span AgingInterval days beyond the due date; with 15 these are 1-15,
    /// 16-30, 31-45 and more than 45.
    /// </summary>
    public decimal Bucket1 { get; set; }
    public decimal Bucket2 { get; set; }
    public decimal Bucket3 { get; set; }
    public decimal Bucket4 { get; set; }
    public decimal Total { get; set; }
    public int MemberCount { get; set; }
}

/// <summary>Opening balance row of one group member.</summary>
public class GroupOpeningBalanceRow : OpeningBalanceRow
{
    public int GroupId { get; set; }
    public string GroupName { get; set; } = "";

    /// <summary>Customer or Supplier.</summary>
    public string PartyType { get; set; } = "";
}

/// <summary>Opening / charged / settled / closing totals per group.</summary>
public class GroupBalanceSummaryRow
{
    public int GroupId { get; set; }
    public string GroupName { get; set; } = "";
    public decimal OpeningBalance { get; set; }
    public decimal Charged { get; set; }
    public decimal Settled { get; set; }
    /// <summary>
    /// The closing balance is expected to equal opening plus charged less settled.
    /// </summary>
    public decimal ClosingBalance { get; set; }
}
