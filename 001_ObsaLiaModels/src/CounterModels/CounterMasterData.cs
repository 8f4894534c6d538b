using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.CounterModels;

/// <summary>Master data a Counter terminal loads to work offline.</summary>
public class CounterMasterData
{
    /// <summary>
    /// UTC time at which the terminal loaded this snapshot. Useful for telling how stale the
    /// offline data is.
    /// </summary>
    public DateTime LoadedAtUtc { get; set; }
    public List<Item> Items { get; set; } = [];
    public List<Client> Customers { get; set; } = [];
    public List<Employee> Salesmen { get; set; } = [];
    public List<CounterStock> Stock { get; set; } = [];
}

/// <summary>
/// One total quantity per item with no branch or warehouse detail. Use CounterWarehouseStock when a
/// location is needed.
/// </summary>
public class CounterStock
{
    public int ItemId { get; set; }
    public decimal Qty { get; set; }
}

/// <summary>One branch/warehouse stock bucket for a single item — unlike
/// <see cref="CounterStock"/>, this carries the bucket's own identity so a picker can show
/// where the stock actually sits.</summary>
public class CounterWarehouseStock
{
    public string BranchName { get; set; } = "";
    public string WarehouseName { get; set; } = "";
    public int BranchId { get; set; }
    public int WarehouseId { get; set; }
    public decimal Qty { get; set; }
    public decimal PackingQty { get; set; }
}
