namespace ObsaLia.Models.PosModels;

/// <summary>
/// A posted sale as offered for returns, with its returnable lines.
/// </summary>
public class PosReturnSource
{
    public int InvoiceId { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public int OrderNo { get; set; }
    public string? CustomerName { get; set; }
    public decimal TotalAmount { get; set; }
    public List<PosReturnLine> Lines { get; set; } = new();
}

public class PosReturnLine
{
    public int DetailId { get; set; }
    /// <summary>
    /// A set ParentDetailId ties a line, such as a modifier, to the line it belongs under.
    /// </summary>
    public int? ParentDetailId { get; set; }
    public string Text { get; set; } = "";
    public decimal Qty { get; set; }
    public decimal ReturnedQty { get; set; }
    /// <summary>
    /// Remaining quantity that can still be returned. Example: sold 3, returned 1, so 2 are
    /// returnable.
    /// </summary>
    public decimal Returnable => Qty - ReturnedQty;
    public decimal AmountWithTax { get; set; }
    /// <summary>
    /// Tells whether returning this line puts stock back.
    /// </summary>
    public bool Restocks { get; set; }
}

/// <summary>
/// A return request — the picked lines, refunds and optional approval.
/// </summary>
public class PosReturnRequest
{
    public int InvoiceId { get; set; }
    public int ReasonId { get; set; }
    public string? Note { get; set; }
    public List<PosReturnPick> Lines { get; set; } = new();
    public List<PosPaymentInput> Refunds { get; set; } = new();
    public int? ApproverUserId { get; set; }
    public string? ApproverPin { get; set; }
    /// <summary>
    /// When true, the return is only computed and validated, not posted.
    /// </summary>
    public bool PreviewOnly { get; set; }
}

public class PosReturnPick
{
    /// <summary>
    /// Qty is the amount to return for that detail line and is expected within its Returnable.
    /// </summary>
    public int DetailId { get; set; }
    public decimal Qty { get; set; }
}

/// <summary>
/// Result of posting a return.
/// </summary>
public class PosReturnResult
{
    public int CreditNoteId { get; set; }
    public string? FullVchNo { get; set; }
    public decimal RefundAmount { get; set; }
    public decimal TaxAmount { get; set; }
    /// <summary>
    /// PrintWarning carries the print problem text when the receipt could not be queued.
    /// </summary>
    public bool ReceiptQueued { get; set; }
    public string? PrintWarning { get; set; }
}
