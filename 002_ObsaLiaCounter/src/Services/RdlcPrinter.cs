using System.IO;
using System.Windows;
using ObsaLia.Counter.Views;
using Microsoft.Reporting.NETCore;

namespace ObsaLia.Counter.Services;

/// <summary>
/// Renders an invoice with an .rdlc report onto the counter's printer: first into print pages (and,
/// when asked, preview pages), then onto the paper. On roll paper the page height is fitted to the
/// rendered content.
/// </summary>
public static class RdlcPrinter
{
    /// <summary>The height, in inches, of the probe page a roll receipt is first rendered on; also
    /// the number of hundredths in an inch of the report's page sizes.</summary>
    private const double RollPageHeightIn = 100.0;
    /// <summary>
    /// Print pages and probe pages share this dpi, so probe pixel rows convert to inches by
    /// dividing by it.
    /// </summary>
    private const int RenderDpi = 96;
    /// <summary>
    /// Preview bitmaps are twice the render dpi, e.g. an 80 mm (≈3.15 in) roll is about 605 pixels
    /// wide.
    /// </summary>
    private const int PreviewDpi = 192;

    /// <summary>The report shipped with the counter, used when no report file is chosen.</summary>
    public static string BuiltInReportPath => Path.Combine(AppContext.BaseDirectory, "Reports", "Thermal80.rdlc");

    public class RenderedReport
    {
        /// <summary>The pages sent to the printer: EMF metafiles.</summary>
        public List<byte[]> PrintPages { get; } = [];

        /// <summary>The pages rendered for the preview: bitmaps at <see cref="PreviewDpi"/>, each the
        /// printed page's paper size, so <see cref="PreviewPages"/> maps to <see cref="PrintPages"/> 1:1.</summary>
        public List<byte[]> PreviewPages { get; } = [];

        public double PageWidthIn { get; set; }
        public double PageHeightIn { get; set; }
    }

    public static async Task PrintAsync(System.Data.DataSet data, CounterPrinter printer, Window? owner, bool preview)
    {
        var rendered = await Task.Run(() => Render(data, printer, withPreview: preview));
        if (preview)
            new RdlcPreviewWindow(rendered, printer.PrinterName, printer.Copies) { Owner = owner }.ShowDialog();
        else
            await Task.Run(() => Print(rendered, printer.PrinterName, printer.Copies));
    }

    /// <summary>The report with <paramref name="data"/> bound to each of its datasets.</summary>
    private static LocalReport CreateReport(System.Data.DataSet data, string? reportPath)
    {
        // A blank report path falls back to the report shipped with the counter.
        var path = string.IsNullOrWhiteSpace(reportPath) ? BuiltInReportPath : reportPath;
        if (!File.Exists(path))
            throw new InvalidOperationException($"The RDLC report file cannot be found: {path}. Choose it in Settings.");

        var report = new LocalReport();
        using (var file = File.OpenRead(path))
            report.LoadReportDefinition(file);

        // A dataset the report needs but isn't supplied is a design error.
        foreach (var name in report.GetDataSourceNames())
        {
            // Data tables the report doesn't name are ignored; only a missing one throws.
            var table = data.Tables[name]
                        ?? throw new InvalidOperationException(
                            $"The report uses a dataset \"{name}\" that Fiscal does not provide. Name the datasets " +
                            "Company, Invoice, Lines and Taxes.");
            report.DataSources.Add(new ReportDataSource(name, table));
        }
        return report;
    }

