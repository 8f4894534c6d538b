namespace ObsaLia.Models.ReportModels;

/// <summary>
/// Filter set for the production reports. Warehouses come from the shell's selector; the date range
/// is on BuildAssembly.VchDateTime.
/// </summary>
public class ProductionReportFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;

    /// <summary>Null or empty = all warehouses.</summary>
    public List<int>? WarehouseIds { get; set; }

    public int? ItemId { get; set; }
    public int? StaffId { get; set; }
    /// <summary>
    /// Null covers every status; any value is compared as a BuildStatus number.
    /// </summary>
    public int? Status { get; set; }       // BuildStatus; null = All
    /// <summary>
    /// When true, only rows that show a variance are wanted.
    /// </summary>
    public bool OnlyVariances { get; set; }
}

/// <summary>One production order — the Register rows and the Production Summary's detail line.</summary>
public class ProductionRegisterRow
{
    public int Id { get; set; }
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; }
    public int Status { get; set; }
    public string StatusText { get; set; } = "";
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string ItemName { get; set; }
    public string? BOMName { get; set; }
    public string? WarehouseName { get; set; }
    public string? StaffName { get; set; }
    public decimal OutputQty { get; set; }
    public string? OutputUnitCode { get; set; }
    public decimal MaterialCost { get; set; }
    public decimal UnitCost { get; set; }
}

/// <summary>One material line of Material Consumption — actual, standard (BOM × runs) and variance,
/// aggregated for the material and the date range.</summary>
public class MaterialConsumptionRow
{
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string ItemName { get; set; }
    public string? CategoryName { get; set; }
    public string? BaseUnitCode { get; set; }

    /// <summary>Completed production orders the material was issued to.</summary>
    public int Runs { get; set; }
    public decimal StandardQty { get; set; }
    public decimal ActualQty { get; set; }
    /// <summary>
    /// Actual minus standard. Example: standard 50 and actual 55 give a variance of 5 and a
    /// VariancePercent of 10.
    /// </summary>
    public decimal VarianceQty { get; set; }
    /// <summary>Null when standard is zero — no BOM line to compare against.</summary>
    public decimal? VariancePercent { get; set; }
    public decimal Cost { get; set; }
}

/// <summary>One material line of a single production order's variance.</summary>
public class ProductionVarianceRow
{
    public int BuildAssemblyId { get; set; }
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; }
    public string ProductName { get; set; }
    public string? StaffName { get; set; }

    public int MaterialId { get; set; }
    public string? MaterialCode { get; set; }
    public string MaterialName { get; set; }
    public string? UnitCode { get; set; }

    /// <summary>0 when the consumption line wasn't part of the BOM (an extra material).</summary>
    public decimal BOMQty { get; set; }
    public decimal ActualQty { get; set; }
    public decimal VarianceQty { get; set; }
    /// <summary>Null when BOMQty is zero.</summary>
    public decimal? VariancePercent { get; set; }
    public decimal Cost { get; set; }

    /// <summary>Favorable (negative) when the order used less than the BOM, unfavorable (positive) otherwise.</summary>
    public decimal VarianceCost { get; set; }
}
