using System.Collections.ObjectModel;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Counter.Services;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.TransModels.SalesModels;
using ObsaLia.Models.UiModels;
using ObsaLia.Services;

namespace ObsaLia.Counter.ViewModels;

/// <summary>
/// The sale being billed right now, with live totals straight off the shared
/// calculation engine.
/// </summary>
public class SalesViewModel : ObservableObject
{
    /// <summary>
    /// Lines and state here always come through NewSale in the constructor, so a fresh view model
    /// is already a priced, empty walk-in bill.
    /// </summary>
    private readonly CounterSession _session;
    /// <summary>
    /// Created lazily on the first BuildRequest and kept until NewSale, so resending the same bill
    /// reuses one id the server can treat as a repeat.
    /// </summary>
    private Guid? _requestId;
    /// <summary>
    /// Same lifetime as _requestId, kept apart so saving an estimate and then invoicing the same
    /// bill send two different ids.
    /// </summary>
    private Guid? _estimateRequestId;
    private Client? _customer;
    private bool _isCredit;
    private bool _billDiscountIsPercent;
    private decimal _billDiscount;
    int? _payModeId;
    int? _payTermId;
    DateTime? _dueDate;
    int? _salesmanId;
    string? _note;
    string? _refNumber;
    decimal _tendered;
    UiTotalsSummary _totals = new();
    decimal _roundOff;

    public SalesViewModel(CounterSession session)
    {
        _session = session;
        NewSale();
    }

    // -- Session-sourced master data -----------------------------------------------------

    public CounterSession Session => _session;
    public List<PaymentMode> PayModes => _session.PayModes;
    public List<PaymentTerm> PayTerms => _session.PayTerms;
    public List<Employee> Salesmen => _session.Data.Salesmen;

    // -- The sale ----------------------------------------------------------------------------

    /// <summary>The lines on the bill, in the order they were rung up.</summary>
    public ObservableCollection<SaleLineViewModel> Lines { get; } = [];

    public Client? Customer
    {
        get => _customer;
        // The three derived properties read Customer, so each change has to raise them too or the
        // walk-in and credit bindings go stale.
        private set { Set(ref _customer, value); OnPropertyChanged(nameof(CustomerText)); OnPropertyChanged(nameof(IsWalkIn)); OnPropertyChanged(nameof(CanSellOnCredit)); }
    }

    public string CustomerText => Customer is { } c ? $"{c.ClientCode} - {c.ClientName}" : "(no customer)";
    public bool IsWalkIn => Customer?.Id == _session.Settings.WalkInCustomerId;
    public bool CanSellOnCredit => Customer is { } && !IsWalkIn;

    /// <summary>Credit sale (on account) vs cash sale (paid now).</summary>
    public bool IsCredit
    {
        get => _isCredit;
        set
        {
            // Credit is silently forced off for the walk-in customer or no customer, so the setter
            // can never leave an unsellable credit sale behind.
            if (value && !CanSellOnCredit) value = false;
            // Set returns false when nothing changed; returning here skips a needless due-date and
            // totals pass.
            if (!Set(ref _isCredit, value)) return;
            OnPropertyChanged(nameof(IsCash));
            UpdateDueDate();
            Recalculate();
        }
    }

    public bool IsCash
    {
        get => !_isCredit;
        set => IsCredit = !value;
    }

    public int? PayModeId { get => _payModeId; set => Set(ref _payModeId, value); }

    public int? PayTermId
    {
        get => _payTermId;
        // The due date hangs off the term, so only a real change of term recomputes it.
        set { if (Set(ref _payTermId, value)) UpdateDueDate(); }
    }

    public DateTime? DueDate { get => _dueDate; private set => Set(ref _dueDate, value); }
    public int? SalesmanId { get => _salesmanId; set => Set(ref _salesmanId, value); }
    public string? Note { get => _note; set => Set(ref _note, value); }
    public string? RefNumber { get => _refNumber; set => Set(ref _refNumber, value); }
    public bool BillDiscountIsPercent { get => _billDiscountIsPercent; set { if (Set(ref _billDiscountIsPercent, value)) Recalculate(); } }
    /// <summary>
    /// Negative discounts are clamped to zero before comparison, so typing -5 stores 0.
    /// </summary>
    public decimal BillDiscount { get => _billDiscount; set { if (Set(ref _billDiscount, Math.Max(0, value))) Recalculate(); } }
    /// <summary>
    /// Change is computed from Tendered, so it is raised here; no recalculation is needed because
    /// totals do not depend on cash tendered.
    /// </summary>
    public decimal Tendered { get => _tendered; set { if (Set(ref _tendered, Math.Max(0, value))) OnPropertyChanged(nameof(Change)); } }

