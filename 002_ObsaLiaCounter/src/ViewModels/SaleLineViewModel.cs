using System;
using System.Collections.Generic;
using System.Linq;
using ObsaLia.Counter.Infrastructure;
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Services;

namespace ObsaLia.Counter.ViewModels;

/// <summary>
/// One sale line: unit, quantity, price-list rate and discount, with the stock on hand.
/// </summary>
public class SaleLineViewModel : ObservableObject
{
    private readonly Action _changed;
    private int _priceListId;
    private decimal _onHandBase;

    public TransactionItemLine Line { get; }
    public Item Item { get; }

    public SaleLineViewModel(Item item, int unitId, decimal qty, int priceListId,
                             TaxTemplate? tax, decimal onHandBase, Action changed)
    {
        Item = item;
        _changed = changed;
        _priceListId = priceListId;
        _onHandBase = onHandBase;
        Line = new TransactionItemLine
        {
            ItemId = item.ItemId,
            ItemCode = item.ItemCode,
            ItemName = item.ItemName,
            Description = item.Description,
            Qty = qty,
            AvailableUnits = item.Units ?? new List<ItemUnit>(),
            SelectedItem = item,
            SelectedTax = tax,
            TaxId = tax?.Id ?? 0,
            TaxName = tax?.Name ?? "No Tax",
            TrackingMethod = item.TrackingMethod,
            AlwaysManualBatch = item.AlwaysManualBatch,
            RestockOnSaleReturn = item.RestockOnSaleReturn
        };
        ApplyUnit(unitId);
    }

    /// <summary>
    /// An item with no units still gets one: its base unit with a pack of 1. This makes
    /// Units.First() in ApplyUnit safe and Pack never 0.
    /// </summary>
    public List<ItemUnit> Units => Item.Units?.Count > 0
        ? Item.Units
        : new List<ItemUnit> { new() { ItemId = Item.ItemId, UnitId = Item.BaseUnitId, UnitCode = Item.BaseUnitCode, UnitName = Item.BaseUnitCode, Pack = 1m, IsBase = true } };

    // ── Display ───────────────────────────────────────────────────────────
    public int LineNo { get => Line.LineNo; set { Line.LineNo = value; OnPropertyChanged(); } }
    public string ItemCode => Item.ItemCode;
    public string ItemName => Item.ItemName;
    public string? RegionalName => Item.RegionalName;
    public string TaxName => Line.TaxName;

    /// <summary>The line's unit id — the grid's unit combo two-way binds to this.</summary>
    public int UnitId
    {
        get => Line.UnitId;
        // Zero is ignored because a combo that momentarily loses its selection pushes 0; an
        // unchanged unit skips repricing.
        set { if (value != Line.UnitId && value != 0) { ApplyUnit(value); _changed(); } }
    }

    public decimal Qty
    {
        get => Line.Qty;
        // Negative quantities clamp to 0. Any list discount is rescaled to the new quantity before
        // totals are recomputed.
        set { if (value < 0) value = 0; Line.Qty = value; ScalePriceListDiscount(); _changed(); }
    }

    public decimal Rate
    {
        get => Line.Rate;
        set { Line.Rate = System.Math.Max(0, value); _changed(); }
    }

    /// <summary>Per-unit discount — sets the row discount, so editing it never changes the price.</summary>
    public decimal Discount
    {
        get => Line.LineDiscountAmount;
        set
        {
            Line.RowDiscountType = DiscountType.Amount;
            Line.LineDiscountAmount = System.Math.Max(0, value);
            // Zeroing the per-unit list discount stops ScalePriceListDiscount and ApplyPrice from
            // overwriting the cashier's amount later.
            Line.PriceListDiscountPerUnit = 0;      // the cashier's discount replaces the list one
            _changed();
        }
    }

    public decimal Total => Line.LineAmountWithTax;

