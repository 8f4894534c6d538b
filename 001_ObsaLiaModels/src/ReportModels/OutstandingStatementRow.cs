namespace ObsaLia.Models.ReportModels;

/// <summary>One outstanding receivable or payable — invoice/bill balance or party credit remaining.</summary>
public class OutstandingStatementRow
{
    /// <summary>
    /// True for party credit rows, where Balance is unused credit rather than an amount owed and
    /// DueDate stays null.
    /// </summary>
    public bool IsCredit { get; set; }

    public string DocType { get; set; } = "";

    public int DocId { get; set; }
    /// <summary>
    /// Only meaningful when IsCredit is true; it holds the source type of the party credit.
    /// </summary>
    public int CreditSourceType { get; set; }
    /// <summary>
    /// Has no default, unlike FullVchNo, so it is null until assigned.
    /// </summary>
    public string RefNumber { get; set; }
    public string FullVchNo { get; set; } = "";

    public DateTime VchDateTime { get; set; }

    /// <summary>Invoice/bill due date; null for credits and for invoices with no due date set.</summary>
    public DateTime? DueDate { get; set; }

    public string? BranchName { get; set; }

    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyType { get; set; } = "";
    public string? PartyCode { get; set; }
    public int GroupId { get; set; }
    public string? GroupName { get; set; }
    public string? PartyRegionalName { get; set; }
    public string? PartyAddress { get; set; }
    public string? PartyVatRegNo { get; set; }
    public string? PartyPhone { get; set; }
    public string? PartyEmail { get; set; }
    public string? PartyContact { get; set; }

    /// <summary>Invoice/bill grand total, or the credit's original amount.</summary>
    public decimal Amount { get; set; }

    public decimal Paid { get; set; }
    public decimal CreditApplied { get; set; }
    public decimal WriteOff { get; set; }

    /// <summary>Outstanding balance (invoices) or unused credit (credits).</summary>
    public decimal Balance { get; set; }

    /// <summary>Days past the vch date.</summary>
    public int AgeDays { get; set; }

    /// <summary>Days past the due date.</summary>
    public int DaysOverdue { get; set; }

    /// <summary>Raw aging bucket; BucketLabel holds the display text.</summary>
    public int Bucket { get; set; }
    public string BucketLabel { get; set; } = "";

    public string StatusText { get; set; } = "";
}
