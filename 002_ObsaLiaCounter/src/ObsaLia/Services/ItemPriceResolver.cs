using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Services;

/// <summary>
/// Unit + price-list resolution (specs §3.2.4, §9.1). The master price comes from the item's
/// unit row when it has one set, otherwise from the item's BaseSellPrice for the base unit.
///
/// Two modes (per price-list entry, DifferenceAsDiscount):
///  - off: price list price used directly; no discount.
///  - on : selling at less than the master price counts as a rate discount —
///         Rate = master price, Discount = master − effective, per unit.
///
/// Pure logic — no UI dependencies.
/// </summary>
public static class ItemPriceResolver
{
    /// <summary>
    /// The master price for a unit: the unit's own BaseSellPrice wins whenever it's set.
    /// When it isn't (0), the legacy fallback applies (specs §16.15):
    /// an extra-unit row with 0 price just has no master price yet (→ 0), while a B/S master row
    /// with 0 price falls back to the item's BaseSellPrice.
    /// </summary>
    public static decimal MasterPrice(Item item, int unitId)
    {
        var unit = item.Units?.FirstOrDefault(u => u.UnitId == unitId);
        // The unit's own price is the source of truth whenever it's set — the item-level price is
        // only a fallback for legacy/imported rows that never had unit prices.
        if (unit is not null && unit.BaseSellPrice > 0)
            return unit.BaseSellPrice;

        // 3rd-pass §1.3: a configured extra unit with 0 price is item-specific (e.g. not sold in
        // this unit) — it has no master price, NOT the base-unit price.
        return unit is not null && unitId != item.BaseUnitId ? 0m : item.BaseSellPrice;
    }

    /// <summary>
    /// Price-list rows the item actually has entered for a unit. 3rd-pass §1.2: the picker shows
    /// ONLY these — no fake "effective = master" rows for price lists with no row configured on the
    /// item; the counter resolves such a list (also compat-imported counters) by master price instead.
    /// </summary>
    public static IEnumerable<ItemPriceListEntry> PriceListsForUnit(Item item, int unitId) =>
        item.PriceListEntries?.Where(p => p.UnitId == unitId) ?? [];

    /// <summary>
    /// Resolve the effective rate + line discount from the unit's master price and the
    /// customer's price list.
    /// </summary>
    public static ResolvedPrice Resolve(Item item, int unitId, int priceListId)
    {
        // A priceListId of 0 or less means no list, so the master price is used without a
        // discount.
        var entry = priceListId > 0 ? PriceListsForUnit(item, unitId).FirstOrDefault(p => p.PriceListId == priceListId) : null;
        if (entry is null)
            return new ResolvedPrice(MasterPrice(item, unitId), 0m, null);

        // Specs §16.2.4: the difference-as-discount rule applies to PRICE-LIST GENERATED prices
        // only — never to a price set manually in the sales window (counter §14.8).
        if (entry.DifferenceAsDiscount && entry.EffectivePrice < entry.MasterPrice)
            return new ResolvedPrice(entry.MasterPrice, entry.MasterPrice - entry.EffectivePrice, entry);

        // Effective prices at or above master, or with the flag off, are charged as they are.
        return new ResolvedPrice(entry.EffectivePrice, 0m, entry);
    }

    /// <summary>
    /// DiscountPerUnit is per unit, so a line total needs to multiply it by the quantity.
    /// </summary>
    public record ResolvedPrice(decimal Rate, decimal DiscountPerUnit, ItemPriceListEntry? PriceList);
}
