namespace ObsaLia.Models.ReportModels;

/// <summary>Date range, branch scope and optional tax/party/account filters for the Tax Report.</summary>
public class TaxReportFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;

    /// <summary>Null or empty = all branches.</summary>
    public List<int>? BranchIds { get; set; }

    /// <summary>Null = all taxes.</summary>
    public int? TaxId { get; set; }

    public int? PartyId { get; set; }
    public int? AccountId { get; set; }
}

/// <summary>One per-tax-id slice of a source transaction — a single transaction carrying two tax ids appears as two rows here.</summary>
public class TaxDetailRow
{
    public string RefType { get; set; } = "";
    public int RefTrId { get; set; }
    public DateTime VchDateTime { get; set; }
    public string DocumentNo { get; set; }
    public string? RefNumber { get; set; }

    public int? PartyId { get; set; }
    public string? PartyName { get; set; }
    public string? PartyVatNo { get; set; }

    public string? BranchName { get; set; }

    public int TaxId { get; set; }
    public string TaxName { get; set; } = "";
    public string Category { get; set; } = "";
    public decimal TaxRate { get; set; }

    public string? CurrencyCode { get; set; }
    /// <summary>
    /// The rate that turns document-currency figures into the base-currency amounts below.
    /// </summary>
    public decimal ExchangeRate { get; set; }

    /// <summary>Base-currency amount of the taxable base this tax amount was charged on.</summary>
    public decimal TaxableAmount { get; set; }

    /// <summary>Base-currency tax amount.</summary>
    public decimal TaxAmount { get; set; }

    /// <summary>TaxableAmount + TaxAmount.</summary>
    public decimal TotalAmount { get; set; }
}

/// <summary>One tax code's totals over a date range: the documents, taxable amount and tax.</summary>
public class TaxSummaryRow
{
    public string TaxName { get; set; } = "";
    public decimal TaxRate { get; set; }
    public string Category { get; set; } = "";
    public int DocumentCount { get; set; }
    public decimal TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
    /// <summary>TaxableAmount + TaxAmount.</summary>
    public decimal TotalAmount { get; set; }
}
