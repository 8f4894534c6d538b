namespace ObsaLia.Models.ReportModels;

/// <summary>One packing run — the Packing Register and Repacking Report are both a projection of these rows.</summary>
public class PackingRegisterRow
{
    public int Id { get; set; }
    public DateTime VchDateTime { get; set; }

    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string ItemName { get; set; }
    public string? BaseUnitCode { get; set; }

    public string? BatchNumber { get; set; }
    public DateTime? ExpiryDate { get; set; }

    public string? PackageBOMName { get; set; }
    public string? WarehouseName { get; set; }
    public int? StaffId { get; set; }
    public string? StaffName { get; set; }

    /// <summary>
    /// Quantity in the item's base unit.
    /// </summary>
    public decimal PackedQty { get; set; }

    /// <summary>Per-unit production cost of the packed product.</summary>
    public decimal ProductionUnitCost { get; set; }
    public decimal PackagingUnitCost { get; set; }
    /// <summary>Product + packaging unit cost.</summary>
    public decimal PackedUnitCost { get; set; }
    public decimal PackagingCost { get; set; }
    /// <summary>Total value of the packed output — PackedQty × PackedUnitCost.</summary>
    public decimal PackedValue { get; set; }
}
