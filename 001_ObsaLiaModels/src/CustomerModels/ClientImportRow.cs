namespace ObsaLia.Models.CustomerModels;

using ObsaLia.Models;

/// <summary>
/// Represents one row read from the Excel file during a client import.
/// </summary>
public class ClientImportRow
{
    /// <summary>
    /// The sheet row number, not the index among data rows, so the user can find the failing row
    /// directly.
    /// </summary>
    public int RowNumber { get; set; } // row number in the Excel sheet, shown back to the user if that row fails

    public string? ClientCode { get; set; }
    /// <summary>
    /// Non-nullable with an empty default, so an unmapped name shows up as "" rather than null.
    /// </summary>
    public string ClientName { get; set; } = "";
    /// <summary>
    /// Not among the import fields, so it cannot come from a mapped column.
    /// </summary>
    public string TypeCode { get; set; } = "";
    public string? CompanyName { get; set; }
    public string? ContactPerson { get; set; }
    public string? PhoneNo { get; set; }
    public string? Email { get; set; }
    public string? CountryName { get; set; }   // raw text — matched to an id later
    public string? CityName { get; set; }   // raw text — matched to an id later
    public string? BillAddress { get; set; }
    public string? ShipAddress { get; set; }
    public string? VatRegNo { get; set; }
    public string? CurrencyCode { get; set; }   // raw text — matched to an id later
    public decimal? CreditLimit { get; set; }
    public string? PayTermName { get; set; }   // raw text — matched to an id later
    public string? PayModeName { get; set; }   // raw text — matched to an id later
    public string? OpeningBalanceBranchName { get; set; }   // raw text — matched to an id later
    public DateTime? OpeningBalanceDate { get; set; }
    public decimal? OpeningBalanceAmount { get; set; }
    public decimal? OpeningBalanceExchangeRate { get; set; }
    public string? Note { get; set; }

    /// <summary>Set when the row matched an existing client → update instead of insert.</summary>
    public int? ResolvedClientId { get; set; }
    /// <summary>
    /// The Resolved* ids stay null until the matching raw text finds a match. A null here with text
    /// present means no match was found.
    /// </summary>
    public int? ResolvedCountryId { get; set; }
    public int? ResolvedCityId { get; set; }
    public int? ResolvedCurrencyId { get; set; }
    public int? ResolvedPayTermId { get; set; }
    public int? ResolvedPayModeId { get; set; }
    public int? ResolvedOpeningBalanceBranchId { get; set; }

    /// <summary>True if the client already has an opening balance.</summary>
    public bool AlreadyHasOpeningBalance { get; set; }

    /// <summary>
    /// A row counts as an update only when it matched an existing client. Otherwise it is inserted.
    /// </summary>
    public bool IsUpdate => ResolvedClientId.HasValue;
    /// <summary>
    /// Derived from Errors, so adding any message marks the row as failed. No separate flag needs
    /// to be set.
    /// </summary>
    public bool HasErrors => Errors.Any();
    /// <summary>
    /// Set when an opening balance was present but skipped, for example because the client already
    /// has one.
    /// </summary>
    public string? OpeningBalanceIgnoredNote { get; set; }  // explains why the opening balance was skipped
    public List<string> Errors { get; set; } = new();
}
