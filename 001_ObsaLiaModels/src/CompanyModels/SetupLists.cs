namespace ObsaLia.Models.CompanyModels;

/// <summary>A branch of the company.</summary>
public class Branch
{
}

/// <summary>A library print template offered by the setup wizard.</summary>
public class LibPrintTemplate
{
}

/// <summary>A library email template offered by the setup wizard.</summary>
public class LibEmailTemplate
{
}

/// <summary>A user the setup wizard creates with the company.</summary>
public class SetupUser
{
}

/// <summary>One account of a chart-of-accounts template.</summary>
public class ChartTemplateAccount
{
}

/// <summary>A starter role with the rights it grants; see <see cref="RoleTemplates"/>.</summary>
public class RoleTemplate
{
    public string Key { get; set; } = "";
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public Dictionary<AppActivity, RoleRightLevel> Rights { get; set; } = new();
}

/// <summary>One Excel column a kind of starting data understands.</summary>
public class StartingDataField
{
}
