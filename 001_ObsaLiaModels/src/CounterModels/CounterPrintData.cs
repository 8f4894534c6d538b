using ObsaLia.Models.MasterModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Models.CounterModels;

/// <summary>
/// Whether an already-posted counter invoice may be printed.
/// </summary>
public class CounterEInvoiceCheck
{
    /// <summary>True when this invoice requires a ZATCA QR code.</summary>
    public bool QrRequired { get; set; }
    /// <summary>True when the saved invoice's QR string is present.</summary>
    public bool HasQr { get; set; }
    /// <summary>When set, printing is blocked for this reason.</summary>
    public string? PrintBlockedReason { get; set; }
    public string? Error { get; set; }

    /// <summary>The single reason printing should be blocked, or null when there isn't one.</summary>
    public string? Problem
    {
        get
        {
            // An explicit block reason always takes priority over the QR check.
            if (PrintBlockedReason is { } b) return b;
            // Printing needs no QR problem reported when no QR is required or when one is already
            // present.
            if (!QrRequired || HasQr) return null;
            // Example: with Error set to "timeout" this reads "...could not be generated:
            // timeout". With a blank Error the sentence ends with a full stop.
            return "The ZATCA QR code for this invoice could not be generated"
                + (string.IsNullOrWhiteSpace(Error) ? "." : $": {Error}");
        }
    }
}

public class CounterPrintData
{
    public InvoiceMaster Invoice { get; set; } = new();
    public TenantCompany? Company { get; set; }
    public string? CompanyCity { get; set; }
    public string? CompanyCountry { get; set; }
    /// <summary>"Invoice" by default.</summary>
    public string DocumentType { get; set; } = "Invoice";
    /// <summary>
    /// QR code image encoded as base64, ready to embed in the printed page.
    /// </summary>
    public string? QrImageBase64 { get; set; }
    public string? PrintBlockedReason { get; set; }
    /// <summary>Return-only fields — the original invoice number/date.</summary>
    public string? OriginalInvoiceNo { get; set; }
    public DateTime? OriginalInvoiceDate { get; set; }
    /// <summary>Null/empty for anything but a return.</summary>
    public string? Reason { get; set; }
    public DateTime? ExpiryDate { get; set; }
}
