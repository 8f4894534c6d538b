/*
 * Carries user data for the admin side: a company's user list with an optional tenant warning, a
 * password-reset body, and the AdminUser record. AdminUser's super-user status comes only from its
 * email matching one fixed address. UAE e-invoicing is visible to that super user or to any user
 * whose HasUaeRegion flag is set. IsUaeRegionName is a static name test kept alongside that flag.
 */
namespace ObsaLia.Models.CompanyModels;

/// <summary>
/// One company user as registered for the company, paired with its tenant user record.
/// Name/Email/RoleName/TenantIsActive are null when there is no tenant counterpart.
/// </summary>
public class CompanyUserInfo
{
    public int Id { get; set; }
    public int CompanyId { get; set; }
    public string Email { get; set; } = "";
    public bool IsMaster { get; set; }
    public bool IsActive { get; set; }
    public int? TenantAppUserId { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string? Name { get; set; }
    public string? RoleName { get; set; }
    public bool? TenantIsActive { get; set; }
}

/// <summary>TenantWarning carries the reason when the tenant's users could not be read.</summary>
public class CompanyUserListResult
{
    public List<CompanyUserInfo> Users { get; set; } = [];
    public string? TenantWarning { get; set; }
}

public class ResetUserPasswordRequest
{
    public string NewPassword { get; set; } = "";
}

public class AdminUser
{
    public const string SuperUserEmail = "superuser@mail.example";

    /// <summary>
    /// Surrounding spaces and letter case are ignored; a null email gives false.
    /// </summary>
    public static bool IsSuperUserEmail(string? email) =>
        string.Equals(email?.Trim(), SuperUserEmail, StringComparison.OrdinalIgnoreCase);

    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Email { get; set; } = "";
    public string? PasswordHash { get; set; }
    public bool IsSuperUser => IsSuperUserEmail(Email);
    public bool IsActive { get; set; } = true;
    public DateTime? LastLoginAt { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? RegionNames { get; set; }
    public bool HasUaeRegion { get; set; }
    public List<int> RegionIds { get; set; } = [];
    public string? NewPassword { get; set; }

    public static bool IsUaeRegionName(string? name)
    {
        // Dots are stripped first, so "U.A.E." becomes "UAE" and matches exactly. A name also
        // matches when it has "UAE" followed by a space anywhere (e.g. "UAE North"), ends with "
        // UAE" (e.g. "Dubai UAE"), or contains "Emirates". Null is treated as an empty string and
        // does not match.
        var n = (name ?? "").Replace(".", "").Trim();
        return n.Equals("UAE", StringComparison.OrdinalIgnoreCase)
            || n.Contains("UAE ", StringComparison.OrdinalIgnoreCase)
            || n.EndsWith(" UAE", StringComparison.OrdinalIgnoreCase)
            || n.Contains("Emirates", StringComparison.OrdinalIgnoreCase);
    }

    public bool CanSeeUaeEInvoicing => IsSuperUser || HasUaeRegion;
}
