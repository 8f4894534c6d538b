namespace ObsaLia.Models.ReportModels;

/// <summary>One line of the Party Ledger statement, already grouped per party with a subtotal row per party.</summary>
public class PartyLedgerRow
{
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string? PartyCode { get; set; }

    /// <summary>Line = movement, PartySubtotal = per-party totals, GrandTotal = overall totals.</summary>
    public string RowType { get; set; } = "Line";

    public DateTime TranDate { get; set; }
    public int RefTrId { get; set; }

    /// <summary>Source-document type — how the line ties back to its source document.</summary>
    public string RefType { get; set; } = "";

    public string? DocumentNo { get; set; }
    public string? BranchName { get; set; }
    public string? Narration { get; set; }

    /// <summary>
    /// Debit and Credit are the movement on Line rows; on subtotal and total rows they hold the
    /// summed figures.
    /// </summary>
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }

    /// <summary>Running balance; positive = the party owes us, negative = we owe the party.</summary>
    public decimal Balance { get; set; }

    /// <summary>Dr / Cr label for the running balance on Line and Subtotal rows.</summary>
    public string BalanceSide { get; set; } = "";
}
