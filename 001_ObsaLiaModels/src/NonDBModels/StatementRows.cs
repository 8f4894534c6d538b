namespace ObsaLia.Models.NonDBModels;

/// <summary>One open document of a party's statement.</summary>
public class StatementOpenItem
{
}

/// <summary>The aging of a party's statement.</summary>
public class AgingBucket
{
}

/// <summary>One material row of an assembly request.</summary>
public class AssemblyRequestMaterialRow
{
}

/// <summary>One packaging material a packing record consumed.</summary>
public class PackingMaterialRow
{
}

/// <summary>A warehouse of an allowed branch, with the user's access to it.</summary>
public class AllowedWarehouseAccess
{
    public int Id { get; set; }
    public string WarehouseName { get; set; } = "";
    public bool IsAllowed { get; set; }
    public bool IsActive { get; set; }
    public bool IsDefault { get; set; }
}

/// <summary>One earlier sale of an item. NetRate is the rate after the line discount.</summary>
public class ItemSalesHistoryRow
{
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; } = "";
    public string? CustomerName { get; set; }
    public decimal Qty { get; set; }
    public string? UnitCode { get; set; }
    public decimal Rate { get; set; }
    public decimal NetRate { get; set; }
}
