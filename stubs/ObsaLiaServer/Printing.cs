// Part of the back-office server stand-in (see Program.cs): the e-invoice QR code, the print data
// (its text, and a PNG of it drawn with QRCoder) and a plain HTML receipt of each document.
using System.Globalization;
using System.Net;
using System.Text;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.EInvoicingModels;
using ObsaLia.Models.TransModels;
using ObsaLia.Models.TransModels.SalesModels;
using QRCoder;

namespace ObsaLia.Server;

public partial class Store
{
    private InvoiceMaster? Invoice(Session session, int id) =>
        Invoices.FirstOrDefault(i => i.Id == id && Branch(session, i.BranchId) is not null);

    /// <summary>
    /// Under a Saudi regime the invoice needs a QR code: it is made from the seller, VAT number,
    /// time, total and VAT (the TLV fields of a simplified invoice's QR) and kept on the invoice.
    /// </summary>
    public (CounterEInvoiceCheck?, string?) EInvoice(Session session, int invoiceId)
    {
        if (Invoice(session, invoiceId) is not { } invoice) return (null, "The invoice is not found.");
        var regime = (EInvoiceRegime)Data.Preference.EInvoiceRegime;
        var required = regime is EInvoiceRegime.KsaPhase1 or EInvoiceRegime.KsaPhase2;
        if (required && string.IsNullOrEmpty(invoice.EInvoice?.QrCode))
        {
            var fields = new[]
            {
                Data.Company.CompanyRegName ?? Data.Company.Name, Data.Company.CompanyVatRegNumber,
                invoice.VchDateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                invoice.TotalAmountWithTax.ToString("0.00", CultureInfo.InvariantCulture),
                invoice.TotalTaxAmount.ToString("0.00", CultureInfo.InvariantCulture),
            };
            var tlv = fields.SelectMany((value, i) =>
            {
                var bytes = Encoding.UTF8.GetBytes(value ?? "");
                return new[] { (byte)(i + 1), (byte)bytes.Length }.Concat(bytes);
            }).ToArray();
            invoice.EInvoice = new EInvoiceRecord
            {
                RefType = "Invoice", RefTrId = invoice.Id, Regime = regime, Status = EInvoiceStatus.NotApplicable, QrCode = Convert.ToBase64String(tlv),
                SellerNameEnSnapshot = fields[0], SellerVatNumberSnapshot = fields[1],
            };
        }
        return (new CounterEInvoiceCheck { QrRequired = required, HasQr = !string.IsNullOrEmpty(invoice.EInvoice?.QrCode) }, null);
    }

    /// <summary>An estimate or a credit note in the invoice's shape, which is what the print data carries.</summary>
    private InvoiceMaster AsInvoice<TDetail>(ICustomerItemTransactionMaster<TDetail> doc, int? warehouseId, InvoiceMode mode) where TDetail : IItemLine
    {
        var customer = Customer(doc.CustomerId);
        return new InvoiceMaster
        {
            Id = doc.Id, VchTypeId = doc.VchTypeId, VchNo = doc.VchNo, FullVchNo = doc.FullVchNo, VchDateTime = doc.VchDateTime, BranchId = doc.BranchId,
            WarehouseId = warehouseId, CustomerId = doc.CustomerId, SalesManId = doc.SalesManId, InvoiceMode = mode, Note = doc.Note, RefNumber = doc.RefNumber,
            CurrencyId = doc.CurrencyId, ExchangeRate = doc.ExchangeRate, TotalAmount = doc.TotalAmount, TotalLineDiscount = doc.TotalLineDiscount,
            DocumentDiscountType = doc.DocumentDiscountType, DocumentDiscountValue = doc.DocumentDiscountValue, DocumentDiscountAmount = doc.DocumentDiscountAmount,
            TotalDiscountAmount = doc.TotalDiscountAmount, TotalAmountAfterDiscount = doc.TotalAmountAfterDiscount, TotalTaxableAmount = doc.TotalTaxableAmount,
            TotalTaxAmount = doc.TotalTaxAmount, RoundOffAmount = doc.RoundOffAmount, TotalAmountWithTax = doc.TotalAmountWithTax, UserIdAdd = doc.UserIdAdd,
            BranchName = Data.Branches.FirstOrDefault(b => b.BranchId == doc.BranchId)?.BranchName,
            WarehouseName = Data.Branches.SelectMany(b => b.Warehouses).FirstOrDefault(w => w.Id == warehouseId)?.WarehouseName,
            CustomerName = doc.CustomerName, CustomerCode = doc.CustomerCode, CustomerTaxNumber = customer?.VatRegNo, CustomerBillAddress = customer?.BillAddress,
            SalesmanName = doc.SalesmanName, CurrencyCode = BaseCurrencyCode,
            Details = doc.Details.Select(d => new InvoiceDetail
            {
                Id = d.Id, LineNo = d.LineNo, ItemId = d.ItemId, ItemCode = d.ItemCode, ItemName = d.ItemName, Description = d.Description, UnitId = d.UnitId,
                UnitCode = d.UnitCode, Qty = d.Qty, Rate = d.Rate, DiscRate = d.DiscRate, LineAmount = d.LineAmount, LineDiscount = d.LineDiscount,
                LineAmountAfterDiscount = d.LineAmountAfterDiscount, DocumentDiscountAllocated = d.DocumentDiscountAllocated, TotalDiscount = d.TotalDiscount,
                AmountAfterDiscount = d.AmountAfterDiscount, TaxId = d.TaxId, TaxName = d.TaxName, LineTaxableAmount = d.LineTaxableAmount,
                LineTaxAmount = d.LineTaxAmount, LineAmountWithTax = d.LineAmountWithTax,
            }).ToList(),
        };
    }

