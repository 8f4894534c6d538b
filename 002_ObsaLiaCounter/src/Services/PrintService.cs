using System.Windows;
using ObsaLia.Counter.Views;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Services;

/// <summary>
/// Prints saved invoices, credit notes and estimates on the counter's printers: as HTML, through
/// Crystal Reports, or through an RDLC report, each optionally previewed first.
/// </summary>
public class PrintService(CounterSession session)
{
    /// <summary>Prints the invoice on its printer(s). With a preview, the formatted receipt is
    /// shown before printing; otherwise a separate preview setting governs.</summary>
    public async Task<bool> PrintInvoiceAsync(int invoiceId, decimal tendered, Window owner,
        bool? preview = null)
    {
        var settings = session.Settings;
        // An explicit preview argument overrides the counter's PreviewBeforePrint setting; null
        // falls back to it.
        var showPreview = preview ?? settings.PreviewBeforePrint;

        // First, make sure the invoice has been reported to ZATCA. One that is not must be
        // sent again, or not printed now.
        await EnsureZatcaReadyAsync(invoiceId, owner);

        // Printer choice comes after the ZATCA gate, so a blocked invoice never opens the printer
        // chooser.
        var printers = ChoosePrinters(owner, "invoice");
        // Cancelling the chooser returns false without printing; no printers at all throws inside
        // ChoosePrinters instead.
        if (printers.Count == 0) return false;

        // The report printers need the invoice's data; get it once, not once per printer.
        CounterPrintData? data = null;

        // Every chosen printer is tried even if an earlier one fails; the failures are joined into
        // one exception afterwards.
        await PrintEachAsync(printers, async printer =>
        {
            switch (printer.PrintMode)
            {
                case PrintMode.Html:
                    // forPrint is the opposite of showPreview: a previewed receipt is fetched in
                    // its preview form, a direct print in its print form.
                    var html = await GetHtmlAsync(invoiceId, printer.HtmlTemplateId, forPrint: !showPreview);
                    if (showPreview)
                        new HtmlPreviewWindow(html, printer.PrinterName, printer.Copies) { Owner = owner }.ShowDialog();
                    else
                        await HtmlPrinter.PrintAsync(html, printer.PrinterName, printer.Copies);
                    break;

                case PrintMode.Crystal:
                    // A blocked invoice may still be previewed, but not printed.
                    data ??= await GetPrintDataAsync(invoiceId);
                    // The same check is needed in each report branch because the print data is
                    // only fetched there, not for HTML printers.
                    if (!string.IsNullOrEmpty(data.PrintBlockedReason) && !showPreview)
                        throw new InvalidOperationException(data.PrintBlockedReason);
                    await CrystalPrinter.PrintAsync(InvoiceDataSet.Build(data, session, tendered),
                        printer, settings.CrystalHelperPath, showPreview);
                    break;

                case PrintMode.Rdlc:
                    data ??= await GetPrintDataAsync(invoiceId);
                    if (!string.IsNullOrEmpty(data.PrintBlockedReason) && !showPreview)
                        throw new InvalidOperationException(data.PrintBlockedReason);
                    await RdlcPrinter.PrintAsync(InvoiceDataSet.Build(data, session, tendered),
                        printer, owner, showPreview);
                    break;
            }
        });
        // True means printing was attempted on every chosen printer without error; any failure has
        // already thrown.
        return true;
    }

    /// <summary>Prints a refund's credit note on the credit note printer.</summary>
    public Task<bool> PrintCreditNoteAsync(int creditNoteId, Window owner, bool? preview = null)
        => PrintDocumentAsync(session.Settings.CreditNotePrinter, "credit note", creditNoteId, owner, preview,
            forPrint => $"api/creditnote/{creditNoteId}/preview-html?forPrint={(forPrint ? "true" : "false")}",
            $"api/counter/creditnote/{creditNoteId}/print-data");

    /// <summary>Prints an estimate from its preview page.</summary>
    public Task<bool> PrintEstimateAsync(int estimateId, Window owner, bool? preview = null)
        => PrintDocumentAsync(session.Settings.EstimatePrinter, "estimate", estimateId, owner, preview,
            _ => $"api/estimate/{estimateId}/preview-html", $"api/counter/estimate/{estimateId}/print-data");

