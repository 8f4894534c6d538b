using ObsaLia.Models;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Models.CounterModels;

/// <summary>
/// Posting a counter sale reuses the InvoiceMaster model.
/// </summary>
public class CounterInvoiceRequest
{
    /// <summary>
    /// Lets a retried post be recognised instead of creating a second invoice.
    /// </summary>
    public Guid RequestId { get; set; }
    public InvoiceMaster Invoice { get; set; } = new();
}

public class CounterEstimateRequest
{
    public Guid RequestId { get; set; }
    public EstimateMaster Estimate { get; set; } = new();
}
