/*
 * Models customer opening-balance vouchers and their bulk import. CustomerOpeningBalanceMaster is
 * one voucher with stored columns, joined display names and a derived remaining amount.
 * OpeningBalanceImportFields lists the mappable import columns and reuses the client-import field
 * definition. An import request names an earlier upload and carries the mappings and defaults.
 * Each row result reports the action taken with the previous and new amounts. The overall result
 * counts rows that were created, overwritten, unchanged and failed.
 */
using ObsaLia.Models;

namespace ObsaLia.Models.CustomerModels;

/// <summary>
/// Parent row of one customer's opening balance voucher.
/// </summary>
public class CustomerOpeningBalanceMaster
{
    public int Id { get; set; }
    public int VchTypeId { get; set; }
    public string FullVchNo { get; set; } = "";
    public int VchNo { get; set; }
    public DateTime VchDateTime { get; set; }
    public int BranchId { get; set; }
    public int CustomerId { get; set; }
    public int CurrencyId { get; set; }
    /// <summary>
    /// Defaults to 1, so a new row has a neutral rate until one is set.
    /// </summary>
    public decimal ExchangeRate { get; set; } = 1;
    public decimal Amount { get; set; }
    public decimal AmountPaid { get; set; }
    public PaymentStatus PaymentStatus { get; set; } = PaymentStatus.UnPaid;
    public int Status { get; set; } = 1;
    public string? CancelReason { get; set; }
    public string? Note { get; set; }
    public int UserIdAdd { get; set; }
    public int? UserIdModify { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }

    // joined fields
    public string? BranchName { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public string? CurrencyCode { get; set; }

    /// <summary>
    /// Worked out on each read: Amount 1000 and AmountPaid 250 give 750. No clamping is applied, so
    /// paying more than Amount gives a negative value.
    /// </summary>
    public decimal RemainingAmount => Amount - AmountPaid;
}

/// <summary>
/// Columns an opening balance import can map onto. Client Code/Name are optional (either one
/// identifies the client); the amount is the only required field.
/// </summary>
public static class OpeningBalanceImportFields
{
    /// <summary>
    /// These keys are short forms (Amount, Date, BranchName) and differ from the client import's
    /// OpeningBalance-prefixed keys, even though both lists use the same definition type.
    /// </summary>
    public static List<ClientImportFieldDefinition> GetFields() =>
    [
        new() { Key = "ClientCode",     Label = "Client Code",      IsRequired = false },
        new() { Key = "ClientName",     Label = "Client Name",      IsRequired = false },
        new() { Key = "Amount",         Label = "Opening Balance Amount", IsRequired = true },
        new() { Key = "Date",           Label = "Opening Balance Date",   IsRequired = false },
        new() { Key = "BranchName",     Label = "Branch",           IsRequired = false },
        new() { Key = "ExchangeRate",   Label = "Exchange Rate",    IsRequired = false },
        new() { Key = "Note",           Label = "Note",             IsRequired = false },
    ];
}

public class OpeningBalanceUpsertResult
{
    public int Id { get; set; }
    public string FullVchNo { get; set; } = "";
    public OpeningBalanceImportAction Action { get; set; }
    /// <summary>Null when nothing existed to be overwritten yet.</summary>
    public decimal? PreviousAmount { get; set; }
}

public class OpeningBalanceImportRequest
{
    public string UploadToken { get; set; } = "";
    public List<ClientColumnMapping> Mappings { get; set; } = new();
    /// <summary>
    /// These mirror the client import request, with DefaultDate in place of
    /// DefaultOpeningBalanceDate. The two Use flags say whether each default is used.
    /// </summary>
    public int DefaultBranchId { get; set; }
    public DateTime? DefaultDate { get; set; }
    public bool UseCommonBranch { get; set; }
    public bool UseCommonDate { get; set; }
}

public class OpeningBalanceImportRowResult
{
    public int RowNumber { get; set; }
    public string? ClientCode { get; set; }
    public string? ClientName { get; set; }
    public string? MatchedBy { get; set; }
    public bool Success { get; set; }
    public OpeningBalanceImportAction? Action { get; set; }
    /// <summary>
    /// Shows what an overwrite replaced next to the imported amount. Both are nullable, so a failed
    /// row can leave them empty.
    /// </summary>
    public decimal? PreviousAmount { get; set; }
    public decimal? NewAmount { get; set; }
    public string? FullVchNo { get; set; }
    public string? Message { get; set; }
}

public class OpeningBalanceImportResult
{
    /// <summary>
    /// The four outcome counters summarise the row results held in Rows.
    /// </summary>
    public int TotalRows { get; set; }
    public int CreatedCount { get; set; }
    public int OverwrittenCount { get; set; }
    public int UnchangedCount { get; set; }
    public int FailureCount { get; set; }
    public List<OpeningBalanceImportRowResult> Rows { get; set; } = new();
}
