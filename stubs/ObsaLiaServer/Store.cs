// Part of the back-office server stand-in (see Program.cs): the data seeded from seed.json, the
// sessions and paired counters, and everything the counters post, held in memory.
using System.Security.Cryptography;
using System.Text.Json;
using ObsaLia.Models;
using ObsaLia.Models.CommonModels;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.PosModels;
using ObsaLia.Models.TransModels;
using ObsaLia.Models.TransModels.SalesModels;
using ObsaLia.Models.UiModels;
using ObsaLia.Services;

namespace ObsaLia.Server;

public class SeedUser
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Email { get; set; } = "";
    public string Password { get; set; } = "";
    public string? Pin { get; set; }
    public List<int> BranchIds { get; set; } = [];
}

public class SeedStock
{
    public int WarehouseId { get; set; }
    public int ItemId { get; set; }
    public decimal Qty { get; set; }
}

public class Seed
{
    public required TenantCompany Company { get; set; }
    public List<SeedUser> Users { get; set; } = [];
    public List<AllowedBranchAccess> Branches { get; set; } = [];
    public List<TaxTemplate> Taxes { get; set; } = [];
    public List<PaymentMode> PaymentModes { get; set; } = [];
    public List<PaymentTerm> PaymentTerms { get; set; } = [];
    public List<TenantCurrency> Currencies { get; set; } = [];
    public Preference Preference { get; set; } = new();
    public List<VoucherTemplate> VoucherTemplates { get; set; } = [];
    public List<Item> Items { get; set; } = [];
    public List<Client> Customers { get; set; } = [];
    public List<Employee> Salesmen { get; set; } = [];
    public List<SeedStock> Stock { get; set; } = [];
}

/// <summary>A signed-in user: the secret code and access token the counter sends back.</summary>
public record Session(int UserId, string Secret, string Token);

/// <summary>A PC paired for PIN sign-in at one branch, under the secret code it was paired with.</summary>
public record Device(string Token, int BranchId, string Secret, string Name);

public partial class Store(Seed data)
{
    public Seed Data { get; } = data;
    public List<InvoiceMaster> Invoices { get; } = [];
    public List<EstimateMaster> Estimates { get; } = [];
    public List<CreditNoteMaster> CreditNotes { get; } = [];
    /// <summary>Credit note id → the refund paid out for it.</summary>
    private readonly Dictionary<int, string> _refunds = [];
    private readonly Dictionary<string, Session> _sessions = [];
    private readonly Dictionary<string, Device> _devices = [];
    /// <summary>RequestId → what was answered, so a retried post is answered the same way.</summary>
    private readonly Dictionary<Guid, CounterPostResult> _posted = [];
    private readonly Dictionary<Guid, CounterReturnResult> _returned = [];
    private readonly Dictionary<(int WarehouseId, int ItemId), decimal> _stock =
        data.Stock.GroupBy(s => (s.WarehouseId, s.ItemId)).ToDictionary(g => g.Key, g => g.Sum(s => s.Qty));
    private int _lastDetailId;

    public static Store Load(string seedFile) =>
        new(JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!);

    // ---- Sessions and PIN devices ----------------------------------------------------------------

    public SeedUser? User(int id) => Data.Users.FirstOrDefault(u => u.Id == id);

    public TenantLoginData SignIn(SeedUser user)
    {
        var session = new Session(user.Id, NewSecret(), NewSecret());
        _sessions[session.Token] = session;
        return new TenantLoginData
        {
            CompanyId = Data.Company.Id, CompanyName = Data.Company.Name, CompanyTaxId = Data.Company.CompanyVatRegNumber,
            UserId = user.Id, TenantAppUserId = user.Id, UserEmail = user.Email, UserName = user.Name,
            SecretCode = session.Secret, AccessToken = session.Token,
            TenantCurrencies = Data.Currencies, PaymentModes = Data.PaymentModes, PaymentTerms = Data.PaymentTerms,
            Taxes = Data.Taxes, preference = Data.Preference, AllowedBranches = BranchesOf(user),
        };
    }

    public void SignOut(Session session) => _sessions.Remove(session.Token);

    public Session? FindSession(string? companyId, string? secret, string? token) =>
        companyId == Data.Company.Id.ToString() && token is not null
        && _sessions.TryGetValue(token, out var session) && session.Secret == secret ? session : null;

