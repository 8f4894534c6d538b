using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Counter.Services;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Views;

/// <summary>
/// Little helpers that answer the two questions a counter person gets asked all day:
/// what did this customer pay last time, and is it in store. One window, two tabs —
/// F6 and Shift+F6 jump straight to a tab.
///
/// Read-only by design: it floats above the bill so the line the person is typing is never hidden.
/// </summary>
public partial class ItemInfoWindow
{
    public enum Page
    {
        History,
        Stock
    }

    private readonly CounterSession _session;
    private readonly Item _item;
    private readonly Client? _customer;
    private bool _historyLoaded;
    private bool _stockLoaded;

    public ItemInfoWindow(CounterSession session, Item item, Client? customer, Page page)
    {
        InitializeComponent();
        _session = session;
        _item = item;
        _customer = customer;

        ItemText.Text = item.ItemCode + " - " + item.ItemName;
        ItemSubText.Text = string.Join(" · ",
            new[] { item.RegionalName, "Base unit " + item.BaseUnitCode, item.CatName }
                .Where(s => !string.IsNullOrWhiteSpace(s)));
        SameCustomerTitle.Text = customer == null
            ? "This customer"
            : "This customer: " + customer.ClientName;

        // Only type ids 2 and 3 are treated as stock items here; everything else gets the
        // relabelled tab.
        if (item.TypeId is not (2 or 3))
        {
            // Services have no stock to show — still fine to open, the tab simply says so.
            StockTab.Header = "Stock in warehouses (not a stock item)";
        }

        // The bill is focused behind this window, so its accelerators never fire here.
        // A modeless helper has to bring its own.
        InputBindings.Add(new KeyBinding(new RelayCommand(() => Tabs.SelectedItem = HistoryTab), Key.F6, ModifierKeys.None));
        InputBindings.Add(new KeyBinding(new RelayCommand(() => Tabs.SelectedItem = StockTab), Key.F6, ModifierKeys.Shift));

        // Selecting a tab here raises SelectionChanged, which loads the first tab's data.
        Tabs.SelectedItem = page == Page.Stock ? StockTab : HistoryTab;
    }

    private async void Tabs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // SelectionChanged bubbles up from the DataGrids inside the tabs; only the TabControl's
        // own change should trigger a load.
        if (!ReferenceEquals(e.OriginalSource, Tabs))
        {
            return;
        }

        if (Tabs.SelectedItem == HistoryTab && !_historyLoaded)
        {
            await LoadHistoryAsync();
        }
        else if (Tabs.SelectedItem == StockTab && !_stockLoaded)
        {
            await LoadStockAsync();
        }
        else
        {
            StatusText.Text = "";
        }
    }

    private async System.Threading.Tasks.Task LoadHistoryAsync()
    {
        // Marked loaded before the await so switching tabs back during the request does not start
        // a second one; reset on failure so revisiting the tab retries.
        _historyLoaded = true;
        StatusText.Text = "Loading sales history…";

        // CustomerId 0 = walk-in: the query then returns the other customers only, all of them.
        var response = await _session.Api.GetAsync<ItemSalesHistory>(
            $"api/counter/item-history?itemId={_item.ItemId}&customerId={_customer?.Id ?? 0}&limit=20");

        if (!response.Success || response.Data == null)
        {
            _historyLoaded = false;
            StatusText.Text = string.IsNullOrEmpty(response.Message) ? "The sales history could not be loaded." : response.Message;
            return;
        }

        SameCustomerGrid.ItemsSource = response.Data.SameCustomer;
        OtherCustomersGrid.ItemsSource = response.Data.OtherCustomers;

        var total = response.Data.SameCustomer.Count + response.Data.OtherCustomers.Count;
        StatusText.Text = total == 0
            ? "This item has not been sold yet in your branches."
            : $"The last 20 sales of each, newest first. Net rate = rate after the line discount.";
    }

    private async System.Threading.Tasks.Task LoadStockAsync()
    {
        // Same rule as the history flag: set before the request, cleared on failure so the next
        // visit retries.
        _stockLoaded = true;
        StatusText.Text = "Loading stock…";

        var response = await _session.Api.GetAsync<List<CounterWarehouseStock>>(
            $"api/counter/item-stock?itemId={_item.ItemId}");

        if (!response.Success || response.Data == null)
        {
            _stockLoaded = false;
            StatusText.Text = string.IsNullOrEmpty(response.Message) ? "The stock could not be loaded." : response.Message;
            return;
        }

        // The counter's own warehouse floats up so it is the first thing you look at.
        var counterWarehouse = _session.Settings.WarehouseId;
        // OrderByDescending is a stable sort, so the server's order is kept within each group: the
        // counter's warehouse first, then the rest.
        StockGrid.ItemsSource = response.Data
            .Select(r => new StockRow(r, r.WarehouseId == counterWarehouse))
            .OrderByDescending(r => r.IsCounterWarehouse)
            .ToList();

        // Summed over every warehouse returned, the counter's own included; e.g. 4 + 2.5 shows as
        // "6.5".
        var total = response.Data.Sum(r => r.Qty);
        StatusText.Text = response.Data.Count == 0
            ? "You do not have access to any warehouse."
            : $"Available in all your warehouses: {total:0.###} {_item.BaseUnitCode}.";
    }

    /// <summary>Display shape for the stock grid — nulls never reach a binding.</summary>
    public record StockRow(CounterWarehouseStock Row, bool IsCounterWarehouse)
    {
        public string WarehouseText => IsCounterWarehouse ? Row.WarehouseName + " (this counter)" : Row.WarehouseName;
        /// <summary>
        /// A packing quantity of zero shows as an empty cell instead of "0".
        /// </summary>
        public string PackingText => Row.PackingQty == 0 ? "" : Row.PackingQty.ToString("0.###");
    }
}
