namespace ObsaLia.Models.CompanyModels;

/// <summary>
/// Setup progress steps of a company.
/// </summary>
public static class CompanySetupStep
{
    /// <summary>
    /// DetailsSaved is 0, so an int that was never set reads as the first step.
    /// </summary>
    public const int DetailsSaved = 0;
    public const int DatabaseReady = 1;
    public const int Finished = 2;
}

/// <summary>How a template copy treats the existing default rows.</summary>
public enum TemplateCopyMode { AddNew = 1, ReplaceDefault = 2 }

/// <summary>Access level of a role right.</summary>
public enum RoleRightLevel { View = 1, Entry = 2, Full = 3 }