    public Device? FindDevice(string? companyId, string? secret, string? token) =>
        companyId == Data.Company.Id.ToString() && token is not null
        && _devices.TryGetValue(token, out var device) && device.Secret == secret ? device : null;

    public (CounterPairResult?, string?) Pair(Session session, CounterPairRequest request)
    {
        if (Branch(session, request.BranchId) is not { } branch) return (null, "You have no access to this branch.");
        if (request.ReplaceToken is not null) _devices.Remove(request.ReplaceToken);
        var device = new Device(NewSecret(), branch.BranchId, session.Secret, request.DeviceName);
        _devices[device.Token] = device;
        return (new CounterPairResult { DeviceToken = device.Token, BranchName = branch.BranchName }, null);
    }

    public bool Unpair(string? token) => token is not null && _devices.Remove(token);

    public CounterDeviceInfo DeviceInfo(Device device) => new()
    {
        CompanyName = Data.Company.Name,
        BranchName = Data.Branches.First(b => b.BranchId == device.BranchId).BranchName,
        Users = Data.Users.Where(u => u.BranchIds.Contains(device.BranchId) && !string.IsNullOrEmpty(u.Pin))
            .Select(u => new CounterPinUser { UserId = u.Id, Name = u.Name }).ToList(),
    };

    public (TenantLoginData?, string?) PinSignIn(Device device, PosPinLoginRequest request)
    {
        var user = User(request.UserId);
        return user is null || !user.BranchIds.Contains(device.BranchId) || string.IsNullOrEmpty(user.Pin) || user.Pin != request.Pin
            ? (null, "The PIN is not correct.")
            : (SignIn(user), null);
    }

    public (bool, string?) SetPin(Session session, CounterSetPinRequest request)
    {
        var user = User(session.UserId)!;
        if (user.Password != request.Password) return (false, "The password is not correct.");
        if (request.Pin.Length != 4 || !request.Pin.All(char.IsAsciiDigit)) return (false, "The PIN must be exactly 4 digits.");
        user.Pin = request.Pin;
        return (true, null);
    }

    private static string NewSecret() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

    // ---- Master data -------------------------------------------------------------------------------

    public List<AllowedBranchAccess> BranchesOf(SeedUser user) => Data.Branches.Where(b => user.BranchIds.Contains(b.BranchId)).ToList();

    public AllowedBranchAccess? Branch(Session session, int branchId) =>
        BranchesOf(User(session.UserId)!).FirstOrDefault(b => b.BranchId == branchId);

    private static AllowedWarehouseAccess? Warehouse(AllowedBranchAccess branch, int? warehouseId) =>
        branch.Warehouses.FirstOrDefault(w => w.Id == warehouseId && w.IsAllowed && w.IsActive);

    public Item? Item(int id) => Data.Items.FirstOrDefault(i => i.ItemId == id);
    public Client? Customer(int id) => Data.Customers.FirstOrDefault(c => c.Id == id);
    private TaxTemplate? Tax(int id) => Data.Taxes.FirstOrDefault(t => t.Id == id);
    private static decimal Pack(Item item, int unitId) => item.Units?.FirstOrDefault(u => u.UnitId == unitId)?.Pack is > 0 and var pack ? pack : 1m;
    private static bool TracksStock(Item item) => item.TypeId is 2 or 3;

    public decimal StockOf(int warehouseId, int itemId) => _stock.GetValueOrDefault((warehouseId, itemId));

    public (List<CounterStock>?, string?) Stock(Session session, int branchId, int warehouseId) =>
        Branch(session, branchId) is { } branch && Warehouse(branch, warehouseId) is not null
            ? (_stock.Where(s => s.Key.WarehouseId == warehouseId).Select(s => new CounterStock { ItemId = s.Key.ItemId, Qty = s.Value }).ToList(), null)
            : (null, "You have no access to this warehouse.");

    public (CounterMasterData?, string?) Bootstrap(Session session, int branchId, int warehouseId)
    {
        var (stock, error) = Stock(session, branchId, warehouseId);
        return stock is null ? (null, error) : (new CounterMasterData
        {
            LoadedAtUtc = DateTime.UtcNow,
            Items = Data.Items.Where(i => i.IsActive == 1).ToList(),
            Customers = Data.Customers.Where(c => c.IsActive == 1).ToList(),
            Salesmen = Data.Salesmen.Where(s => s.IsSalesMan).ToList(),
            Stock = stock,
        }, null);
    }

