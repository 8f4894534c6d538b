/*
 * Defines the client fields that an Excel import column can be mapped onto. Each definition pairs
 * a key with a display label and a required flag. Column mappings refer to a field by that key.
 * GetFields builds a new list on every call, so a caller that changes the returned list does not
 * affect later calls. No field in the list is marked required.
 */
using ObsaLia.Models.CommonModels;

namespace ObsaLia.Models.CustomerModels;

public class ClientImportFieldDefinition
{
    /// <summary>
    /// ClientColumnMapping.FieldKey holds this string, so a key must stay unchanged once mappings
    /// refer to it.
    /// </summary>
    public string Key { get; set; } = "";
    public string Label { get; set; } = "";
    public bool IsRequired { get; set; }
}

public static class ClientImportFields
{
    /// <summary>
    /// Returns a new list each call, in display order. The four opening-balance keys and Note let a
    /// client's opening balance be imported together with the client.
    /// </summary>
    public static List<ClientImportFieldDefinition> GetFields() =>
    [
        new() { Key = "ClientCode",               Label = "Client Code",               IsRequired = false },
        new() { Key = "ClientName",               Label = "Client Name",               IsRequired = false },
        new() { Key = "CompanyName",              Label = "Company Name",              IsRequired = false },
        new() { Key = "ContactPerson",            Label = "Contact Person",            IsRequired = false },
        new() { Key = "PhoneNo",                  Label = "Phone Number",              IsRequired = false },
        new() { Key = "Email",                    Label = "Email",                     IsRequired = false },
        new() { Key = "CountryName",              Label = "Country",                   IsRequired = false },
        new() { Key = "CityName",                 Label = "City",                      IsRequired = false },
        new() { Key = "BillAddress",              Label = "Billing Address",           IsRequired = false },
        new() { Key = "ShipAddress",              Label = "Shipping Address",          IsRequired = false },
        new() { Key = "VatRegNo",                 Label = "VAT Reg. No.",              IsRequired = false },
        new() { Key = "CurrencyCode",             Label = "Currency Code",             IsRequired = false },
        new() { Key = "CreditLimit",              Label = "Credit Limit",              IsRequired = false },
        new() { Key = "PayTermName",              Label = "Payment Term",              IsRequired = false },
        new() { Key = "PayModeName",              Label = "Payment Mode",              IsRequired = false },
        new() { Key = "OpeningBalanceBranchName", Label = "Opening Balance Branch",    IsRequired = false },
        new() { Key = "OpeningBalanceDate",       Label = "Opening Balance Date",      IsRequired = false },
        new() { Key = "OpeningBalanceAmount",     Label = "Opening Balance Amount",    IsRequired = false },
        new() { Key = "OpeningBalanceExchangeRate", Label = "Opening Balance Exchange Rate", IsRequired = false },
        new() { Key = "Note",                     Label = "Opening Balance Note",      IsRequired = false },
    ];
}
