using ObsaLia.Models.CommonModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.MasterModels
{
    /// <summary>
    /// Tenant company profile used for headers and printing, with address and tax fields.
    /// </summary>
    public class TenantCompany
    {
        public int Id { get; set; }
        public required string Name { get; set; }
        public string CompanyRegName { get; set; }
        public string CompanyRegRegionalName { get; set; }
        public string CompanyRegNumber { get; set; }
        public string CompanyVatRegNumber { get; set; }
        public string BuildingNo { get; set; }
        public string StreetName { get; set; }
        public string District { get; set; }
        public string PostalCode { get; set; }
        public string AdditionalNo { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// Null when country is not loaded, leaving the country out of both address strings.
        /// </summary>
        public string CountryName => country?.Name;
        /// <summary>
        /// Full address through NationalAddressText, including city and additional number.
        /// </summary>
        public string NationalAddress => NationalAddressText.Join(BuildingNo, StreetName, District, CityName, PostalCode, AdditionalNo, CountryName);
        /// <summary>
        /// Passed through as stored; no format or length is enforced here.
        /// </summary>
        public string SecretCode { get; set; }
        public int MaxBranchLimit { get; set; }
        public int MaxUserLimit { get; set; }
        public int CountryId { get; set; }
        public int BaseCurrencyId { get; set; }
        public byte[] LogoImage { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public Country country { get; set; }
        public Currency BaseCurrency { get; set; }
        public List<Currency> AssignedCurrencies { get; set; }

        // ── Derived address ───────────────────────────────────────────────────────
        // Used by printing services that pass address as a single string
        public string CompanyAddress => string.Join(", ", new[] {
            BuildingNo, StreetName, District, CityName, PostalCode, country?.Name
        }.Where(s => !string.IsNullOrWhiteSpace(s)));

        // Tax number = VAT registration number
        // In most countries (SA, UAE, EU, IN) VAT reg number == tax number
        public string CompanyTaxNumber => CompanyVatRegNumber;

        // CompanyName alias so printing services can use either property name
        public string CompanyName => Name;
    }
}
