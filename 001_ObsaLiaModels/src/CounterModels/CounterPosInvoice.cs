using ObsaLia.Models.MasterModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Models.CounterModels;

/// <summary>Listing row of the Counter's own sales.</summary>
public class CounterInvoiceRow
{
    public int Id { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public InvoiceMode InvoiceMode { get; set; }
    public string? CustomerName { get; set; }
    public decimal TotalAmountWithTax { get; set; }
    public InvoiceStatus Status { get; set; }
    public string? CreatedBy { get; set; }
}

/// <summary>
/// One posted sale the Counter terminal may take a return against.
/// </summary>
public class CounterReturnSource
{
    public int InvoiceId { get; set; }
    public string FullVchNo { get; set; } = "";
    public DateTime VchDateTime { get; set; }
    public InvoiceMode InvoiceMode { get; set; }
    public int BranchId { get; set; }
    public int CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public decimal TotalAmountWithTax { get; set; }
    public List<CounterReturnLine> Lines { get; set; } = [];
}

public class CounterReturnLine
{
    public int InvoiceDetailId { get; set; }
    public int LineNo { get; set; }
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public string? UnitCode { get; set; }
    public decimal Qty { get; set; }
    public decimal ReturnedQty { get; set; }
    public decimal LineAmountWithTax { get; set; }

    /// <summary>
    /// Clamped at zero, so a line returned beyond its quantity shows nothing left rather than a
    /// negative amount.
    /// </summary>
    public decimal RemainingQty => Math.Max(0, Qty - ReturnedQty);

    /// <summary>Display only — derived as LineAmountWithTax / Qty.</summary>
    public decimal PricePerUnit => Qty > 0 ? Math.Round(LineAmountWithTax / Qty, 2) : 0m;
}

/// <summary>One returned line as the cashier picks it — identified by the original
/// invoice's detail id.</summary>
public class CounterReturnPick
{
    public int InvoiceDetailId { get; set; }
    public decimal Qty { get; set; }
}

public class CounterReturnRequest
{
    /// <summary>
    /// Identifies the request so a retry of the same return can be recognised. IsDuplicate in the
    /// result reports such a case.
    /// </summary>
    public Guid RequestId { get; set; }
    public DateTime VchDateTime { get; set; }
    public int InvoiceId { get; set; }
    public int BranchId { get; set; }
    public int WarehouseId { get; set; }
    public string? Reason { get; set; }
    /// <summary>Refund the customer right after the credit note is posted.</summary>
    public bool RefundNow { get; set; }
    /// <summary>Optional payment mode for the refund.</summary>
    public int? PayModeId { get; set; }
    /// <summary>
    /// Each pick refers to a line of InvoiceId by its detail id. Qty is the amount to return now.
    /// </summary>
    public List<CounterReturnPick> Lines { get; set; } = [];
}

public class CounterReturnResult
{
    public int CreditNoteId { get; set; }
    public string FullVchNo { get; set; } = "";
    public decimal TotalAmountWithTax { get; set; }
    public bool Refunded { get; set; }
    public string? RefundFullVchNo { get; set; }
    /// <summary>Set when a refund was requested but failed — the credit note itself stays posted
    /// either way.</summary>
    public string? RefundError { get; set; }
    /// <summary>
    /// True when this RequestId was already posted, in which case the result describes the earlier
    /// posting.
    /// </summary>
    public bool IsDuplicate { get; set; }
}

public class CounterPostResult
{
    public int Id { get; set; }
    public string FullVchNo { get; set; } = "";
    public int VchNo { get; set; }
    public DateTime VchDateTime { get; set; }
    public decimal TotalAmountWithTax { get; set; }
    /// <summary>
    /// True when RequestId matched an earlier posting, so a retried sale returns that posting
    /// rather than creating a second invoice.
    /// </summary>
    public bool IsDuplicate { get; set; }
}