    /// <summary>Change owed back on a cash sale, against what was tendered.</summary>
    public decimal Change => Tendered > 0 ? Math.Max(0, Tendered - Totals.GrandTotal) : 0;

    /// <summary>Round-off nudged onto the grand total, so the total lands on a whole number.</summary>
    public decimal RoundOff { get => _roundOff; private set => Set(ref _roundOff, value); }

    public UiTotalsSummary Totals { get => _totals; private set => Set(ref _totals, value); }

    /// <summary>Distinct-line count for the totals panel.</summary>
    public int ItemCount => Lines.Count;

    public decimal QtyCount => Lines.Sum(l => l.Qty);
    public bool HasLines => Lines.Count > 0;

    /// <summary>Empty bill - ready for the next customer.</summary>
    public void NewSale()
    {
        Lines.Clear();
        _requestId = null;
        _estimateRequestId = null;
        Note = null;
        RefNumber = null;
        BillDiscount = 0;
        BillDiscountIsPercent = false;
        Tendered = 0;
        // SetCustomer runs after the lines are cleared, so the repricing loop inside it has
        // nothing to touch; if the walk-in id is missing from the cache, the bill opens with no
        // customer.
        SetCustomer(_session.CustomersById.GetValueOrDefault(_session.Settings.WalkInCustomerId));
        Recalculate();
    }

    /// <summary>
    /// Bill a specific customer. Their saved defaults - payment mode, payment
    /// term, salesman, price list - pre-fill the bill; every one of them stays
    /// editable.
    /// </summary>
    public void SetCustomer(Client? customer)
    {
        Customer = customer;
        PayModeId = customer?.DefaultPayModeId ?? _session.Settings.DefaultPayModeId
            ?? PayModes.FirstOrDefault(p => p.IsCash)?.Id;
        PayTermId = customer?.DefaultPayTermId ?? _session.Settings.DefaultPayTermId
            ?? PayTerms.FirstOrDefault()?.ID;
        SalesmanId = customer?.DefaultSalesManId;

        // Respect the customer's own terms when we know them - a credit-only
        // customer opens on credit, a cash-only customer a cash sale.
        _isCredit = CanSellOnCredit && customer!.AllowCreditInvoice && !customer.AllowCashInvoice;
        OnPropertyChanged(nameof(IsCredit));
        OnPropertyChanged(nameof(IsCash));
        UpdateDueDate();

        // A different customer may sit on a different price list.
        var priceListId = customer?.PriceListId ?? 0;
        // Price list 0 stands for the no-customer or no-list case, the same fallback AddItem
        // passes to new lines.
        foreach (var line in Lines) line.Reprice(priceListId);
        Recalculate();
    }

    /// <summary>
    /// Add an item to the bill. Scanning (or entering) an item already on the
    /// bill on the same unit bumps that line's quantity rather than adding a
    /// duplicate row - the way a retail till behaves.
    /// </summary>
    public SaleLineViewModel AddItem(ObsaLia.Models.MasterModels.Item item, int unitId, decimal qty, bool merge = true)
    {
        // Lines carrying a discount of their own that did not come from the
        // price list keep their own line; undiscounted or price-list-discounted
        // lines merge.
        var existing = merge
            ? Lines.FirstOrDefault(l => l.Item.ItemId == item.ItemId && l.UnitId == unitId && (l.Discount == 0 || l.Line.PriceListDiscountPerUnit > 0))
            : null;
        // A merged line fires its own recalculation through the callback passed at construction,
        // so only new lines renumber and recalculate here.
        if (existing is not null)
        {
            existing.Qty += qty;
            return existing;
        }

        // The session's tax list is preferred over the item's own copy, which is used only when
        // the id is not found there.
        var tax = _session.Taxes.FirstOrDefault(t => t.Id == item.DefSalesTaxId) ?? item.DefSalesTax;
        var line = new SaleLineViewModel(item, unitId, qty, Customer?.PriceListId ?? 0, tax, _session.OnHand(item.ItemId), Recalculate);
        Lines.Add(line);
        // Line numbers stay a dense 1..n in bill order; RemoveLine renumbers too, so gaps never
        // reach the request.
        Renumber();
        Recalculate();
        return line;
    }

