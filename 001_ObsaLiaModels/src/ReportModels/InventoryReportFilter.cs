/*
 * Carries the filter choices for inventory reports. Its dates default to the day the filter is
 * created and the optional ids stay null when unset. ExpiryWithinDays starts at 0, the flags at
 * false and ReorderStatus at its enum's zero value.
 */
namespace ObsaLia.Models.ReportModels;

public class InventoryReportFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;
    public DateTime AsOfDate { get; set; } = DateTime.Today;

    public List<int>? WarehouseIds { get; set; }
    public int? ItemId { get; set; }
    public int? CategoryId { get; set; }
    public int? SubCategoryId { get; set; }
    public int? VendorId { get; set; }
    public int? ItemTypeId { get; set; }

    /// <summary>Stock expiring within this many days.</summary>
    public int ExpiryWithinDays { get; set; }

    public bool IncludeZero { get; set; }
    public bool OnlyDifferences { get; set; }
    public bool IncludePacking { get; set; }
    public bool IncludeInactive { get; set; }
    public ReorderStatusFilter ReorderStatus { get; set; }
}
