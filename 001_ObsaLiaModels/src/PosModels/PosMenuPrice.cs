namespace ObsaLia.Models.PosModels;

public class PosMenuPrice
{
    public int Id { get; set; }
    public int MenuId { get; set; }
    public int ItemId { get; set; }
    public int PortionId { get; set; }
    public int UnitId { get; set; }
    public bool IsHidden { get; set; }
    /// <summary>
    /// A null Price keeps the item's default price; a value overrides it for this menu only.
    /// </summary>
    public decimal? Price { get; set; } // null = use default
}

/// <summary>
/// One row of the menu-price editor grid — a variant with its menu price if
/// any (null → the effective price is the base price).
/// </summary>
public class PosMenuPriceRow
{
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public int ItemTypeId { get; set; }
    public int PortionId { get; set; }
    public int UnitId { get; set; }
    public string? VariantName { get; set; }
    public decimal BasePrice { get; set; }        // fallback
    public bool IsHidden { get; set; }
    public decimal? Price { get; set; }           // menu price

    /// <summary>
    /// A menu price of 0 is kept as 0; only null falls back to BasePrice.
    /// </summary>
    public decimal EffectivePrice => Price ?? BasePrice;
}