    public List<Client> SearchCustomers(string? text, int limit) => Data.Customers
        .Where(c => c.IsActive == 1 && (string.IsNullOrWhiteSpace(text)
            || new[] { c.ClientName, c.ClientCode, c.PhoneNo, c.VatRegNo }.Any(v => v?.Contains(text.Trim(), StringComparison.OrdinalIgnoreCase) == true)))
        .Take(Math.Clamp(limit, 1, 500)).ToList();

    // ---- Sales, estimates and returns --------------------------------------------------------------

    /// <summary>
    /// Works out a document's lines and totals from its quantities, rates, line discounts and taxes
    /// with the counter's own engine, the company's decimals and, when the company rounds and the
    /// document is not a part of another one, a total rounded to a whole number.
    /// </summary>
    private void Work<TDetail>(ICustomerItemTransactionMaster<TDetail> doc, bool roundToWhole = true) where TDetail : IItemLine
    {
        var p = Data.Preference;
        var lines = doc.Details.Select(d => new TransactionItemLine
        {
            ItemId = d.ItemId, ItemCode = "", ItemName = "", Qty = d.Qty, Rate = d.Rate, LineDiscountAmount = d.LineDiscount, SelectedTax = Tax(d.TaxId),
        }).ToList();
        UiTotalsSummary Run(decimal roundOff) => FiscalUiCalculationEngine.RecomputeUiTotals(lines, doc.DocumentDiscountType,
            doc.DocumentDiscountValue, p.QtyDecimalPlaces, p.RateDecimalPlaces, p.AmountDecimalPlaces, roundOff);
        var totals = Run(0);
        var raw = totals.TotalTaxableAmount + totals.TotalTaxAmount;
        if (roundToWhole && p.EnableRoundOff && p.RoundOffMode == RoundOffMode.AutoFill && raw > 0 && raw != Math.Round(raw))
            totals = Run(Math.Round(Math.Round(raw, 0, MidpointRounding.AwayFromZero) - raw, 2, MidpointRounding.AwayFromZero));

        for (var i = 0; i < lines.Count; i++)
        {
            var (d, w, item) = (doc.Details[i], lines[i], Item(doc.Details[i].ItemId)!);
            d.Id = ++_lastDetailId;
            d.LineNo = i + 1;
            d.ItemCode = item.ItemCode;
            d.ItemName = item.ItemName;
            d.UnitCode = item.Units?.FirstOrDefault(u => u.UnitId == d.UnitId)?.UnitCode ?? item.BaseUnitCode;
            d.TaxName = w.SelectedTax?.Name ?? "No Tax";
            (d.Qty, d.Rate, d.LineAmount, d.LineDiscount, d.LineAmountAfterDiscount) = (w.Qty, w.Rate, w.LineAmount, w.LineDiscountAmount, w.LineAmountAfterDiscount);
            d.DocumentDiscountAllocated = w.LineAmountAfterDiscount - (w.SelectedTax?.Type == TaxType.Inclusive ? w.LineAmountWithTax : w.LineTaxableAmount);
            d.TotalDiscount = d.LineDiscount + d.DocumentDiscountAllocated;
            d.AmountAfterDiscount = d.LineAmount - d.TotalDiscount;
            (d.DiscRate, d.LineTaxableAmount, d.LineTaxAmount, d.LineAmountWithTax) = (w.DiscRate, w.LineTaxableAmount, w.LineTaxAmount, w.LineAmountWithTax);
        }
        doc.TotalAmount = totals.TotalGrossAmount;
        doc.TotalLineDiscount = totals.TotalLineDiscounts;
        doc.DocumentDiscountAmount = totals.DocumentDiscountAmount;
        doc.TotalDiscountAmount = totals.TotalDiscountAmount;
        doc.TotalAmountAfterDiscount = totals.TotalGrossAmount - totals.TotalDiscountAmount;
        doc.TotalTaxableAmount = totals.TotalTaxableAmount;
        doc.TotalTaxAmount = totals.TotalTaxAmount;
        doc.RoundOffAmount = totals.RoundOffAmount;
        doc.TotalAmountWithTax = totals.GrandTotal;
    }