    /// <summary>One credit note or estimate, on its printer — an HTML receipt, or the printer's
    /// Crystal or RDLC report.</summary>
    private async Task<bool> PrintDocumentAsync(CounterPrinter printer, string what, int id, Window owner,
        bool? preview, Func<bool, string> htmlUrl, string printDataUrl)
    {
        // A printer that is off skips the document silently, returning false rather than throwing.
        if (!printer.IsOn) return false;
        var showPreview = preview ?? session.Settings.PreviewBeforePrint;
        switch (printer.PrintMode)
        {
            case PrintMode.Html:
                // The template id is joined with '&' when the URL already has a query (credit
                // notes) and with '?' when it has none (estimates).
                var templateQuery = printer.HtmlTemplateId is > 0 ? $"{(htmlUrl(!showPreview).Contains('?') ? '&' : '?')}templateId={printer.HtmlTemplateId}" : "";
                var html = await session.Api.GetAsync<string>(htmlUrl(!showPreview) + templateQuery);
                if (!html.Success || string.IsNullOrEmpty(html.Data))
                    throw new InvalidOperationException(string.IsNullOrEmpty(html.Message)
                        ? $"The {what} could not be loaded for printing." : html.Message);
                if (showPreview)
                    new HtmlPreviewWindow(html.Data, printer.PrinterName, printer.Copies) { Owner = owner }.ShowDialog();
                else
                    await HtmlPrinter.PrintAsync(html.Data, printer.PrinterName, printer.Copies);
                break;

            case PrintMode.Crystal:
            case PrintMode.Rdlc:
                var pd = await session.Api.GetAsync<CounterPrintData>(printDataUrl);
                if (!pd.Success || pd.Data == null)
                    throw new InvalidOperationException(string.IsNullOrEmpty(pd.Message)
                        ? $"The {what} could not be loaded for printing." : pd.Message);
                var pdata = pd.Data;
                if (!string.IsNullOrEmpty(pdata.PrintBlockedReason) && !showPreview)
                    throw new InvalidOperationException(pdata.PrintBlockedReason);
                // Credit notes and estimates carry no tendered amount, so zero is passed.
                var docDataSet = InvoiceDataSet.Build(pdata, session, 0); // TENDERED is a sale's, not a refund's.
                if (printer.PrintMode == PrintMode.Crystal)
                    await CrystalPrinter.PrintAsync(docDataSet, printer, session.Settings.CrystalHelperPath, showPreview);
                else
                    await RdlcPrinter.PrintAsync(docDataSet, printer, owner, showPreview);
                break;
        }
        return true;
    }

    private async Task EnsureZatcaReadyAsync(int invoiceId, Window owner)
    {
        // Repeats until the invoice is printable or the user declines; each pass posts again,
        // which re-sends and re-checks.
        while (true)
        {
            var ereport = await session.Api.PostAsync<CounterEInvoiceCheck>(
                $"api/counter/invoice/{invoiceId}/einvoice");
            // A server without this endpoint skips the gate entirely and the invoice prints.
            if (!ereport.Success && ereport.ErrorDetails == "missing-endpoint") return; // an older server
            if (!ereport.Success || ereport.Data == null)
                throw new InvalidOperationException(string.IsNullOrEmpty(ereport.Message)
                    ? "The invoice's ZATCA status could not be checked." : ereport.Message);
            var problem = ereport.Data.Problem;
            if (problem == null) return; // already reported, or B2C — printable

            var retry = MessageBox.Show(owner,
                $"{problem}\n\nSend it to ZATCA again now?" +
                "\n(No = don't print it now; reprint it later from Today's sales.)",
                "ZATCA", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            // Declining throws ZatcaPrintBlockedException, so callers can tell this stop apart
            // from a failed print.
            if (retry != MessageBoxResult.Yes)
                throw new ZatcaPrintBlockedException(problem);
            // else loop: re-send, then re-check
        }
    }

    private List<CounterPrinter> ChoosePrinters(Window owner, string what)
    {
        var active = session.Settings.ActivePrinters;
        if (active.Count == 0)
            throw new InvalidOperationException("Printing is turned off for this counter. Set up a printer in Settings.");
        // A single active printer is used without asking.
        if (active.Count == 1) return active;

        // The chooser lists all configured printers, not only the active ones.
        var choice = new PrintChoiceWindow(session.Settings.Printers, what) { Owner = owner };
        // A closed or cancelled chooser yields an empty list, which the caller treats as "don't
        // print".
        return choice.ShowDialog() != true ? [] : choice.Selected;
    }

    /// <summary>Runs the whole job on each printer in turn; one printer failing doesn't hide the other's result.</summary>
    private async Task PrintEachAsync(List<CounterPrinter> printers, Func<CounterPrinter, Task> print)
    {
        var errors = new List<string>();
        foreach (var printer in printers)
        {
            try { await print(printer); }
            catch (Exception ex)
            {
                // With several printers each message is prefixed by the printer's title and
                // 1-based position in Settings.Printers, so the user sees which one failed.
                errors.Add(printers.Count == 1 ? ex.Message
                    : PrintChoiceWindow.TitleOf(printer, session.Settings.Printers.IndexOf(printer) + 1) + ": " + ex.Message);
            }
        }
        if (errors.Count > 0) throw new InvalidOperationException(string.Join("\n", errors));
    }

    /// <summary>The invoice's receipt HTML, as rendered by the server.</summary>
    private async Task<string> GetHtmlAsync(int invoiceId, int? templateId, bool forPrint)
    {
        // Only positive template ids are sent; null or zero leaves the server's default.
        var templateQuery = templateId is > 0 ? $"&templateId={templateId}" : "";
        var r = await session.Api.GetAsync<string>(
            $"api/invoice/{invoiceId}/preview-html?forPrint={(forPrint ? "true" : "false")}{templateQuery}");
        if (!r.Success || string.IsNullOrEmpty(r.Data))
            throw new InvalidOperationException(
                string.IsNullOrEmpty(r.Message) ? "The invoice could not be loaded for printing." : r.Message);
        return r.Data;
    }

    public async Task<CounterPrintData> GetPrintDataAsync(int invoiceId)
    {
        var r = await session.Api.GetAsync<CounterPrintData>($"api/counter/invoice/{invoiceId}/print-data");
        if (!r.Success || r.Data == null)
            throw new InvalidOperationException(
                string.IsNullOrEmpty(r.Message) ? "The invoice could not be loaded for printing." : r.Message);
        return r.Data;
    }
}

/// <summary>The one the ZATCA gate has stopped, so it isn't reported twice.</summary>
public class ZatcaPrintBlockedException(string message) : InvalidOperationException(message);
