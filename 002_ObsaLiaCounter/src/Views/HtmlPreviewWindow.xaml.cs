/*
 * Loads the given HTML into the WebView once the window has loaded, then lets the user print it to
 * the named printer, or to the Windows default when the name is blank, with the given number of
 * copies. A load or print failure shows the exception message in the danger brush. A successful
 * print closes the dialog with a true result.
 */
using System;
using System.Windows;
using ObsaLia.Counter.Services;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Shows a server-rendered HTML document (invoice, return, thermal check, gift voucher)
/// and prints it through the WebView.
/// </summary>
public partial class HtmlPreviewWindow
{
    private readonly string _html;
    private readonly string _printerName;
    private readonly int _copies;

    public HtmlPreviewWindow(string html, string printerName, int copies)
    {
        InitializeComponent();
        _html = html;
        _printerName = printerName;
        _copies = copies;
        Loaded += async (_, _) => await LoadAsync();

        // Free the browser process with the window — a counter opens many of these a day.
        Closed += (_, _) => Web.Dispose();
    }

    private async System.Threading.Tasks.Task LoadAsync()
    {
        StatusText.Text = "Loading…";
        try
        {
            await HtmlPrinter.LoadAsync(Web, _html);
            StatusText.Text = string.IsNullOrWhiteSpace(_printerName)
                ? "Prints to the Windows default printer."
                : "Prints to " + _printerName + ".";
            // The Print button is enabled here, only after the HTML has loaded without error.
            PrintButton.IsEnabled = true;
            PrintButton.Focus();
        }
        catch (Exception ex)
        {
            StatusText.Text = ex.Message;
            StatusText.Foreground = (System.Windows.Media.Brush)FindResource("BrushDanger");
        }
    }

    private async void Print_Click(object sender, RoutedEventArgs e)
    {
        // Disabling it stops a second click from starting another print while this one runs. It is
        // re-enabled only on failure so the user can retry.
        PrintButton.IsEnabled = false;
        StatusText.Text = "Printing…";
        try
        {
            await HtmlPrinter.PrintLoadedAsync(Web, _printerName, _copies);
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
