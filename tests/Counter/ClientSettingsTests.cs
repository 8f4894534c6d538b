/*
 * ClientSettings.Load turns a flat single-printer settings.json into the printer-slot layout, Save
 * writes only the new layout, and a second Load reads it back unchanged. The file sits under
 * LocalData.Folder because the tests redirect the local data folder there.
 */
using ObsaLia.Counter.Services;

namespace ObsaLia.Tests.Counter;

public class ClientSettingsTests
{
    private static readonly string File = Path.Combine(LocalData.Folder, "FiscalCounter", "settings.json");

    [Fact]
    public void Settings_are_saved_and_an_old_single_printer_file_moves_into_slot_one()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(File)!);
        // The flat layout keeps PrintMode, PrinterName, Copies and RdlcRollPaper at the top level.
        // PrintMode 3 reads back below as PrintMode.Rdlc in the slot titled Receipt.
        System.IO.File.WriteAllText(File, """{ "ApiBaseUrl": "http://127.0.0.1:5117/", "BranchId": 2, "PrintMode": 3, "PrinterName": "Thermal", "Copies": 2, "RdlcRollPaper": false }""");

        var settings = ClientSettings.Load();

        Assert.Equal(3, settings.Printers.Count);
        var receipt = settings.Printers[0];
        Assert.Equal(("Receipt", PrintMode.Rdlc, "Thermal", 2, false), (receipt.Title, receipt.PrintMode, receipt.PrinterName, receipt.Copies, receipt.RdlcRollPaper));
        Assert.All(settings.Printers.Skip(1), p => Assert.False(p.IsOn));
        Assert.Equal([receipt], settings.ActivePrinters);
        Assert.Equal((PrintMode.Html, "Thermal"), (settings.CreditNotePrinter.PrintMode, settings.CreditNotePrinter.PrinterName));

        settings.ScaleBarcodes = true;
        settings.Save();
        // After Save the top-level PrinterName is gone, and the old printer values now live only
        // in the first slot.
        using (var saved = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(File)))
            Assert.False(saved.RootElement.TryGetProperty("PrinterName", out _));
        var again = ClientSettings.Load();
        Assert.True(again.ScaleBarcodes);
        Assert.Equal(("Thermal", 2, "http://127.0.0.1:5117/"), (again.Printers[0].PrinterName, again.Printers[0].Copies, again.ApiBaseUrl));
    }
}
