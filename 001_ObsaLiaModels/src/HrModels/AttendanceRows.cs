namespace ObsaLia.Models.HrModels;

/// <summary>One day of the attendance sheet's days grid.</summary>
public class AttendanceDay
{
}

/// <summary>A system field an attendance Excel column can be mapped onto.</summary>
public class AttendanceImportField
{
    public string Key { get; set; } = "";
    public string Label { get; set; } = "";
    public bool IsRequired { get; set; }
}
