namespace ObsaLia.Models.CustomerModels;

/// <summary>
/// Snapshot of one customer's credit exposure, used by the sales screen's credit-control check.
/// </summary>
public class CustomerCreditPosition
{
    /// <summary>Stable code stored on an invoice when this check is overridden.</summary>
    public const string OverLimitCode = "CREDIT_LIMIT_EXCEEDED";

    public int CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public bool AllowCashInvoice { get; set; }
    /// <summary>False ⇒ this customer cannot take a credit (unpaid/deferred) invoice at all.</summary>
    public bool AllowCreditInvoice { get; set; }
    public decimal CreditLimit { get; set; }
    /// <summary>Max unpaid/partial receivable invoices.</summary>
    public int CreditInvoiceLimit { get; set; }
    /// <summary>Outstanding balance of the customer's open invoices.</summary>
    public decimal OpenInvoiceBalance { get; set; }
    public decimal OpeningBalance { get; set; }
    /// <summary>Unused portion of posted advances.</summary>
    public decimal UnusedCredits { get; set; }

    /// <summary>Count toward CreditInvoiceLimit.</summary>
    public int OpenCreditInvoices { get; set; }

    /// <summary>Open invoice balance plus opening balance, less unused credits.
    /// Negative means a net credit the customer can still spend.</summary>
    public decimal NetBalance => OpenInvoiceBalance + OpeningBalance - UnusedCredits;

    /// <summary>CreditLimit minus NetBalance; null when no positive CreditLimit is set.</summary>
    public decimal? Available => CreditLimit > 0 ? CreditLimit - NetBalance : null;

    /// <summary>True when the caller may override the credit limit.</summary>
    public bool CanOverride { get; set; }
}
