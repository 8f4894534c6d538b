// Stand-in for the RDLC report renderer (Microsoft.Reporting.NETCore), which is not served here.
// It holds only what the counter's RdlcPrinter calls. It reads the report definition's own datasets,
// page size and margins, and renders by drawing the bound rows as lines of text, page after page;
// it does not lay out the report's body. Drawing uses System.Drawing, so rendering runs on Windows.
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.NETCore;

/// <summary>Hands the renderer a new stream for each page it renders.</summary>
public delegate Stream CreateStreamCallback(string name, string extension, Encoding? encoding, string mimeType, bool willSeek);

public class LocalReport : IDisposable
{
    private XDocument? _definition;

    public List<ReportDataSource> DataSources { get; } = [];

    /// <summary>Lets go of the definition and the bound data.</summary>
    public void Dispose()
    {
        _definition = null;
        DataSources.Clear();
    }

    public void LoadReportDefinition(Stream definition) => _definition = XDocument.Load(definition);

    /// <summary>The names of the datasets the report definition declares.</summary>
    public IList<string> GetDataSourceNames() =>
        Definition.Descendants().Where(e => e.Name.LocalName == "DataSet")
            .Select(e => (string?)e.Attribute("Name") ?? "").ToList();

    /// <summary>The report's page size and margins, in hundredths of an inch.</summary>
    public ReportPageSettings GetDefaultPageSettings() => new(
        new PaperSize("Report", Size("PageWidth", 850), Size("PageHeight", 1100)),
        new Margins(Size("LeftMargin", 0), Size("RightMargin", 0), Size("TopMargin", 0), Size("BottomMargin", 0)));

    /// <summary>Renders every page as an image in the device info's OutputFormat (PNG or EMF), at its
    /// PageHeight when one is given, into one stream per page.</summary>
    public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
    {
        warnings = [];
        var info = XElement.Parse(deviceInfo);
        var output = ((string?)info.Element("OutputFormat") ?? "PNG").ToUpperInvariant();
        if (output is not ("PNG" or "EMF"))
            throw new LocalProcessingException($"The output format {output} is not supported.");
        var dpi = (int?)info.Element("DpiX") ?? 96;
        var page = GetDefaultPageSettings();
        var widthIn = page.PaperSize.Width / 100.0;
        var heightIn = info.Element("PageHeight") is { } h ? Inches(h.Value) : page.PaperSize.Height / 100.0;

        var lines = Lines();
        using var font = new Font(FontFamily.GenericMonospace, 8f);
        var lineHeightIn = font.GetHeight(dpi) / dpi;
        var usableIn = heightIn - (page.Margins.Top + page.Margins.Bottom) / 100.0;
        var perPage = Math.Max(1, (int)(usableIn / lineHeightIn));
        var pixels = new Size((int)Math.Ceiling(widthIn * dpi), (int)Math.Ceiling(heightIn * dpi));

        for (var first = 0; first == 0 || first < lines.Count; first += perPage)
        {
            var stream = createStream("page" + (first / perPage + 1), output.ToLowerInvariant(), null, "image/" + output.ToLowerInvariant(), true);
            void Draw(Graphics g)
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.Clear(Color.White);
                var y = page.Margins.Top / 100f * dpi;
                foreach (var line in lines.Skip(first).Take(perPage))
                {
                    g.DrawString(line, font, Brushes.Black, page.Margins.Left / 100f * dpi, y);
                    y += lineHeightIn * dpi;
                }
            }
            if (output == "PNG")
            {
                using var bitmap = new Bitmap(pixels.Width, pixels.Height);
                bitmap.SetResolution(dpi, dpi);
                using (var g = Graphics.FromImage(bitmap)) Draw(g);
                bitmap.Save(stream, ImageFormat.Png);
            }
            else
            {
                using var reference = new Bitmap(1, 1);
                using var referenceGraphics = Graphics.FromImage(reference);
                var hdc = referenceGraphics.GetHdc();
                try
                {
                    using var metafile = new Metafile(stream, hdc, new Rectangle(Point.Empty, pixels), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                    using var g = Graphics.FromImage(metafile);
                    Draw(g);
                }
                finally { referenceGraphics.ReleaseHdc(hdc); }
            }
        }
    }

    private XDocument Definition => _definition ?? throw new LocalProcessingException("The report definition has not been specified.");

    /// <summary>Each bound row as one line of text: its values, separated by two spaces.</summary>
    private List<string> Lines()
    {
        var lines = new List<string>();
        foreach (var name in GetDataSourceNames())
        {
            var source = DataSources.FirstOrDefault(d => d.Name == name)
                         ?? throw new LocalProcessingException($"A data source instance has not been supplied for the data source '{name}'.");
            foreach (DataRow row in source.Value.Rows)
                lines.Add(string.Join("  ", row.ItemArray.Where(v => v is not (null or DBNull or byte[])).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
        }
        return lines;
    }

    private int Size(string element, int fallback) =>
        Definition.Descendants().FirstOrDefault(e => e.Name.LocalName == element) is { } e
            ? (int)Math.Round(Inches(e.Value) * 100)
            : fallback;

    /// <summary>An RDLC size such as "80mm", "3.15in", "21cm" or "72pt", in inches.</summary>
    private static double Inches(string size)
    {
        size = size.Trim();
        var unit = size.Length > 2 ? size[^2..].ToLowerInvariant() : "in";
        var value = double.Parse(char.IsLetter(size[^1]) ? size[..^2] : size, CultureInfo.InvariantCulture);
        return unit switch { "mm" => value / 25.4, "cm" => value / 2.54, "pt" => value / 72, "pc" => value / 6, _ => value };
    }
}

public class ReportPageSettings(PaperSize paperSize, Margins margins)
{
    public PaperSize PaperSize { get; } = paperSize;
    public Margins Margins { get; } = margins;
}

public class ReportDataSource(string name, DataTable value)
{
    public string Name { get; } = name;
    public DataTable Value { get; } = value;
}

public class Warning
{
}

public class LocalProcessingException(string message, Exception? inner = null) : Exception(message, inner);