    /// <summary>Base units per selected unit — the factor behind a non-base unit's price and stock.</summary>
    public decimal Pack
    {
        get
        {
            var u = Units.FirstOrDefault(u => u.UnitId == Line.UnitId);
            // A missing unit or a non-positive pack is treated as 1 so BaseQty and OnHand never
            // divide or multiply by 0.
            return u?.Pack is { } pack && pack > 0 ? pack : 1m;
        }
    }

    /// <summary>The line quantity in BASE units — what stock and batch counts are measured in.</summary>
    public decimal BaseQty => Line.Qty * Pack;

    /// <summary>Services carry no stock.</summary>
    public bool TracksStock => Item.TypeId is 2 or 3;

    /// <summary>Units available in the SELECTED unit — what the cell shows.</summary>
    public decimal OnHand => _onHandBase / Pack;

    /// <summary>
    /// For example, 30 base units on hand in a unit with a pack of 12 shows as 2.5.
    /// </summary>
    public string OnHandText => TracksStock ? OnHand.ToString("0.##") : "";

    /// <summary>The line's quantity in base units exceeds what is on hand.</summary>
    public bool IsShort => TracksStock && BaseQty > _onHandBase;

    /// <summary>Updates the available base units after a stock refresh.</summary>
    public void SetOnHand(decimal onHandBase)
    {
        _onHandBase = onHandBase;
        OnPropertyChanged(nameof(OnHandText));
        OnPropertyChanged(nameof(IsShort));
    }

    public void Reprice(int priceListId)
    {
        _priceListId = priceListId;
        ApplyPrice();
    }

    private void ApplyUnit(int unitId)
    {
        // An unknown unit id falls back to the first unit instead of failing.
        var unit = Units.FirstOrDefault(u => u.UnitId == unitId) ?? Units.First();
        Line.UnitId = unit.UnitId;
        Line.SelectedUnit = unit;
        Line.UnitCode = unit.UnitCode;
        Line.UnitName = unit.UnitName;
        ApplyPrice();
    }

    /// <summary>
    /// Take the price list's rate. A list discount rides along as a fixed row discount of
    /// <c>listDiscount × qty</c>, rescaled whenever Qty changes.
    /// </summary>
    private void ApplyPrice()
    {
        var resolved = ItemPriceResolver.Resolve(Item, Line.UnitId, _priceListId);
        Line.Rate = resolved.Rate;
        // Only a discount that came from the list is cleared. A cashier's own discount has
        // PriceListDiscountPerUnit at 0, so it survives a unit or price-list change, and no list
        // discount is put over it.
        if (Line.PriceListDiscountPerUnit == 0 && Line.LineDiscountAmount > 0)
            return;
        if (Line.PriceListDiscountPerUnit > 0)
            Line.LineDiscountAmount = 0;            // drop the previous list discount
        Line.PriceListDiscountPerUnit = resolved.DiscountPerUnit;
        if (resolved.DiscountPerUnit > 0)
        {
            Line.RowDiscountType = DiscountType.Amount;
            // For example, a 0.50 list discount with Qty 3 gives a row discount of 1.50, rounded
            // to 4 places.
            Line.LineDiscountAmount = decimal.Round(resolved.DiscountPerUnit * Line.Qty, 4);
        }
    }

    private void ScalePriceListDiscount()
    {
        // No-op when the cashier has replaced the list discount, since that set the per-unit value
        // to 0.
        if (Line.PriceListDiscountPerUnit > 0)
            Line.LineDiscountAmount = decimal.Round(Line.PriceListDiscountPerUnit * Line.Qty, 4);
    }

    /// <summary>Re-render the whole row.</summary>
    public void Refresh()
    {
        OnPropertyChanged(nameof(UnitId));
        OnPropertyChanged(nameof(Qty));
        OnPropertyChanged(nameof(Rate));
        OnPropertyChanged(nameof(Discount));
        OnPropertyChanged(nameof(Total));
        OnPropertyChanged(nameof(OnHandText));
        OnPropertyChanged(nameof(IsShort));
    }
}