    public void RemoveLine(SaleLineViewModel line)
    {
        Lines.Remove(line);
        Renumber();
        Recalculate();
    }

    void Renumber()
    {
        for (var i = 0; i < Lines.Count; i++) Lines[i].LineNo = i + 1;
    }

    void UpdateDueDate()
    {
        var term = PayTerms.FirstOrDefault(t => t.ID == PayTermId);
        // A cash sale or an unknown term always clears the due date.
        DueDate = IsCredit && term is not null
            ? FiscalUiCalculationEngine.CalculateDueDate(DateTime.Today, term)
            : null;
    }

    /// <summary>
    /// Recompute every line and the bill off the shared engine, honouring the
    /// company's decimal/round-off preferences. Called after any change to
    /// lines, discounts or the discount flag.
    /// </summary>
    public void Recalculate()
    {
        var prefs = _session.Preference;
        var lines = Lines.Select(l => l.Line).ToList();
        var docType = BillDiscountIsPercent ? DiscountType.Percentage : DiscountType.Amount;
        var totals = FiscalUiCalculationEngine.RecomputeUiTotals(
            lines, docType, BillDiscount,
            prefs.QtyDecimalPlaces, prefs.RateDecimalPlaces, prefs.AmountDecimalPlaces, 0m);

        // Round the final bill to a whole amount: the nudge becomes its own
        // amount on the bill (RoundOffAmount) and the grand total lands on that
        // whole number. Off when the company keeps exact precision.
        decimal roundOff = 0;
        if (prefs.EnableRoundOff && prefs.RoundOffMode == RoundOffMode.AutoFill)
        {
            // Example: taxable 99.60 plus tax 0.65 is 100.25, which rounds to 100, so roundOff is
            // -0.25; 100.50 rounds away from zero to 101, giving +0.50.
            var taxable = totals.TotalTaxableAmount + totals.TotalTaxAmount;
            roundOff = taxable > 0
                ? Math.Round(Math.Round(taxable, 0, MidpointRounding.AwayFromZero) - taxable, 2, MidpointRounding.AwayFromZero)
                : 0;
            // The engine is run a second time only to fold a non-zero nudge into the grand total;
            // a zero nudge keeps the first result.
            if (roundOff != 0)
                totals = FiscalUiCalculationEngine.RecomputeUiTotals(
                    lines, docType, BillDiscount,
                    prefs.QtyDecimalPlaces, prefs.RateDecimalPlaces, prefs.AmountDecimalPlaces, roundOff);
        }
        RoundOff = roundOff;
        Totals = totals;

        // Lines refresh after Totals is set, since their figures come from the recomputed engine
        // lines.
        foreach (var line in Lines) line.Refresh();
        // These derived values are raised explicitly because they do not notify on their own.
        OnPropertyChanged(nameof(Change));
        OnPropertyChanged(nameof(ItemCount));
        OnPropertyChanged(nameof(QtyCount));
        OnPropertyChanged(nameof(HasLines));
    }

    /// <summary>Final checks before the sale is handed to the server. Null when the bill is good to go.</summary>
    public string? Validate()
    {
        if (Customer is null) return "Select a customer.";
        // Checked before the next rule so an empty bill gets the friendlier message.
        if (!Lines.Any(l => l.Qty > 0)) return "Add at least one item.";
        if (Lines.Any(l => l.Qty <= 0)) return "Every line needs a quantity above zero (remove the empty lines).";
        if (IsCash && PayModeId is null) return "Select the payment mode.";
        if (IsCredit && PayTermId is null) return "Select the payment term for a credit sale.";
        // Cannot normally be reached, because the IsCredit setter already refuses credit, but a
        // direct field write in SetCustomer makes the check a guard.
        if (IsCredit && !CanSellOnCredit) return "A credit sale needs a registered customer, not the walk-in customer.";
        if (!_session.Preference.AllowNegativeStock)
        {
            // Uses the on-hand figure captured when each line was added, not a fresh server count.
            var short1 = Lines.FirstOrDefault(l => l.IsShort);
            if (short1 is not null)
                return $"Not enough stock of {short1.ItemName}: {short1.OnHand:0.##} in hand.";
        }
        return null;
    }

