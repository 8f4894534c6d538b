using System.Data;
using System.Diagnostics;
using System.IO;

namespace ObsaLia.Counter.Services;

/// <summary>
/// Prints through Crystal Reports by way of the print helper program chosen in Settings
/// (FiscalCrystalPrint.exe): the document's data set is written with its schema to a file, and the
/// helper prints it with the printer's report file.
/// </summary>
public static class CrystalPrinter
{
    /// <summary>Runs the helper and waits for it; a failure throws with the helper's own error text.</summary>
    public static async Task PrintAsync(DataSet data, CounterPrinter printer, string? helperPath, bool preview)
    {
        if (string.IsNullOrWhiteSpace(helperPath) || !File.Exists(helperPath))
            throw new InvalidOperationException("The Crystal print helper (FiscalCrystalPrint.exe) is not found. Choose it in Settings.");

        Directory.CreateDirectory(ClientSettings.TempFolder);
        var dataFile = Path.Combine(ClientSettings.TempFolder, $"crystal-{Guid.NewGuid():N}.xml");
        data.WriteXml(dataFile, XmlWriteMode.WriteSchema);
        try
        {
            var start = new ProcessStartInfo(helperPath)
            {
                UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            foreach (var argument in new[] { "--report", printer.CrystalReportPath ?? "", "--data", dataFile,
                         "--printer", printer.PrinterName ?? "", "--copies", Math.Max(1, printer.Copies).ToString() })
                start.ArgumentList.Add(argument);
            if (preview) start.ArgumentList.Add("--preview");

            using var process = Process.Start(start)!;
            var output = process.StandardOutput.ReadToEndAsync();
            var error = await process.StandardError.ReadToEndAsync();
            await output;
            await process.WaitForExitAsync();
            if (process.ExitCode != 0)
                throw new InvalidOperationException(string.IsNullOrWhiteSpace(error)
                    ? $"The Crystal print helper stopped with code {process.ExitCode}." : error.Trim());
        }
        finally
        {
            File.Delete(dataFile);
        }
    }
}
