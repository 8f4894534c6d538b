namespace ObsaLia.Models.PosModels;

/// <summary>A combo offer of an item: the options to choose one from.</summary>
public class ComboGroup
{
}

/// <summary>A modifier group attached to a menu item's portion.</summary>
public class PortionModifierGroup
{
}

/// <summary>A printer an agent serves, as the poll result lists it.</summary>
public class PosAgentPrinter
{
}

/// <summary>The menu a terminal screen shows for one order mode.</summary>
public class PosScreenMenu
{
}

/// <summary>A discount the till offers.</summary>
public class PosDiscount
{
}
