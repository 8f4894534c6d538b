/*
 * Row shapes for tax reports: per-party tax totals, VAT return box lines, and tax amounts per
 * component tax.
 */
namespace ObsaLia.Models.ReportModels;

public class TaxPartyRow
{
    public int PartyId { get; set; }
    /// <summary>
    /// Unlike the strings in the other rows, these have no initializer, so they start as null.
    /// </summary>
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public string PartyVatNo { get; set; }
    public int DocumentCount { get; set; }
    public decimal TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal ReturnTaxableAmount { get; set; }
    public decimal ReturnTaxAmount { get; set; }
    public decimal NetTaxableAmount { get; set; }
    public decimal NetTaxAmount { get; set; }
}
public class VatReturnRow
{
    public string Section { get; set; } = "";
    public string Box { get; set; } = "";
    public string Description { get; set; } = "";
    /// <summary>
    /// Nullable, unlike TaxAmount, so a row can leave its taxable amount empty.
    /// </summary>
    public decimal? TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public bool IsTotal { get; set; }
}
public class TaxComponentRow
{
    /// <summary>
    /// Identifies the component tax that each row totals, alongside its name and rate.
    /// </summary>
    public int ComponentTaxId { get; set; }
    public string ComponentName { get; set; } = "";
    public decimal ComponentRate { get; set; }
    public string Direction { get; set; } = "";
    public decimal TaxableAmount { get; set; }
    public decimal TaxAmount { get; set; }
}
