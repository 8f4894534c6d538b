using System.Collections.Generic;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// One user's access setup. The branch and warehouse grant lists start empty rather than null.
/// </summary>
public class UserBranchAccessConfig
{
    public int UserId { get; set; }
    public bool HasAllBranchAccess { get; set; }
    public List<UserBranchAccessRow> BranchGrants { get; set; } = new();
    public List<UserWarehouseAccessRow> WarehouseGrants { get; set; } = new();
}

/// <summary>
/// One branch grant. Warehouse-level grants for the same UserId and BranchId live in
/// UserWarehouseAccessRow.
/// </summary>
public class UserBranchAccessRow
{
    public int UserId { get; set; }
    public int BranchId { get; set; }
    public bool AllWarehouses { get; set; }
    public bool IsDefault { get; set; }
}

public class UserWarehouseAccessRow
{
    public int UserId { get; set; }
    public int BranchId { get; set; }
    public int WarehouseId { get; set; }
    public bool IsDefault { get; set; }
}

/// <summary>
/// Used = number of currently-active AppUser rows in the tenant DB.
/// Limit = resource-limit value from the active subscription plan; -1 = unlimited;
/// 0 = feature off. AtLimit is true when Limit > 0 and Used >= Limit.
/// </summary>
public class UserLimitUsage
{
    public int Used { get; set; }
    public int Limit { get; set; }
    /// <summary>
    /// For example, Limit 5 and Used 5 give true, and Used 4 gives false. A Limit of -1 or 0 is
    /// never at limit, whatever Used is.
    /// </summary>
    public bool AtLimit => Limit > 0 && Used >= Limit;
}
