namespace ObsaLia.Models.ReportModels;

/// <summary>A group of monitoring alerts.</summary>
public class MonitorAlertGroup
{
}

/// <summary>One row of the receivables analysis's collections.</summary>
public class CollectionRow
{
}

/// <summary>One row of the ABC analysis.</summary>
public class AbcRow
{
}