    /// <summary>The refusal for a document's customer and lines, or null when they can be posted.</summary>
    private string? CheckLines<TDetail>(ICustomerItemTransactionMaster<TDetail> doc) where TDetail : IItemLine =>
        Customer(doc.CustomerId) is null ? "The customer is not found."
        : doc.Details.Count == 0 ? "Add at least one item."
        : doc.Details.Any(d => d.Qty <= 0 || Item(d.ItemId) is null) ? "Every line needs a known item and a quantity above zero."
        : null;

    /// <summary>The first answer to a request id, marked as a repeat; null for a new request.</summary>
    private CounterPostResult? Repeat(Guid requestId) => _posted.TryGetValue(requestId, out var r)
        ? new() { Id = r.Id, FullVchNo = r.FullVchNo, VchNo = r.VchNo, VchDateTime = r.VchDateTime, TotalAmountWithTax = r.TotalAmountWithTax, IsDuplicate = true }
        : null;

    /// <summary>Numbers a document in its branch's own series and fills in who it is for and who made it.</summary>
    private void Stamp<TDetail>(ICustomerItemTransactionMaster<TDetail> doc, Session session, AllowedBranchAccess branch, int vchTypeId, string series, int number)
        where TDetail : IItemLine
    {
        (doc.VchTypeId, doc.VchNo, doc.FullVchNo) = (vchTypeId, number, $"{branch.BranchCode}-{series}-{number:D5}");
        var customer = Customer(doc.CustomerId)!;
        (doc.CustomerName, doc.CustomerCode) = (customer.ClientName, customer.ClientCode);
        doc.SalesmanName = Data.Salesmen.FirstOrDefault(s => s.Id == doc.SalesManId)?.Name!;
        doc.UserIdAdd = session.UserId;
        if (doc.VchDateTime == default) doc.VchDateTime = DateTime.Now;
    }

    private string? BaseCurrencyCode => Data.Currencies.FirstOrDefault(c => c.IsBaseCurrency)?.CurrencyCode;

    /// <summary>The answer to a posted invoice or estimate, kept for a retry of the same request.</summary>
    private CounterPostResult Remember<TDetail>(Guid requestId, ITransactionMaster<TDetail> doc) where TDetail : IFinancialLine =>
        _posted[requestId] = new CounterPostResult
        {
            Id = doc.Id, FullVchNo = doc.FullVchNo, VchNo = doc.VchNo, VchDateTime = doc.VchDateTime, TotalAmountWithTax = doc.TotalAmountWithTax,
        };

    public (CounterPostResult?, string?) PostInvoice(Session session, CounterInvoiceRequest request)
    {
        if (Repeat(request.RequestId) is { } repeat) return (repeat, null);
        var invoice = request.Invoice;
        if (Branch(session, invoice.BranchId) is not { } branch) return (null, "You have no access to this branch.");
        if (Warehouse(branch, invoice.WarehouseId) is not { } warehouse) return (null, "Choose one of the branch's warehouses.");
        if (CheckLines(invoice) is { } error) return (null, error);
        var customer = Customer(invoice.CustomerId)!;
        if (invoice.InvoiceMode == InvoiceMode.Credit
            && (!customer.AllowCreditInvoice || !Data.PaymentTerms.Any(t => t.ID == invoice.PayTermId)))
            return (null, "A credit sale needs a customer allowed credit and a payment term.");
        if (invoice.InvoiceMode == InvoiceMode.Cash && !Data.PaymentModes.Any(m => m.Id == invoice.PayModeId))
            return (null, "Choose the payment mode.");

        // Stock leaves in base units: a carton of 12 takes 12 pieces out.
        var taken = invoice.Details.Select(d => (Item: Item(d.ItemId)!, BaseQty: d.Qty * Pack(Item(d.ItemId)!, d.UnitId)))
            .Where(t => TracksStock(t.Item)).GroupBy(t => t.Item).Select(g => (Item: g.Key, BaseQty: g.Sum(t => t.BaseQty))).ToList();
        if (!Data.Preference.AllowNegativeStock
            && taken.FirstOrDefault(t => t.BaseQty > StockOf(warehouse.Id, t.Item.ItemId)) is { Item: not null } shortItem)
            return (null, $"Not enough stock of {shortItem.Item.ItemName}: {StockOf(warehouse.Id, shortItem.Item.ItemId):0.###} in hand.");

        Work(invoice);
        Stamp(invoice, session, branch, 12, "INV", Data.Preference.FirstInvoiceNumber + Invoices.Count(i => i.BranchId == branch.BranchId));
        invoice.Id = Invoices.Count + 1;
        invoice.Status = InvoiceStatus.Open;
        invoice.PaymentStatus = invoice.InvoiceMode == InvoiceMode.Cash ? PaymentStatus.Paid : PaymentStatus.UnPaid;
        (invoice.BranchName, invoice.WarehouseName) = (branch.BranchName, warehouse.WarehouseName);
        invoice.CustomerTaxNumber = customer.VatRegNo;
        invoice.CustomerBillAddress = customer.BillAddress;
        invoice.PayModeName = Data.PaymentModes.FirstOrDefault(m => m.Id == invoice.PayModeId)?.ModeName;
        invoice.CurrencyCode = BaseCurrencyCode;
        invoice.CreatedAt = DateTime.Now;
        foreach (var d in invoice.Details) (d.InvoiceId, d.WarehouseId) = (invoice.Id, warehouse.Id);
        foreach (var (item, baseQty) in taken) _stock[(warehouse.Id, item.ItemId)] = StockOf(warehouse.Id, item.ItemId) - baseQty;
        Invoices.Add(invoice);
        return (Remember(request.RequestId, invoice), null);
    }

