using System.Windows;
using ObsaLia.Counter.Services;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Asks which of this PC's printers a report should use, once there is more than one.
/// </summary>
public partial class PrintChoiceWindow : Window
{
    private readonly List<Choice> _choices;

    /// <param name="printers">The printers of the assignment; only the ones that are switched on are offered.</param>
    /// <param name="what">Names what is being printed, for the heading ("the <paramref name="what"/> on ...").</param>
    public PrintChoiceWindow(List<CounterPrinter> printers, string what)
    {
        InitializeComponent();
        HeadingText.Text = $"Print the {what} on";
        // Numbers are taken before switched-off printers are dropped, so a card keeps its place in
        // the full assignment. With printers A (off), B and C, the cards read "Printer 2" and
        // "Printer 3".
        _choices = printers.Select((p, i) => new { Printer = p, Number = i + 1 })
                           .Where(x => x.Printer.IsOn)
                           .Select(x => new Choice
                           {
                               Printer = x.Printer,
                               Title = TitleOf(x.Printer, x.Number),
                               Detail = x.Printer.PrinterText + " · " + ModeText(x.Printer.PrintMode)
                                        + (x.Printer.Copies > 1 ? $" · {x.Printer.Copies} copies" : "")
                           }).ToList();
        PrinterList.ItemsSource = _choices;
        Loaded += (_, _) => PrintButton.Focus();
    }

    /// <summary>The printers the clerk picked, in the assignment's own order.</summary>
    public List<CounterPrinter> Selected { get; private set; } = new();

    /// <summary>What a card is called when the assignment has no Title: "Printer n" when a number
    /// is given, else the Windows printer name.</summary>
    public static string TitleOf(CounterPrinter printer, int? number = null) =>
        string.IsNullOrWhiteSpace(printer.Title) ? (number != null ? $"Printer {number}" : printer.PrinterText) : printer.Title;

    private static string ModeText(PrintMode mode) => mode switch
    {
        PrintMode.Crystal => "Crystal report",
        PrintMode.Rdlc => "RDLC report",
        _ => "Fiscal template"
    };

    private void Print_Click(object sender, RoutedEventArgs e)
    {
        // Filtering _choices keeps the assignment's order. If nothing is checked, the list is
        // empty but the dialog still returns true.
        Selected = _choices.Where(c => c.IsChecked).Select(c => c.Printer).ToList();
        DialogResult = true;
    }

    public class Choice
    {
        public required CounterPrinter Printer { get; init; }
        /// <summary>
        /// Every offered printer starts checked, so pressing Print at once prints to all of them.
        /// </summary>
        public bool IsChecked { get; set; } = true;
        public string Title { get; init; } = "";
        public string Detail { get; init; } = "";
    }
}