    /// <summary>Renders to print pages and preview pages alike (the latter only when asked).</summary>
    public static RenderedReport Render(System.Data.DataSet data, CounterPrinter printer, bool withPreview)
    {
        using var report = CreateReport(data, printer.RdlcReportPath);

        var pageSize = report.GetDefaultPageSettings();

        // Page height in inches, from the report's own paper size.
        var heightIn = pageSize.PaperSize.Height / RollPageHeightIn;

        List<byte[]> printStreams;
        if (!printer.RdlcRollPaper)
        {
            // The report's own page size is used as it is.
            printStreams = RenderPages(report, "EMF", null, RenderDpi);
        }
        else
        {
            // A roll printer takes whatever height the receipt renders to: render once on a tall
            // page, measure the content, then render again at that height.
            var probe = RenderPages(report, "PNG", RollPageHeightIn, RenderDpi);
            // More than one page on the 100-inch probe means the report forces a break, so
            // measuring can't shrink it.
            if (probe.Count > 1)
            {
                // Page break forced mid-receipt; keep the tall page.
                heightIn = RollPageHeightIn;
                printStreams = RenderPages(report, "EMF", heightIn, RenderDpi);
            }
            else
            {
                // Extend to include content and the bottom margin.
                heightIn = Math.Max(1.0,
                    Math.Ceiling((ContentHeightIn(probe[0], RenderDpi) + pageSize.Margins.Bottom / RollPageHeightIn) * RollPageHeightIn) / RollPageHeightIn);
                printStreams = RenderPages(report, "EMF", heightIn, RenderDpi);

                // If the content still spills onto a second page, extend until it fits on one.
                for (var pass = 0; pass < 12 && printStreams.Count > 1; pass++)
                {
                    heightIn += 0.25; // quarter inch at a time
                    printStreams = RenderPages(report, "EMF", heightIn, RenderDpi);
                }
            }
        }

        // An empty render is an error here, so Print always has at least one page to index.
        if (printStreams.Count == 0)
            throw new InvalidOperationException("The report printed no pages.");

        // Previews render at PreviewDpi, each the paper size it will print on.
        var rendered = new RenderedReport { PageWidthIn = pageSize.PaperSize.Width / RollPageHeightIn, PageHeightIn = heightIn };
        rendered.PrintPages.AddRange(printStreams);
        if (withPreview)
            rendered.PreviewPages.AddRange(printStreams.Select(p => ToPng(p, rendered.PageWidthIn, heightIn)));
        return rendered;
    }

    /// <summary>One EMF print page drawn to a white PNG of paper-size * <see cref="PreviewDpi"/>.</summary>
    private static byte[] ToPng(byte[] emf, double widthIn, double heightIn)
    {
        using var stream = new MemoryStream(emf);
        using var metafile = new System.Drawing.Imaging.Metafile(stream);
        var pixelsWide = (int)Math.Ceiling(widthIn * PreviewDpi);
        var pixelsHigh = (int)Math.Ceiling(heightIn * PreviewDpi);
        using var bitmap = new System.Drawing.Bitmap(pixelsWide, pixelsHigh);
        bitmap.SetResolution(PreviewDpi, PreviewDpi);
        using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
        {
            // The canvas is cleared to white first, since a new bitmap starts transparent and the
            // metafile needn't paint its background.
            graphics.Clear(System.Drawing.Color.White);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The whole metafile onto the whole page, as it is printed.
            graphics.DrawImage(metafile, 0, 0, pixelsWide, pixelsHigh);
        }
        using var png = new MemoryStream();
        bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
        return png.ToArray();
    }

    /// <summary>Renders the report to memory streams, one per page, in <paramref name="outputFormat"/>
    /// at <paramref name="dpi"/>; with <paramref name="heightIn"/> given, at that page height.</summary>
    private static List<byte[]> RenderPages(LocalReport report, string outputFormat, double? heightIn, int dpi)
    {
        // Invariant culture keeps '.' as the decimal separator; a comma from the local culture
        // would break the device info.
        var height = heightIn.HasValue
            ? $"<PageHeight>{heightIn.Value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)}in</PageHeight>"
            : "";
        var info = $"<DeviceInfo><OutputFormat>{outputFormat}</OutputFormat>{height}<DpiX>{dpi}</DpiX><DpiY>{dpi}</DpiY></DeviceInfo>";
        var streams = new List<MemoryStream>();
        try
        {
            // The callback hands the renderer one new stream per page, so the list order is page
            // order.
            report.Render("IMAGE", info,
                (_, _, _, _, _) => { var s = new MemoryStream(); streams.Add(s); return s; },
                out Warning[] _);
            // The bytes are copied out before the finally block disposes the streams.
            return streams.Select(s => s.ToArray()).ToList();
        }
        catch (LocalProcessingException ex)
        {
            var root = ex.GetBaseException();
            throw new InvalidOperationException($"The RDLC report could not be printed: {root.Message}", ex);
        }
        finally
        {
            // Streams are disposed even on failure, including those created before an exception.
            foreach (var s in streams) s.Dispose();
        }
    }