    public (CounterPostResult?, string?) PostEstimate(Session session, CounterEstimateRequest request)
    {
        if (Repeat(request.RequestId) is { } repeat) return (repeat, null);
        var estimate = request.Estimate;
        if (Branch(session, estimate.BranchId) is not { } branch) return (null, "You have no access to this branch.");
        if (CheckLines(estimate) is { } error) return (null, error);

        Work(estimate);
        Stamp(estimate, session, branch, 11, "EST", Data.Preference.FirstEstimateNumber + Estimates.Count(e => e.BranchId == branch.BranchId));
        estimate.Id = Estimates.Count + 1;
        estimate.BranchName = branch.BranchName;
        estimate.CurrencyCode = BaseCurrencyCode;
        if (estimate.ExpiryDate == default) estimate.ExpiryDate = estimate.VchDateTime.Date.AddDays(15);
        estimate.CreatedAt = DateTime.Now;
        foreach (var d in estimate.Details) d.EstimateId = estimate.Id;
        Estimates.Add(estimate);
        return (Remember(request.RequestId, estimate), null);
    }

    public List<CounterInvoiceRow> MyInvoices(Session session, DateTime date, int branchId, bool mineOnly) => Invoices
        .Where(i => i.BranchId == branchId && Branch(session, branchId) is not null && i.VchDateTime.Date == date.Date
                    && (!mineOnly || i.UserIdAdd == session.UserId))
        .Select(i => new CounterInvoiceRow
        {
            Id = i.Id, FullVchNo = i.FullVchNo, VchDateTime = i.VchDateTime, InvoiceMode = i.InvoiceMode, CustomerName = i.CustomerName,
            TotalAmountWithTax = i.TotalAmountWithTax, Status = i.Status, CreatedBy = User(i.UserIdAdd)?.Name,
        }).ToList();

    private decimal Returned(int invoiceDetailId) =>
        CreditNotes.SelectMany(c => c.Details).Where(d => d.SourceInvoiceDetailId == invoiceDetailId).Sum(d => d.Qty);

    /// <summary>The invoice a return is taken against: by id, or by its number or the text of its QR code.</summary>
    public (CounterReturnSource?, string?) ReturnSource(Session session, int branchId, int? invoiceId, string? search)
    {
        var text = search?.Trim();
        var invoice = Invoices.FirstOrDefault(i => i.Id == invoiceId
            || (!string.IsNullOrEmpty(text) && (string.Equals(i.FullVchNo, text, StringComparison.OrdinalIgnoreCase) || i.EInvoice?.QrCode == text)));
        if (invoice is null) return (null, $"No invoice {text ?? invoiceId?.ToString()} was found.");
        if (invoice.BranchId != branchId || Branch(session, branchId) is null) return (null, $"Invoice {invoice.FullVchNo} belongs to another branch.");
        return (new CounterReturnSource
        {
            InvoiceId = invoice.Id, FullVchNo = invoice.FullVchNo, VchDateTime = invoice.VchDateTime, InvoiceMode = invoice.InvoiceMode,
            BranchId = invoice.BranchId, CustomerId = invoice.CustomerId, CustomerName = invoice.CustomerName, TotalAmountWithTax = invoice.TotalAmountWithTax,
            Lines = invoice.Details.Select(d => new CounterReturnLine
            {
                InvoiceDetailId = d.Id, LineNo = d.LineNo, ItemId = d.ItemId, ItemCode = d.ItemCode, ItemName = d.ItemName, UnitCode = d.UnitCode,
                Qty = d.Qty, ReturnedQty = Returned(d.Id), LineAmountWithTax = d.LineAmountWithTax,
            }).ToList(),
        }, null);
    }

