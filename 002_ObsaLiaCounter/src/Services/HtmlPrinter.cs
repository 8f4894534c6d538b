using System.Windows;
using System.Windows.Interop;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace ObsaLia.Counter.Services;

/// <summary>
/// Prints server-rendered HTML through WebView2's own printing, either straight from the HTML with no
/// window shown, or from the document a preview window has loaded.
/// </summary>
public static class HtmlPrinter
{
    /// <summary>Prints <paramref name="html"/> with no window shown: the browser is hosted on the
    /// handle of a window that is never shown.</summary>
    public static async Task PrintAsync(string html, string? printerName, int copies)
    {
        var host = new Window();
        var handle = new WindowInteropHelper(host).EnsureHandle();
        var environment = await CoreWebView2Environment.CreateAsync();
        var controller = await environment.CreateCoreWebView2ControllerAsync(handle);
        try
        {
            await NavigateAsync(controller.CoreWebView2, html);
            await PrintAsync(controller.CoreWebView2, printerName, copies);
        }
        finally
        {
            controller.Close();
            host.Close();
        }
    }

    /// <summary>Loads <paramref name="html"/> into a preview window's browser.</summary>
    public static async Task LoadAsync(WebView2 web, string html)
    {
        await web.EnsureCoreWebView2Async();
        await NavigateAsync(web.CoreWebView2, html);
    }

    /// <summary>Prints the document <see cref="LoadAsync"/> put into the browser.</summary>
    public static Task PrintLoadedAsync(WebView2 web, string? printerName, int copies) =>
        PrintAsync(web.CoreWebView2, printerName, copies);

    private static Task NavigateAsync(CoreWebView2 browser, string html)
    {
        var loaded = new TaskCompletionSource();
        void OnCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            browser.NavigationCompleted -= OnCompleted;
            if (e.IsSuccess) loaded.TrySetResult();
            else loaded.TrySetException(new InvalidOperationException($"The document could not be loaded for printing ({e.WebErrorStatus})."));
        }
        browser.NavigationCompleted += OnCompleted;
        browser.NavigateToString(html);
        return loaded.Task;
    }

    /// <summary>A blank printer name prints on the Windows default printer.</summary>
    private static async Task PrintAsync(CoreWebView2 browser, string? printerName, int copies)
    {
        var settings = browser.Environment.CreatePrintSettings();
        if (!string.IsNullOrWhiteSpace(printerName)) settings.PrinterName = printerName;
        settings.Copies = Math.Max(1, copies);
        settings.ShouldPrintBackgrounds = true;
        settings.ShouldPrintHeaderAndFooter = false;
        var status = await browser.PrintAsync(settings);
        if (status == CoreWebView2PrintStatus.PrinterUnavailable)
            throw new InvalidOperationException($"The printer \"{printerName}\" is not available. Check it in Settings.");
        if (status != CoreWebView2PrintStatus.Succeeded)
            throw new InvalidOperationException("The document could not be printed.");
    }
}