    /// <summary>Measures the bottom edge of the content in a rendered PNG page, in inches: the
    /// lowest row holding a visible pixel that isn't near-white.</summary>
    private static double ContentHeightIn(byte[] png, int dpi)
    {
        using var stream = new MemoryStream(png);
        using var image = new System.Drawing.Bitmap(stream);
        // Locking as 32bpp ARGB fixes the byte order at blue, green, red, alpha, whatever the
        // PNG's own format.
        const System.Drawing.Imaging.PixelFormat pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        var data = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
            System.Drawing.Imaging.ImageLockMode.ReadOnly, pixelFormat);
        try
        {
            var row = new byte[data.Stride];
            // The scan starts at the bottom row so the first hit is the lowest content; a blank
            // page returns 0.
            for (var y = image.Height - 1; y >= 0; y--)
            {
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
                for (var x = 0; x < image.Width; x++)
                {
                    var blue = row[x * 4];
                    var green = row[x * 4 + 1];
                    var red = row[x * 4 + 2];
                    var alpha = row[x * 4 + 3];
                    // Any visible pixel that isn't near-white counts as content.
                    if (alpha > 0 && (red < 235 || green < 235 || blue < 235))
                        return (y + 1.0) / dpi;
                }
            }
            return 0;
        }
        finally
        {
            image.UnlockBits(data);
        }
    }

    /// <summary>Sends rendered pages to the printer on a "Fiscal" paper of the rendered page's size, without margins.</summary>
    public static void Print(RenderedReport rendered, string? printerName, int copies)
    {
        // PaperSize takes hundredths of an inch, so the rendered inches are multiplied by 100 and
        // rounded up.
        var paper = new System.Drawing.Printing.PaperSize("Fiscal",
            (int)Math.Ceiling(rendered.PageWidthIn * RollPageHeightIn),
            (int)Math.Ceiling(rendered.PageHeightIn * RollPageHeightIn));

        // Each copy is a separate print job; a copy count of zero or less still prints once.
        for (var copy = 0; copy < Math.Max(1, copies); copy++)
        {
            var index = 0;
            using var doc = new System.Drawing.Printing.PrintDocument();
            // StandardPrintController shows no printing progress dialog.
            doc.PrintController = new System.Drawing.Printing.StandardPrintController();
            doc.DocumentName = "Fiscal invoice";
            if (!string.IsNullOrWhiteSpace(printerName)) doc.PrinterSettings.PrinterName = printerName;
            // An unknown printer name makes the settings invalid; a blank name leaves the system
            // default printer.
            if (!doc.PrinterSettings.IsValid)
                throw new InvalidOperationException($"The printer \"{printerName}\" is not available. Check it in Settings.");

            doc.DefaultPageSettings.PaperSize = paper;
            doc.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);

            doc.PrintPage += (_, e) =>
            {
                // Move by the printer's own (un-printable) top-left area so the page lands at the
                // paper's corner.
                using var stream = new MemoryStream(rendered.PrintPages[index]);
                using var metafile = new System.Drawing.Imaging.Metafile(stream);
                e.Graphics!.DrawImage(metafile,
                    new System.Drawing.RectangleF(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY, paper.Width, paper.Height));
                index++;
                // The page counter restarts per copy, so every copy prints all pages.
                e.HasMorePages = index < rendered.PrintPages.Count;
            };
            doc.Print();
        }
    }
}