    /// <summary>The company and one document with its lines: an invoice, a credit note (with the
    /// invoice it returns and why) or an estimate (with its expiry date).</summary>
    public (CounterPrintData?, string?) PrintData(Session session, string kind, int id)
    {
        var data = new CounterPrintData { Company = Data.Company, CompanyCity = Data.Company.CityName, CompanyCountry = Data.Company.country?.Name };
        switch (kind)
        {
            case "invoice" when Invoice(session, id) is { } invoice:
                data.Invoice = invoice;
                break;
            case "creditnote" when CreditNotes.FirstOrDefault(c => c.Id == id && Branch(session, c.BranchId) is not null) is { } note:
                var source = Invoices.First(i => i.Id == note.SourceInvoiceId);
                data.Invoice = AsInvoice(note, note.WarehouseId, source.InvoiceMode);
                (data.DocumentType, data.OriginalInvoiceNo, data.OriginalInvoiceDate, data.Reason) = ("Credit note", source.FullVchNo, source.VchDateTime, note.Reason);
                break;
            case "estimate" when Estimates.FirstOrDefault(e => e.Id == id && Branch(session, e.BranchId) is not null) is { } estimate:
                data.Invoice = AsInvoice(estimate, null, InvoiceMode.Cash);
                (data.DocumentType, data.ExpiryDate) = ("Estimate", estimate.ExpiryDate);
                break;
            default:
                return (null, $"The {kind} is not found.");
        }
        data.Invoice.Client = Customer(data.Invoice.CustomerId);
        if (data.Invoice.EInvoice?.QrCode is { Length: > 0 } qr)
            data.QrImageBase64 = Convert.ToBase64String(PngByteQRCodeHelper.GetQRCode(qr, QRCodeGenerator.ECCLevel.M, 4));
        return (data, null);
    }

    /// <summary>A plain 80 mm HTML receipt of the document, every value HTML-encoded.</summary>
    public (string?, string?) PreviewHtml(Session session, string kind, int id)
    {
        var (data, error) = PrintData(session, kind, id);
        if (data is null) return (null, error);
        var doc = data.Invoice;
        static string E(object? value) => WebUtility.HtmlEncode(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
        static string M(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture);
        var html = new StringBuilder("<!doctype html><html><head><meta charset=\"utf-8\"><title>")
            .Append(E($"{data.DocumentType} {doc.FullVchNo}"))
            .Append("</title><style>body{font-family:Arial,sans-serif;font-size:12px;width:72mm;margin:0 auto}h1,h2,p{text-align:center;margin:3px 0}")
            .Append("h1{font-size:15px}h2{font-size:13px}table{width:100%;border-collapse:collapse}td{padding:2px 0;vertical-align:top}.n{text-align:right}.t td{border-top:1px solid #000;font-weight:bold}</style></head><body>")
            .Append("<h1>").Append(E(data.Company?.CompanyRegName ?? data.Company?.Name)).Append("</h1>")
            .Append("<p>").Append(E(data.Company?.CompanyAddress)).Append("</p><p>VAT No. ").Append(E(data.Company?.CompanyVatRegNumber)).Append("</p>")
            .Append("<h2>").Append(E(data.DocumentType)).Append("</h2>")
            .Append("<p>").Append(E(doc.FullVchNo)).Append(" &middot; ").Append(E(doc.VchDateTime.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture))).Append("</p>")
            .Append("<p>").Append(E(doc.CustomerName)).Append("</p>");
        if (data.OriginalInvoiceNo is not null) html.Append("<p>Against invoice ").Append(E(data.OriginalInvoiceNo)).Append(' ').Append(E(data.Reason)).Append("</p>");
        if (data.ExpiryDate is { } expiry) html.Append("<p>Valid until ").Append(E(expiry.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture))).Append("</p>");
        html.Append("<table>");
        foreach (var line in doc.Details)
            html.Append("<tr><td>").Append(E(line.ItemName)).Append("<br>").Append(E($"{line.Qty:0.###} {line.UnitCode} x {M(line.Rate)}"))
                .Append("</td><td class=\"n\">").Append(M(line.LineAmountWithTax)).Append("</td></tr>");
        foreach (var (label, value) in new[] { ("Discount", doc.TotalDiscountAmount), ("Taxable", doc.TotalTaxableAmount), ("VAT", doc.TotalTaxAmount), ("Round off", doc.RoundOffAmount) })
            if (value != 0 || label is "Taxable" or "VAT") html.Append("<tr><td>").Append(label).Append("</td><td class=\"n\">").Append(M(value)).Append("</td></tr>");
        html.Append("<tr class=\"t\"><td>Total ").Append(E(doc.CurrencyCode)).Append("</td><td class=\"n\">").Append(M(doc.TotalAmountWithTax)).Append("</td></tr></table>");
        if (!string.IsNullOrEmpty(data.QrImageBase64)) html.Append("<p><img alt=\"QR code\" width=\"120\" src=\"data:image/png;base64,").Append(data.QrImageBase64).Append("\"></p>");
        return (html.Append("</body></html>").ToString(), null);
    }
}
