/*
 * Holds one customer or vendor master record: identity and composed code, contact and billing
 * details, credit and discount limits, tax and e-invoice settings, a structured address with map
 * position, audit stamps and opening balance. Many id fields sit beside matching name fields, such
 * as CountryId and CountryName or ClientTypeId and ClientTypeName, and a ClientGroup object can
 * ride along. Two computed strings serve pickers and grids. DisplayMember joins code and name.
 * DisplayCountryCity joins city and country and drops whichever is null or empty, so no stray
 * separator appears.
 */
using ObsaLia.Models.CommonModels;
using System;

namespace ObsaLia.Models.MasterModels
{
    public class Client
    {
        /// <summary>
        /// Row identity, separate from ClientCodeId, which only numbers the composed code.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The numeric part of the client code e.g. 1001, 1002.
        /// Combined with TypeCode to form the full ClientCode.
        /// </summary>
        public int ClientCodeId { get; set; }

        /// <summary>
        /// Full composed code e.g. "S-1001", "V-2002".
        /// </summary>
        public string ClientCode { get; set; }

        /// <summary>S = Sales Customer, V = Vendor, B = Both</summary>
        public char TypeCode { get; set; }

        public int ClientTypeId { get; set; }
        public string ClientName { get; set; }
        public string RegionalName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyRegNumber { get; set; }
        public string ContactPerson { get; set; }
        public string AccountantName { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string WebAddr { get; set; }
        public string BillAddress { get; set; }
        public string ShipAddress { get; set; }
        public string VatRegNo { get; set; }
        /// <summary>
        /// Nullable, so null means no default payment mode, payment term or salesman is set.
        /// </summary>
        public int? DefaultPayModeId { get; set; }
        public int? DefaultPayTermId { get; set; }
        public int? DefaultSalesManId { get; set; }
        public string BankAccountNo { get; set; }
        public CreditCustomerType CreditCustomerType { get; set; }
        public decimal CreditLimit { get; set; }
        public int CreditInvoiceLimit { get; set; }
        /// <summary>
        /// Plain decimals. Nothing in this class checks that Min stays at or below Max or that
        /// either stays within 0–100.
        /// </summary>
        public decimal MaxDiscountPercentage { get; set; }
        public decimal MinDiscountPercentage { get; set; }

        public decimal RetentionPercentage { get; set; }

        public bool AllowCashInvoice { get; set; }
        public bool AllowCreditInvoice { get; set; }
        public int? ClientGroupId { get; set; }
        public int? PriceListId { get; set; }
        public bool IsTaxable { get; set; }
        public int? TaxId { get; set; }

        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string RegionalCountryName { get; set; }
        public int CurrencyId { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public string RegionalCityName { get; set; }
        public string BuildingNo { get; set; }
        public string StreetName { get; set; }
        public string RegionalStreetName { get; set; }
        public string District { get; set; }
        public string RegionalDistrict { get; set; }
        public string PostalCode { get; set; }
        public string POBox { get; set; }
        public string AdditionalNo { get; set; }
        /// <summary>
        /// These are non-nullable doubles, so an unset location reads as 0,0 rather than as
        /// missing.
        /// </summary>
        public double LocationLat { get; set; }
        public double LocationLng { get; set; }
        public double LocationAccuracy { get; set; }
        public string VendorId { get; set; }
        public bool AllowChangeSalesMan { get; set; }

        /// <summary>B2C = Simplified ZATCA / UAE, B2B = Standard, B2G = Government</summary>
        public eInvoiceType eInvoiceType { get; set; }

        /// <summary>Required for KSA B2B / UAE P-EDS. Leave blank for B2C.</summary>
        public string PeppolEndpointId { get; set; }

        /// <summary>
        /// IsActive is an int flag here, while switches such as AllowCashInvoice and IsTaxable are
        /// bools.
        /// </summary>
        public int IsActive { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string ClientTypeName { get; set; }
        public int SaleRouteId { get; set; }
        public decimal OpeningBalanceAmount { get; set; }
        public int OpeningBalanceBranchId { get; set; }
        public DateTime OpeningBalanceDateTime { get; set; }
        public decimal CreditBalance { get; set; }

        // ── UI helpers ──
        public string DisplayMember => ClientCode + " - " + ClientName;

        /// <summary>
        /// Starts null and is only filled when a caller attaches the group; ClientGroupId holds the
        /// key on its own.
        /// </summary>
        public ClientGroup clientGroup { get; set; }

        /// <summary>
        /// City and country are tested for null or empty in turn. City "A" with no country gives
        /// "A", country "B" alone gives "B", both give "A - B", and neither gives "".
        /// </summary>
        public string DisplayCountryCity
        {
            get
            {
                if (string.IsNullOrEmpty(CityName) && string.IsNullOrEmpty(CountryName))
                    return "";
                if (!string.IsNullOrEmpty(CityName) && string.IsNullOrEmpty(CountryName))
                    return CityName;
                if (string.IsNullOrEmpty(CityName) && !string.IsNullOrEmpty(CountryName))
                    return CountryName;

                return CityName + " - " + CountryName;
            }
        }
    }
}
