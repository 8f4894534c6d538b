/*
 * Holds one tenant company: its contact, registration and address fields, the tenant database
 * connection string, setup-wizard progress, seat limits, and links to branches, the active
 * subscription and users. BusinessTypes supplies the fixed keys for Company.BusinessType, pairing
 * each with a display label in picker order, and NameOf turns a stored key back into its label.
 */
using ObsaLia.Models.MasterModels;
using System.ComponentModel.DataAnnotations;

namespace ObsaLia.Models.CompanyModels
{
    //Main company table
    public class Company
    {
        public int Id { get; set; }
        public string? CompanyName { get; set; }
        public string? Address { get; set; }
        public string? PhoneNo { get; set; }
        public string? Email { get; set; }
        public string? MasterPassword { get; set; }
        public string? WebSite { get; set; }
        public int? FirstMonth { get; set; }
        /// <summary>
        /// CountryId and CityId are non-nullable, so an unset company reads 0 for them, whereas
        /// RegionId reads null when unset.
        /// </summary>
        public int CountryId { get; set; }
        public string? CountryName { get; set; }
        public string? CountryCode { get; set; }
        public int CityId { get; set; }
        public string? CityName { get; set; }
        public string? LogoImage { get; set; }
        public string? CompanyRegName { get; set; }
        public string? CompanyRegRegionalName { get; set; }
        public string? CompanyRegNumber { get; set; }
        public string? CompanyVatRegNumber { get; set; }
        public string? BuildingNo { get; set; }
        public string? StreetName { get; set; }
        public string? District { get; set; }
        public string? PostalCode { get; set; }
        public string? AdditionalNo { get; set; }
        /// <summary>
        /// Tenant database connection string; DatabaseConnectionInfo.Parse splits it back into
        /// server, port, database, user and password so it can be shown and re-tested.
        /// </summary>
        public string? DbConnectionString { get; set; }
        public string? SecretCode { get; set; }
        public int? RegionId { get; set; }  
        public string? RegionName { get; set; }

        // Type of business (see BusinessTypes)
        public string? BusinessType { get; set; }

        // Current step of the setup wizard
        public int SetupStep { get; set; }  

        // Timestamp when admin confirmed setup is complete
        public DateTime? SetupCompletedAt { get; set; }

        // Seat limits
        public int MaxBranchLimit { get; set; }
        public int MaxUserLimit { get; set; }

        private string InitDBResult {  get; set; }

        public bool IsActive { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until something assigns it, and callers must
        /// check before iterating.
        /// </summary>
        public List<Branch> branchList { get; set; }
        private bool InitDB { get; set; }
        public ActiveSubscriptionDetail? CurrentSubscription { get; set; }

        // All users in this tenant
        public List<CompanyUser>? Users { get; set; }
    }



    /// <summary>Known business types for the portal.</summary>
    public static class BusinessTypes
    {
        /// <summary>
        /// Keys are lowercase and NameOf compares them case-sensitively, so a stored "Trading"
        /// would not match and would come back unchanged.
        /// </summary>
        public const string Trading = "trading";
        public const string Restaurant = "restaurant";
        public const string Services = "services";
        public const string Contracting = "contracting";
        public const string Manufacturing = "manufacturing";

        /// <summary>
        /// When NameOf finds no match, FirstOrDefault returns the default tuple, whose label is
        /// null, so the key itself is returned. For example, NameOf("retail") gives "retail" and
        /// NameOf(null) gives an empty string.
        /// </summary>
        public static readonly (string key, string label)[] All = new[]
        {
            (Trading,     "Trading (retail & wholesale)"),
            (Restaurant,  "Restaurant & café"),
            (Services,    "Services & consulting"),
            (Contracting, "Contracting"),
            (Manufacturing, "Manufacturing"),
        };

        /// <summary>Friendly name for one of the known keys, or the key back
        /// out for values that don't match the list.</summary>
        public static string NameOf(string? key)
            => All.FirstOrDefault(t => t.key == key).label ?? key ?? "";
    }
}
