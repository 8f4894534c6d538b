using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using ObsaLia.Models.CommonModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.UserModels;

namespace ObsaLia.Models.NonDBModels;

// Carries the login session from the identity service (Identity JWT) into mobapp (tenant JWT + company-scoped APIs)
public class TenantLoginData
{
    /// <summary>
    /// Company and user identity for the session. The strings start empty rather than null, so
    /// callers can read them before the server fills them.
    /// </summary>
    public string CompanyName { get; set; } = string.Empty;
    public string CompanyTaxId { get; set; } = string.Empty;
    public int CompanyId { get; set; }
    public string UserEmail { get; set; } = string.Empty;
    public int UserId { get; set; }
    public string UserPassword { get; set; } = string.Empty;
    public string SecretCode { get; set; } = string.Empty;
    public string AccessToken { get; set; } = string.Empty;

    // True for the owner's synthetic "Master Admin" row (minted only inside an owner session,
    // never at public login — see ServerAdminCompanyController). Mobapp uses it to show admins
    // their OrgId and to route the sign-in to company selection.
    public bool IsMaster { get; set; }

    // Tenant-side AppUser row identity — used by the branch/warehouse access code
    // to scope per-user grants inside this tenant's own DB.
    public int TenantAppUserId { get; set; }

    // Org-level login id (UserCompanyLogin). Drives the per-session virtual-session
    // guard in TenantAuthController — when a global logout sets ForcedLogoutAtUtc, all
    // sessions with the same LoginSessionId are invalidated regardless of which company.
    [JsonIgnore]
    public long LoginSessionId { get; set; }

    // Client context for audit. Controller overrides these with values from
    // HttpContext.Connection.RemoteIpAddress and the User-Agent request header so
    // the frontend doesn't have to send them.
    public string ClientIpAddress { get; set; }
    /// <summary>
    /// These two have no initializer, so they stay null until the client or the controller sets
    /// them.
    /// </summary>
    public string ClientUserAgent { get; set; }

    // User
    public string UserName { get; set; }

    // Subscription plan — drives feature-module visibility (e.g. Van Sale) in mobapp
    public string SubscriptionPlanName { get; set; }
    /// <summary>
    /// This is nullable, so a session can carry plan flags without any expiry date.
    /// </summary>
    public DateTime? SubscriptionExpiryDate { get; set; }
    public bool PlanPosEnabled { get; set; }
    public bool PlanFixedAssetsEnabled { get; set; }
    public bool PlanPayrollEnabled { get; set; }

    // Resource caps from the plan: -1 = unlimited, 0 = feature off (module hidden in mobapp)
    public int PlanMaxBranchLimit { get; set; }
    public int PlanMaxUserLimit { get; set; }
    /// <summary>
    /// Van and employee caps default to -1 (unlimited), so a payload that omits them hides nothing.
    /// Branch and user caps default to 0, which under the rule above reads as feature off until the
    /// server stamps them.
    /// </summary>
    public int PlanMaxVanLimit { get; set; } = -1;
    public int PlanMaxEmployeeLimit { get; set; } = -1;

    // Mobapp user-experience preferences, stamped from tenant Preference rows × live license.
    // All "" / 0 when the tenant has not configured any — mobapp then uses its own defaults.
    // License flags take precedence over these preferences.
    public string DefaultLandingRoute { get; set; }   // dashboard|pos|van|sales|purchases
    public string UiLanguage { get; set; }            // en|ar|ur|hi
    public string DefaultNavGroup { get; set; }       // sales|purchases|accounting|inventory|reports|system
    /// <summary>
    /// These lookup lists have no initializer and are null, not empty, until login fills them.
    /// </summary>
    public IEnumerable<RoleRight> Rights { get; set; }
    public IEnumerable<TenantCurrency> TenantCurrencies { get; set; }
    public IEnumerable<CommonModels.Country> ActiveCountries { get; set; }
    public IEnumerable<CommonModels.Region> Regions { get; set; }
    public IEnumerable<CommonModels.City> Cities { get; set; }
    public IEnumerable<PaymentMode> PaymentModes { get; set; }
    public IEnumerable<PaymentTerm> PaymentTerms { get; set; }
    public IEnumerable<ClientType> ClientTypes { get; set; }
    public IEnumerable<TaxTemplate> Taxes { get; set; }
    public IEnumerable<VoucherTypeCustomFieldConfig> CustomFields { get; set; }
    public Preference? preference { get; set; }
    public string HashedConnectionString { get; set; }
    /// <summary>
    /// This defaults to true, so a payload that leaves the field out is treated as an active
    /// company.
    /// </summary>
    public bool CompanyIsActive { get; set; } = true;

    // Branch-level access scope, computed server-side at login time. Empty when the
    // user has all-branch grant (resolve to full company access).
    public List<AllowedBranchAccess> AllowedBranches { get; set; } = new();
}