    /// <summary>
    /// Posts a credit note for the picked quantities at the invoice's own prices and discounts, puts
    /// the stock back, and either pays the amount back now or leaves it on the customer's account.
    /// </summary>
    public (CounterReturnResult?, string?) PostReturn(Session session, CounterReturnRequest request)
    {
        if (_returned.TryGetValue(request.RequestId, out var r))
            return (new CounterReturnResult
            {
                CreditNoteId = r.CreditNoteId, FullVchNo = r.FullVchNo, TotalAmountWithTax = r.TotalAmountWithTax, Refunded = r.Refunded,
                RefundFullVchNo = r.RefundFullVchNo, RefundError = r.RefundError, IsDuplicate = true,
            }, null);
        var invoice = Invoices.FirstOrDefault(i => i.Id == request.InvoiceId);
        if (invoice is null) return (null, "The invoice is not found.");
        if (invoice.BranchId != request.BranchId || Branch(session, request.BranchId) is not { } branch)
            return (null, $"Invoice {invoice.FullVchNo} belongs to another branch.");
        if (Warehouse(branch, request.WarehouseId) is not { } warehouse) return (null, "Choose one of the branch's warehouses.");
        if (request.Lines.Count == 0) return (null, "Pick at least one line to return.");

        var note = new CreditNoteMaster
        {
            VchDateTime = request.VchDateTime, BranchId = branch.BranchId, WarehouseId = warehouse.Id, CustomerId = invoice.CustomerId,
            SalesManId = invoice.SalesManId, SourceInvoiceId = invoice.Id, Reason = request.Reason, CurrencyId = invoice.CurrencyId,
            DocumentDiscountType = DiscountType.Amount,
        };
        // What is still to come back of an invoice line, after earlier notes and this one's picks so far.
        decimal Left(InvoiceDetail line) => line.Qty - Returned(line.Id) - note.Details.Where(d => d.SourceInvoiceDetailId == line.Id).Sum(d => d.Qty);
        foreach (var pick in request.Lines)
        {
            var line = invoice.Details.FirstOrDefault(d => d.Id == pick.InvoiceDetailId);
            if (line is null) return (null, "A picked line is not on this invoice.");
            var left = Left(line);
            if (pick.Qty <= 0 || pick.Qty > left) return (null, $"Only {left:0.###} of {line.ItemName} can still be returned.");
            note.Details.Add(new CreditNoteDetail
            {
                ItemId = line.ItemId, UnitId = line.UnitId, TaxId = line.TaxId, Qty = pick.Qty, Rate = line.Rate, SourceInvoiceDetailId = line.Id,
                // The sale's own discounts, line and bill alike, for the part that comes back.
                LineDiscount = Math.Round(line.TotalDiscount * pick.Qty / line.Qty, 4),
            });
        }

        // A credit note is a part of its invoice, so it is not rounded on its own: it never takes back
        // more than is left of the invoice, and the one that takes the rest takes exactly what is left.
        Work(note, roundToWhole: false);
        var earlier = CreditNotes.Where(c => c.SourceInvoiceId == invoice.Id).ToList();
        var takesAll = invoice.Details.All(d => Left(d) <= 0);
        var (leftTotal, leftTax) = (invoice.TotalAmountWithTax - earlier.Sum(c => c.TotalAmountWithTax), invoice.TotalTaxAmount - earlier.Sum(c => c.TotalTaxAmount));
        if (takesAll) note.TotalTaxableAmount = invoice.TotalTaxableAmount - earlier.Sum(c => c.TotalTaxableAmount);
        note.TotalTaxAmount = takesAll ? leftTax : Math.Min(note.TotalTaxAmount, leftTax);
        note.TotalAmountWithTax = takesAll ? leftTotal : Math.Min(note.TotalAmountWithTax, leftTotal);
        note.RoundOffAmount = note.TotalAmountWithTax - note.TotalTaxableAmount - note.TotalTaxAmount;
        Stamp(note, session, branch, 29, "CN", 1 + CreditNotes.Count(c => c.BranchId == branch.BranchId));
        note.Id = CreditNotes.Count + 1;
        (note.BranchName, note.WarehouseName) = (branch.BranchName, warehouse.WarehouseName);
        (note.SourceInvoiceFullVchNo, note.SourceInvoiceDate) = (invoice.FullVchNo, invoice.VchDateTime);
        note.CurrencyCode = invoice.CurrencyCode;
        note.CreatedAt = DateTime.Now;
        note.Status = CreditNoteStatus.Open;
        note.RemainingAmount = note.TotalAmountWithTax;
        foreach (var d in note.Details)
        {
            d.CreditNoteId = note.Id;
            var item = Item(d.ItemId)!;
            if (TracksStock(item) && item.RestockOnSaleReturn)
                _stock[(warehouse.Id, item.ItemId)] = StockOf(warehouse.Id, item.ItemId) + d.Qty * Pack(item, d.UnitId);
        }

        var result = new CounterReturnResult { FullVchNo = note.FullVchNo, TotalAmountWithTax = note.TotalAmountWithTax };
        if (request.RefundNow)
        {
            if (!Data.PaymentModes.Any(m => m.Id == request.PayModeId))
                result.RefundError = "No payment mode was chosen for the refund.";
            else
            {
                result.Refunded = true;
                result.RefundFullVchNo = $"{branch.BranchCode}-RF-{1 + _refunds.Count:D5}";
                _refunds[note.Id] = result.RefundFullVchNo;
                note.RemainingAmount = 0;
                note.Status = CreditNoteStatus.Closed;
            }
        }
        CreditNotes.Add(note);
        result.CreditNoteId = note.Id;
        _returned[request.RequestId] = result;
        return (result, null);
    }

