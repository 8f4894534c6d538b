using System.Linq;
using System.Windows;
using System.Windows.Input;
using ObsaLia.Counter.Services;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Type part (code, name, mobile) to find a customer — avoids scrolling a list
/// of hundreds. Arrows move through the results straight from the search box;
/// Enter picks the highlighted customer.
/// </summary>
public partial class CustomerSearchWindow
{
    /// <summary>
    /// Caps the rows bound to the grid; the count label still reports the full number of matches,
    /// e.g. 1,250 matches show as "First 300 of 1,250".
    /// </summary>
    private const int MaxRows = 300;

    private readonly CounterSession _session;

    /// <summary>The customer the user picked, or null when cancelled.</summary>
    public Client? SelectedCustomer { get; private set; }

    public CustomerSearchWindow(CounterSession session)
    {
        InitializeComponent();
        _session = session;
        // Runs once in the constructor so the list is filled before the window shows; TextChanged
        // is ignored until the window is loaded.
        Search();
        Loaded += (_, _) =>
        {
            SearchBox.Focus();
        };
    }

    private void Search()
    {
        var matches = _session.SearchCustomers(SearchBox.Text).ToList();
        ResultsGrid.ItemsSource = matches.Take(MaxRows).ToList();
        CountText.Text = matches.Count > MaxRows
            ? $"First {MaxRows:N0} of {matches.Count:N0}"
            : $"{matches.Count:N0} customers";
        // Preselecting row 0 lets Enter in the search box pick the top match without touching the
        // list; with no matches nothing is selected and Pick does nothing.
        if (matches.Count > 0)
        {
            ResultsGrid.SelectedIndex = 0;
        }
    }

    private void SearchBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        // Guards against searching while the window is still being built.
        if (IsLoaded)
        {
            Search();
        }
    }

    private void SearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Enter picks the highlighted customer; Down moves into the list.
        if (e.Key == Key.Enter)
        {
            Pick();
            e.Handled = true;
            return;
        }

        if (e.Key == Key.Down && ResultsGrid.Items.Count > 0)
        {
            // Clamped so Down on the last row stays there; from no selection (-1) it lands on row
            // 0.
            ResultsGrid.SelectedIndex = System.Math.Min(ResultsGrid.SelectedIndex + 1, ResultsGrid.Items.Count - 1);
            ResultsGrid.ScrollIntoView(ResultsGrid.SelectedItem);
            // UpdateLayout first: a row that was never rendered has no size, so focusing its
            // cell neither highlights it nor scrolls it into view.
            ResultsGrid.UpdateLayout();
            (ResultsGrid.ItemContainerGenerator.ContainerFromIndex(ResultsGrid.SelectedIndex) as System.Windows.Controls.DataGridRow)
                ?.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
            // Handled so the TextBox does not also act on the arrow key.
            e.Handled = true;
        }
    }

    private void ResultsGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            Pick();
            e.Handled = true;
            return;
        }

        // Up from the first row returns to the search box.
        if (e.Key == Key.Up && ResultsGrid.SelectedIndex <= 0)
        {
            SearchBox.Focus();
            e.Handled = true;
        }
    }

    private void ResultsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        Pick();
    }

    private void Select_Click(object sender, RoutedEventArgs e)
    {
        Pick();
    }

    private void Pick()
    {
        // Enter, double-click and Select can all arrive with no row selected; that is a no-op, not
        // a cancel.
        if (ResultsGrid.SelectedItem is not Client customer)
        {
            return;
        }

        SelectedCustomer = customer;
        // Setting DialogResult closes the dialog, so SelectedCustomer must be set first.
        DialogResult = true;
    }
}
