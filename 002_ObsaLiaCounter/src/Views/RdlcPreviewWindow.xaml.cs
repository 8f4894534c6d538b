/*
 * Displays a rendered RDLC report's preview pages as frozen bitmaps and, on Print, hands the
 * report, printer name and copy count to RdlcPrinter.Print on a background thread. A successful
 * print closes the dialog with DialogResult true. A failure shows the exception message in the
 * danger brush and re-enables Print so the clerk can try again.
 */
using System.IO;
using System.Windows;
using ObsaLia.Counter.Services;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Shows an RDLC report before it goes to the printer, so the clerk can check it first. The pages
/// are the report rendered to images.
/// </summary>
public partial class RdlcPreviewWindow : Window
{
    private readonly RdlcPrinter.RenderedReport _report;
    private readonly string _printerName;
    private readonly int _copies;

    public RdlcPreviewWindow(RdlcPrinter.RenderedReport report, string printerName, int copies)
    {
        InitializeComponent();
        _report = report;
        _printerName = printerName;
        _copies = copies;

        PagesList.ItemsSource = report.PreviewPages.Select(ToImage).ToList();
        StatusText.Text = string.IsNullOrWhiteSpace(printerName)
            ? "Prints to the Windows default printer."
            : "Prints to " + printerName + ".";
        Loaded += (_, _) => PrintButton.Focus();
    }

    private static System.Windows.Media.Imaging.BitmapImage ToImage(byte[] png)
    {
        var image = new System.Windows.Media.Imaging.BitmapImage();
        image.BeginInit();
        // OnLoad decodes the PNG during EndInit, so the image no longer depends on the
        // MemoryStream afterwards.
        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
        image.StreamSource = new MemoryStream(png);
        image.EndInit();
        // Freezing makes the bitmap read-only, so WPF can share it and skip change tracking.
        image.Freeze();
        return image;
    }

    private async void Print_Click(object sender, RoutedEventArgs e)
    {
        PrintButton.IsEnabled = false;
        StatusText.Text = "Printing…";
        try
        {
            // Runs off the UI thread so the window stays responsive; any exception from Print
            // surfaces through the await into the catch below.
            await Task.Run(() => RdlcPrinter.Print(_report, _printerName, _copies));
            DialogResult = true;
        }
        catch (Exception ex)
        {
            StatusText.Text = ex.Message;
            StatusText.Foreground = (System.Windows.Media.Brush)FindResource("BrushDanger");
            PrintButton.IsEnabled = true;
        }
    }
}
