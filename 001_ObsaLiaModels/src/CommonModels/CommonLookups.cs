namespace ObsaLia.Models.CommonModels;

/// <summary>A country of the shared lookup lists.</summary>
public class Country
{
    public string Name { get; set; } = "";
}

/// <summary>A city of the shared lookup lists.</summary>
public class City
{
}

/// <summary>A currency of the shared lookup lists; a tenant enables it as a TenantCurrency.</summary>
public class Currency
{
}

/// <summary>One entry of the activity log, as listed on the dashboard.</summary>
public class ActivityLog
{
}
