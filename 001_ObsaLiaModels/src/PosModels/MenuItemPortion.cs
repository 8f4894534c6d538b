namespace ObsaLia.Models.PosModels;

public class MenuItemPortion
{
    public int Id { get; set; }
    public int ItemId { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? RegionalName { get; set; }
    public decimal Price { get; set; }
    public string? BarCode { get; set; }
    public bool IsDefault { get; set; }
    public int SortOrder { get; set; } = 1;
    public bool IsActive { get; set; } = true;

    public List<MenuItemRecipeLine> Recipe { get; set; } = new();

    // The portion's own recipe cost and food-cost percentage.
    public decimal RecipeCost { get; set; }
    /// <summary>
    /// Guarded on Price &gt; 0 so a free or unpriced portion yields 0 rather than dividing by zero.
    /// Example: cost 3.20 on price 10.00 gives 32.00.
    /// </summary>
    public decimal FoodCostPercent
        => Price > 0 ? Math.Round(RecipeCost / Price * 100m, 2) : 0;

    public List<PortionModifierGroup> ModifierGroups { get; set; } = new();
}

public class MenuItemRecipeLine
{
    public int Id { get; set; }
    public int PortionId { get; set; }
    public int IngredientItemId { get; set; }
    public int UnitId { get; set; }

    public decimal Qty { get; set; }
    public decimal Pack { get; set; } = 1m;
    public int LineNo { get; set; } = 1;

    // Display fields
    public string? IngredientCode { get; set; }
    public string? IngredientName { get; set; }
    public int IngredientTypeId { get; set; }
    public string? UnitCode { get; set; }
    public decimal UnitCost { get; set; }

    /// <summary>
    /// Pack scales the quantity before costing and defaults to 1. Example: Qty 2, Pack 0.5,
    /// UnitCost 1.2345 gives 1.2345, rounded to 4 places.
    /// </summary>
    public decimal LineCost => Math.Round(Qty * Pack * UnitCost, 4);
}

/// <summary>
/// One dropdown entry: an item plus a specific named portion of it.
/// </summary>
public class MenuItemPortionLookup
{
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string? ItemName { get; set; }
    public int PortionId { get; set; }
    public string? PortionName { get; set; }
    public decimal Price { get; set; }
    public int PortionCount { get; set; }

    /// <summary>
    /// The portion name is appended only when the item has more than one portion, so single-portion
    /// items read as the plain item name.
    /// </summary>
    public string DisplayText
        => PortionCount > 1 ? $"{ItemName} ({PortionName})" : ItemName ?? "";
}

/// <summary>
/// One option inside a modifier group — a menu item (optionally a specific
/// portion of it) or a note.
/// </summary>
public class ModifierGroupOption
{
    public int Id { get; set; }
    public int GroupId { get; set; }
    public int? MenuItemId { get; set; }
    public int? PortionId { get; set; }
    public string? NoteText { get; set; }
    public string? NoteTextRegional { get; set; }
    /// <summary>
    /// The price used when PriceMode = ModifierPriceMode.CustomPrice.
    /// </summary>
    public decimal CustomPrice { get; set; }
    /// <summary>
    /// The ingredient this option swaps out of its menu item's recipe; null
    /// for a plain add-on.
    /// </summary>
    public int? ReplacesIngredientItemId { get; set; }
    /// <summary>
    /// The portion's own sell price, used when PriceMode = ModifierPriceMode.OwnPrice.
    /// </summary>
    public decimal PortionPrice { get; set; }

    public int TaxId { get; set; } // join display field
    public int SortOrder { get; set; } = 1;
    public ModifierOptionType OptionType { get; set; } = ModifierOptionType.MenuItem;
    /// <summary>How CustomPrice is used.</summary>
    public ModifierPriceMode PriceMode { get; set; } = ModifierPriceMode.OwnPrice;
    public bool IsDefault { get; set; }

    // Display (lookup join)
    public string? MenuItemName { get; set; }
    public string? PortionName { get; set; }
    /// <summary>
    /// Notes are always priced at zero whatever PriceMode says; otherwise CustomPrice or
    /// PortionPrice is chosen by the mode.
    /// </summary>
    public decimal EffectivePrice => OptionType == ModifierOptionType.Note
        ? 0m
        : (PriceMode == ModifierPriceMode.CustomPrice ? CustomPrice : PortionPrice);
    /// <summary>Display (lookup join) for the ingredient a swap option
    /// replaces — null for a plain add-on option.</summary>
    public string? ReplacesIngredientName { get; set; }
    /// <summary>
    /// Notes show their own text; item options show the item name, with the portion in brackets
    /// when one is set.
    /// </summary>
    public string DisplayText
        => OptionType == ModifierOptionType.Note
            ? (NoteText ?? "")
            : (string.IsNullOrEmpty(PortionName)
                ? MenuItemName ?? ""
                : $"{MenuItemName} ({PortionName})");
}
