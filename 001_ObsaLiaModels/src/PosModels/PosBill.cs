using ObsaLia.Models;

namespace ObsaLia.Models.PosModels;

/// <summary>
/// Printable bill for one order. A split bill keeps one PosBillCheck per check, and the bill-level
/// amounts are rolled up from those checks.
/// </summary>
public class PosBill
{
    public string      CompanyName { get; set; } = "";
    // Arabic legal name.
    public string? CompanyNameRegional { get; set; }
    public string?     BranchName  { get; set; }
    public int         OrderNo     { get; set; }
    public string?     TableName   { get; set; }
    public int         Guests      { get; set; }
    public string?     WaiterName  { get; set; }
    public DateTime    PrintedAt   { get; set; }

    /// <summary>
    /// Empty list is valid. All four bill totals then come out as 0.
    /// </summary>
    public List<PosBillCheck> Checks { get; set; } = new();

    // Sums across every check — a split bill's cover sheet totals it all.
    public decimal TaxableAmount => Checks.Sum(c => c.TaxableAmount);
    /// <summary>
    /// Recomputed on every read and never stored. Changing a check's amounts changes the bill total
    /// at once.
    /// </summary>
    public decimal TaxAmount     => Checks.Sum(c => c.TaxAmount);
    public decimal RoundOffAmount => Checks.Sum(c => c.RoundOffAmount);
    /// <summary>
    /// Example: checks totalling 57.50 and 42.50 give 100.00 here, including any roundoff already
    /// in each check's own total.
    /// </summary>
    public decimal TotalAmount   => Checks.Sum(c => c.TotalAmount);
}

/// <summary>
/// One check on a bill — its fiscal totals and its lines. Every check
/// carries its own tax, roundoff, and total.
/// </summary>
public class PosBillCheck
{
    /// <summary>
    /// Sequence of this check within the bill.
    /// </summary>
    public int CheckNo { get; set; }

    // Per-check totals.
    public decimal TaxableAmount  { get; set; }
    public decimal TaxAmount      { get; set; }
    public decimal RoundOffAmount { get; set; }
    public decimal TotalAmount    { get; set; }

    /// <summary>
    /// Lines belong to this check only. The bill-level totals never read them, only the check's
    /// stored amounts.
    /// </summary>
    public List<PosReceiptLine> Lines { get; set; } = new();
}
