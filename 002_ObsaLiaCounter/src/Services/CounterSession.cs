using ObsaLia.Models.CommonModels;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Services
{
    // The signed in counter: settings, API client, the login data (preferences, taxes, payment
    // modes, payment terms, currencies, branches) and the master data (items with barcodes,
    // customers, stock). The stock here is only for showing while billing; it is kept in step
    // as bills are posted.
    public class CounterSession
    {
        public CounterSession(ClientSettings settings, ApiClient api, TenantLoginData login)
        {
            Settings = settings;
            Api = api;
            Login = login;
        }

        public ClientSettings Settings { get; }
        public ApiClient Api { get; }
        public TenantLoginData Login { get; }

        public CounterMasterData Data { get; private set; } = new();
        public Dictionary<int, Item> ItemsById { get; private set; } = [];
        public Dictionary<int, Client> CustomersById { get; private set; } = [];

        private readonly Dictionary<string, (Item Item, int UnitId)> _byBarcode = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Item> _byCode = new(StringComparer.OrdinalIgnoreCase);
        private Dictionary<int, decimal> _stock = [];

        public Preference Preference => Login.preference ?? new Preference();
        public List<TaxTemplate> Taxes => Login.Taxes?.ToList() ?? [];
        public List<PaymentMode> PayModes => Login.PaymentModes?.Where(p => p.Active == 1).ToList() ?? [];
        public List<PaymentTerm> PayTerms => Login.PaymentTerms?.ToList() ?? [];
        public TenantCurrency? BaseCurrency => Login.TenantCurrencies?.FirstOrDefault(c => c.IsBaseCurrency);

        public AllowedBranchAccess? Branch => Login.AllowedBranches.FirstOrDefault(b => b.BranchId == Settings.BranchId);
        public AllowedWarehouseAccess? Warehouse => Branch?.Warehouses.FirstOrDefault(w => w.Id == Settings.WarehouseId);

        // Pulls the master data down. Returns an error message, or null.
        public async Task<string?> LoadMasterDataAsync()
        {
            // On failure the previous data and lookups stay as they were, since nothing is
            // replaced before this check.
            var r = await Api.GetAsync<CounterMasterData>($"api/counter/bootstrap?branchId={Settings.BranchId}&warehouseId={Settings.WarehouseId}");
            if (!r.Success || r.Data == null) return r.Message;

            Data = r.Data;
            // ToDictionary throws on a repeated ItemId or customer Id, so the server must send
            // each id once.
            ItemsById = Data.Items.ToDictionary(i => i.ItemId);
            CustomersById = Data.Customers.ToDictionary(c => c.Id);
            SetStock(Data.Stock);

            // Cleared before refilling so items removed on the server no longer match.
            _byCode.Clear(); _byBarcode.Clear();
            foreach (var it in Data.Items)
            {
                // TryAdd keeps the first item for a repeated code or base barcode; later
                // duplicates are ignored.
                if (!string.IsNullOrWhiteSpace(it.ItemCode)) _byCode.TryAdd(it.ItemCode.Trim(), it);
                if (!string.IsNullOrWhiteSpace(it.BarCode)) _byBarcode.TryAdd(it.BarCode.Trim(), (it, it.BaseUnitId));
            }
            // Unit barcodes go in after all the base ones and take their place on a clash.
            foreach (var it in Data.Items)
                foreach (var u in it.Units ?? [])
                    if (!string.IsNullOrWhiteSpace(u.BarCode)) _byBarcode[u.BarCode.Trim()] = (it, u.UnitId);
            // A unit barcode shared by two items ends up pointing at the later one in the list.
            return null;
        }

        // This PC is paired as the PIN sign-in device under this same company.
        public bool PinDeviceIsOurs => Settings.HasPinDevice && Settings.PinCompanyId == Login.CompanyId;

        // Pairs this PC as the PIN sign-in device of this branch; an existing pairing of this
        // company hands over its token to be replaced. Returns an error message, or null.
        public async Task<string?> PairThisPcAsync(int branchId)
        {
            var req = new CounterPairRequest
            {
                BranchId = branchId,
                DeviceName = Environment.MachineName,
                AppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(3),
                ReplaceToken = PinDeviceIsOurs ? Settings.GetPinDevice()?.Token : null,   // move the device here, don't add one
            };
            var r = await Api.PostAsync<CounterPairResult>("api/counter/pair", req);
            // A failed call with an empty message still gives the caller text to show.
            if (!r.Success || r.Data == null) return r.Message?.Length > 0 ? r.Message : "PIN sign-in could not be turned on.";

            // Saved straight away so the pairing survives a restart even if the settings are not
            // saved elsewhere.
            Settings.SetPinDevice(Login.CompanyId, Login.SecretCode ?? "", r.Data.DeviceToken, branchId, r.Data.BranchName);
            Settings.Save();
            return null;
        }

        // Refreshes the counter stock from the server. Returns error or null.
        public async Task<string?> RefreshStockAsync()
        {
            var r = await Api.GetAsync<List<CounterStock>>($"api/counter/stock?branchId={Settings.BranchId}&warehouseId={Settings.WarehouseId}");
            if (!r.Success || r.Data == null) return r.Message;
            SetStock(r.Data);
            return null;
        }

        // Builds the fast item to stock lookup from flat stock lines, summed per item.
        private void SetStock(List<CounterStock> stock) =>
            _stock = stock.GroupBy(s => s.ItemId).ToDictionary(g => g.Key, g => g.Sum(s => s.Qty));

        /// <summary>
        /// An item with no stock line reads as 0, not as missing.
        /// </summary>
        public decimal OnHand(int itemId) => _stock.TryGetValue(itemId, out var q) ? q : 0;

        // After a bill posts, keep the screen's stock in step without another round trip.
        public void DeductStock(int itemId, decimal baseQty) => _stock[itemId] = OnHand(itemId) - baseQty;

        // Finds the item for the item code taken out of a weighing machine label.
        // Returns null when its item is not on the list.
        public Item? FindScaleItem(string labelItemCode)
        {
            // exact first (a longer code could otherwise start with a shorter one), then without
            // the padding zeros: labels print the code padded to the full width.
            var item = FindExact(labelItemCode);
            if (item == null)
            {
                // A code of all zeros trims to nothing and is not looked up again.
                var tail = labelItemCode.TrimStart('0');
                if (tail.Length > 0 && tail != labelItemCode) item = FindExact(tail);
            }
            // The unit of the hit is dropped; only the item is returned.
            return item == null ? null : item.Value.Item;
        }

        // Exact barcode first, then exact item code.
        public (Item Item, int UnitId)? FindExact(string text)
        {
            text = text.Trim();
            if (text.Length == 0) return null;
            // Barcodes are checked first, so a barcode equal to another item's code wins.
            if (_byBarcode.TryGetValue(text, out var hit)) return hit;
            if (_byCode.TryGetValue(text, out var item)) return (item, item.BaseUnitId);
            return null;
        }

        public IEnumerable<Item> SearchItems(string text)
        {
            text = text.Trim();
            // An empty search returns every item rather than none.
            if (text.Length == 0) return Data.Items;
            return Data.Items.Where(i =>
                Contains(i.ItemName, text) || Contains(i.ItemCode, text) || Contains(i.RegionalName, text)
                || Contains(i.BarCode, text) || Contains(i.ItemPartNumber, text) || Contains(i.ItemBrand, text)
                || (i.Units?.Any(u => Contains(u.BarCode, text)) ?? false));
        }

        public IEnumerable<Client> SearchCustomers(string text)
        {
            text = text.Trim();
            // An empty search returns every customer.
            if (text.Length == 0) return Data.Customers;
            return Data.Customers.Where(c =>
                Contains(c.ClientName, text) || Contains(c.ClientCode, text) || Contains(c.RegionalName, text)
                || Contains(c.PhoneNo, text) || Contains(c.VatRegNo, text));
        }

        /// <summary>
        /// Null fields never match; matching ignores case.
        /// </summary>
        private static bool Contains(string? value, string text) =>
            value != null && value.Contains(text, StringComparison.OrdinalIgnoreCase);
    }
}
