using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Counter.Services;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Counter.Views;

public partial class ItemSearchWindow
{
    const int MaxRows = 300;
    public Item? SelectedItem { get; private set; }
    readonly CounterSession _session;
    readonly Client? _customer;
    public record ItemRow(Item Item, bool TracksStock, decimal OnHand, decimal Price)
    {
        // Items that track no stock show a blank On hand cell instead
        // of a meaningless zero
        public string OnHandText => TracksStock ? OnHand.ToString("0.##") : "";
    }

    public ItemSearchWindow(CounterSession session, string text, Client? customer = null)
    {
        InitializeComponent();
        _session = session;
        _customer = customer;
        // F6 opens the selected row's item history;
        // Shift+F6 opens the stock page instead. Window-level, so it fires
        // wherever focus sits in this dialog.
        InputBindings.Add(new KeyBinding(new RelayCommand(() => ShowItemInfo(ItemInfoWindow.Page.History), null), Key.F6, ModifierKeys.None));
        InputBindings.Add(new KeyBinding(new RelayCommand(() => ShowItemInfo(ItemInfoWindow.Page.Stock), null), Key.F6, ModifierKeys.Shift));
        SearchBox.Text = text;
        Search();
        // Caret at the end so the next keystroke extends the text already
        // typed; Left/Right/click can still move it anywhere.
        Loaded += (_, _) => { SearchBox.Focus(); SearchBox.CaretIndex = SearchBox.Text.Length; };
    }

    // Net price for this counter's customer from the item's base unit;
    // price list 0 when no customer is set.
    decimal CustomerPrice(Item item)
    {
        var r = ObsaLia.Services.ItemPriceResolver.Resolve(item, item.BaseUnitId, _customer?.PriceListId ?? 0);
        // A negative result is passed through unchanged if the per-unit discount exceeds the rate.
        return r.Rate - r.DiscountPerUnit;
    }

    void Search()
    {
        // Materialised once so the full count and the first MaxRows rows come from the same
        // result.
        var found = _session.SearchItems(SearchBox.Text).ToList();
        ResultsGrid.ItemsSource = found.Take(MaxRows)
            .Select(i => new ItemRow(i, i.TypeId is 2 or 3, _session.OnHand(i.ItemId), CustomerPrice(i)))
            .ToList();
        // Counts the whole match list, not the shown rows, so 450 matches read "First 300 of 450".
        CountText.Text = found.Count > MaxRows ? $"First {MaxRows:N0} of {found.Count:N0}" : $"{found.Count:N0} items";
        if (found.Count > 0)
            ResultsGrid.SelectedIndex = 0;
    }

    void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // TextChanged already fires while InitializeComponent and the constructor set
        // SearchBox.Text, before the window is loaded; the constructor runs Search itself, so this
        // guard keeps those early edits from searching twice.
        if (IsLoaded) Search();
    }

    // Enter picks the highlighted row; Down moves into the result grid.
    void SearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            Pick();
            e.Handled = true;
        }
        else if (e.Key == Key.Down && ResultsGrid.Items.Count > 0)
        {
            // Clamped so Down on the last row, or from a selection of -1, stays within the grid.
            ResultsGrid.SelectedIndex = System.Math.Min(ResultsGrid.SelectedIndex + 1, ResultsGrid.Items.Count - 1);
            FocusSelectedRow();
            e.Handled = true;
        }
    }

    // Enter picks the highlighted row; Up from the top row returns to the
    // search box, so the list can be treated as a second step after typing.
    void ResultsGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            Pick();
            e.Handled = true;
        }
        else if (e.Key == Key.Up && ResultsGrid.SelectedIndex <= 0)
        {
            SearchBox.Focus();
            e.Handled = true;
        }
    }

    // Scrolls the selected row into view and moves focus into it, so the
    // arrow keys keep navigating the grid without a click.
    void FocusSelectedRow()
    {
        ResultsGrid.ScrollIntoView(ResultsGrid.SelectedItem);
        // Forces the row container to be generated after scrolling; without it ContainerFromIndex
        // can return null and focus stays in the search box.
        ResultsGrid.UpdateLayout();
        if (ResultsGrid.ItemContainerGenerator.ContainerFromIndex(ResultsGrid.SelectedIndex) is DataGridRow row)
            row.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
    }

    // History/Stock for the selected row, shown modally over this dialog.
    void ShowItemInfo(ItemInfoWindow.Page page)
    {
        if (ResultsGrid.SelectedItem is not ItemRow r) return;
        new ItemInfoWindow(_session, r.Item, _customer, page) { Owner = this }.ShowDialog();
    }

    void ItemHistory_Click(object sender, System.Windows.RoutedEventArgs e) => ShowItemInfo(ItemInfoWindow.Page.History);
    void ItemStock_Click(object sender, System.Windows.RoutedEventArgs e) => ShowItemInfo(ItemInfoWindow.Page.Stock);

    void ResultsGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) => Pick();
    void Select_Click(object sender, System.Windows.RoutedEventArgs e) => Pick();

    void Pick()
    {
        // Enter, double-click or Select with no row selected leave the dialog open and
        // SelectedItem null.
        if (ResultsGrid.SelectedItem is not ItemRow row) return;
        SelectedItem = row.Item;
        // Setting DialogResult closes the modal dialog; SelectedItem must be set first so the
        // caller can read it.
        DialogResult = true;
    }
}
