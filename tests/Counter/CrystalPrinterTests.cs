/*
 * Runs CrystalPrinter.PrintAsync with the FiscalCrystalPrint helper that sits next to the test
 * binaries, feeding it a one-line receipt built on InvoiceDataSet.CreateEmpty. One case prints and
 * expects no crystal-* file left in ClientSettings.TempFolder. The other expects
 * InvalidOperationException messages that point the cashier to Settings.
 */
using ObsaLia.Counter.Services;

namespace ObsaLia.Tests.Counter;

public class CrystalPrinterTests
{
    private static readonly string Helper = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "FiscalCrystalPrint.exe" : "FiscalCrystalPrint");

    /// <summary>
    /// The positional Rows.Add values follow each table's column order from CreateEmpty, so a
    /// column added or moved there shifts these values.
    /// </summary>
    private static System.Data.DataSet Receipt()
    {
        var data = InvoiceDataSet.CreateEmpty();
        data.Tables["Company"]!.Rows.Add("Al Waha Retail", null, null, null, "300123456700003");
        var invoice = data.Tables["Invoice"]!.NewRow();
        (invoice["Id"], invoice["InvoiceNo"], invoice["InvoiceDate"], invoice["DocumentType"]) = (1, "RUH-INV-00001", new DateTime(2026, 12, 13, 10, 0, 0), "Invoice");
        (invoice["TotalTaxable"], invoice["TotalTax"], invoice["GrandTotal"]) = (100m, 15m, 115m);
        data.Tables["Invoice"]!.Rows.Add(invoice);
        data.Tables["Lines"]!.Rows.Add(1, 1, "1002", "Dates Box 1kg", null, null, "PCS", 2.5m, 40m, 100m, 0m, 40m, 100m, "VAT 15%", 15m, 15m, 115m);
        return data;
    }

    [Fact]
    public async Task The_helper_prints_the_receipt_with_the_printers_report()
    {
        // The report is an empty temp file. Only two results are checked: that PrintAsync returns,
        // and that its crystal-* temp files are gone afterwards.
        var report = Path.GetTempFileName();
        var printer = new CounterPrinter { PrintMode = PrintMode.Crystal, CrystalReportPath = report, PrinterName = "Thermal", Copies = 2 };

        await CrystalPrinter.PrintAsync(Receipt(), printer, Helper, preview: false);

        Assert.Empty(Directory.GetFiles(ClientSettings.TempFolder, "crystal-*"));
    }

    [Fact]
    public async Task A_missing_report_or_helper_fails_with_a_message()
    {
        var printer = new CounterPrinter { PrintMode = PrintMode.Crystal, CrystalReportPath = "/nowhere/Receipt.rpt" };

        var failed = await Assert.ThrowsAsync<InvalidOperationException>(() => CrystalPrinter.PrintAsync(Receipt(), printer, Helper, false));
        // When the helper exists but the report file does not, the message names the missing path.
        Assert.Equal("The Crystal report file cannot be found: /nowhere/Receipt.rpt. Choose it in Settings.", failed.Message);

        // A null helper path also fails with InvalidOperationException; only the Settings hint in
        // that message is fixed.
        var noHelper = await Assert.ThrowsAsync<InvalidOperationException>(() => CrystalPrinter.PrintAsync(Receipt(), printer, null, false));
        Assert.Contains("Choose it in Settings", noHelper.Message);
    }
}