    /// <summary>The request to send to the server for this bill.</summary>
    public CounterInvoiceRequest BuildRequest()
    {
        // Reused across retries of the same bill; NewSale is the only place that resets it.
        _requestId ??= Guid.NewGuid();
        var currency = _session.BaseCurrency;
        var invoice = new InvoiceMaster
        {
            VchDateTime = DateTime.Now,
            BranchId = _session.Settings.BranchId,
            WarehouseId = _session.Settings.WarehouseId,
            CustomerId = Customer!.Id,
            SalesManId = SalesmanId,
            // What actually happened, not a default that happened to be chosen.
            InvoiceMode = IsCredit ? InvoiceMode.Credit : InvoiceMode.Cash,
            PayModeId = IsCredit ? null : PayModeId,
            PayTermId = IsCredit ? PayTermId : null,
            DueDate = IsCredit ? DueDate : null,
            CurrencyId = currency?.CurrencyId ?? 0,
            ExchangeRate = 1m,
            Note = Note,
            RefNumber = RefNumber,
            DocumentDiscountType = BillDiscountIsPercent ? DiscountType.Percentage : DiscountType.Amount,
            DocumentDiscountValue = BillDiscount,
            RoundOffAmount = RoundOff,
            Status = InvoiceStatus.Open,
            Details = Lines.Select(l => new InvoiceDetail
            {
                LineNo = l.LineNo,
                ItemId = l.Line.ItemId,
                ItemName = l.Line.ItemName,
                ItemCode = l.Line.ItemCode,
                Description = l.Line.Description,
                UnitId = l.Line.UnitId,
                Qty = l.Line.Qty,
                Rate = l.Line.Rate,
                LineDiscount = l.Line.LineDiscountAmount,
                DiscRate = l.Line.DiscRate,
                TaxId = l.Line.TaxId,
                TaxName = l.Line.TaxName,
                LineAmountWithTax = l.Line.LineAmountWithTax,
            }).ToList(),
        };
        return new CounterInvoiceRequest { RequestId = _requestId.Value, Invoice = invoice };
    }

    /// <summary>Checks before the bill is saved as an estimate. Null when it is good to go.</summary>
    public string? ValidateEstimate()
    {
        if (Customer is null) return "Select a customer.";
        if (!Lines.Any(l => l.Qty > 0)) return "Add at least one item.";
        if (Lines.Any(l => l.Qty <= 0)) return "Every line needs a quantity above zero (remove the empty lines).";
        return null;
    }

    /// <summary>The request to send to the server to save this bill as an estimate.</summary>
    public CounterEstimateRequest BuildEstimateRequest()
    {
        _estimateRequestId ??= Guid.NewGuid();
        var currency = _session.BaseCurrency;
        var estimate = new EstimateMaster
        {
            VchDateTime = DateTime.Now,
            ExpiryDate = DateTime.Today.AddDays(15),
            BranchId = _session.Settings.BranchId,
            CustomerId = Customer!.Id,
            SalesManId = SalesmanId,
            CurrencyId = currency?.CurrencyId ?? 0,
            ExchangeRate = 1m,
            Note = Note,
            RefNumber = RefNumber,
            DocumentDiscountType = BillDiscountIsPercent ? DiscountType.Percentage : DiscountType.Amount,
            DocumentDiscountValue = BillDiscount,
            RoundOffAmount = RoundOff,
            Status = EstimateStatus.Sent,
            Details = Lines.Select(l => new EstimateDetail
            {
                LineNo = l.LineNo,
                ItemId = l.Line.ItemId,
                ItemName = l.Line.ItemName,
                ItemCode = l.Line.ItemCode,
                Description = l.Line.Description,
                UnitId = l.Line.UnitId,
                Qty = l.Line.Qty,
                Rate = l.Line.Rate,
                LineDiscount = l.Line.LineDiscountAmount,
                DiscRate = l.Line.DiscRate,
                TaxId = l.Line.TaxId,
                TaxName = l.Line.TaxName,
                LineAmountWithTax = l.Line.LineAmountWithTax,
            }).ToList(),
        };
        return new CounterEstimateRequest { RequestId = _estimateRequestId.Value, Estimate = estimate };
    }
}