    // ---- Item information --------------------------------------------------------------------------

    public ItemSalesHistory ItemHistory(Session session, int itemId, int customerId, int limit)
    {
        var branches = BranchesOf(User(session.UserId)!).Select(b => b.BranchId).ToHashSet();
        var rate = Data.Preference.RateDecimalPlaces;
        var sales = Invoices.Where(i => branches.Contains(i.BranchId))
            .SelectMany(i => i.Details.Where(d => d.ItemId == itemId).Select(d => (Invoice: i, Line: d)))
            .OrderByDescending(s => s.Invoice.VchDateTime).ThenByDescending(s => s.Invoice.Id)
            .Select(s => (s.Invoice.CustomerId, Row: new ItemSalesHistoryRow
            {
                VchDateTime = s.Invoice.VchDateTime, FullVchNo = s.Invoice.FullVchNo, CustomerName = s.Invoice.CustomerName, Qty = s.Line.Qty,
                UnitCode = s.Line.UnitCode, Rate = s.Line.Rate,
                NetRate = s.Line.Qty > 0 ? Math.Round(s.Line.LineAmountAfterDiscount / s.Line.Qty, rate, MidpointRounding.AwayFromZero) : s.Line.Rate,
            })).ToList();
        limit = Math.Clamp(limit, 1, 100);
        return new ItemSalesHistory
        {
            SameCustomer = sales.Where(s => customerId > 0 && s.CustomerId == customerId).Select(s => s.Row).Take(limit).ToList(),
            OtherCustomers = sales.Where(s => customerId <= 0 || s.CustomerId != customerId).Select(s => s.Row).Take(limit).ToList(),
        };
    }

    public List<CounterWarehouseStock> ItemStock(Session session, int itemId) => BranchesOf(User(session.UserId)!)
        .SelectMany(b => b.Warehouses.Where(w => w.IsAllowed && w.IsActive).Select(w => new CounterWarehouseStock
        {
            BranchId = b.BranchId, BranchName = b.BranchName, WarehouseId = w.Id, WarehouseName = w.WarehouseName, Qty = StockOf(w.Id, itemId),
        })).ToList();
}
