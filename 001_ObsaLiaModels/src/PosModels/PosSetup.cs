using ObsaLia.Models;

namespace ObsaLia.Models.PosModels;

/// <summary>
/// Register configuration. The Id fields are stored links, while the *Name fields and
/// PairedDeviceCount are filled in for display only.
/// </summary>
public class PosTerminal
{
    public int Id { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public int BranchId { get; set; }
    public int WarehouseId { get; set; }
    /// <summary>
    /// Voucher type used when this terminal posts a sale.
    /// </summary>
    public int VchTypeId { get; set; }

    // Section permissions — QS is on by default; TS and Delivery are
    // granted per terminal. DefaultMode is the landing tile.
    public bool AllowQs { get; set; } = true;
    /// <summary>
    /// Off unless granted for this terminal, like AllowDelivery.
    /// </summary>
    public bool AllowTs { get; set; }
    public bool AllowDelivery { get; set; }
    /// <summary>
    /// Each menu id pairs with its section flag. Null leaves that section without a menu of its
    /// own.
    /// </summary>
    public int? QsMenuId { get; set; }
    public int? TsMenuId { get; set; }
    public int? DeliveryMenuId { get; set; }
    /// <summary>
    /// Should name a section the terminal allows, or the landing tile opens a section it is not
    /// permitted to use.
    /// </summary>
    public PosOrderMode DefaultMode { get; set; } = PosOrderMode.QuickService;

    // Settlement — tender accounts plus cash and printer routing for this
    // register.
    public List<PosTerminalTender> TenderAccounts { get; set; } = new();
    /// <summary>
    /// Cash account, separate from the TenderAccounts list.
    /// </summary>
    public int? AccIdCash { get; set; }
    public int? ReceiptPrinterId { get; set; }
    /// <summary>
    /// On by default, like IsActive. Turning it off leaves a terminal that can ring sales but not
    /// settle them, if callers honour it.
    /// </summary>
    public bool CanSettle { get; set; } = true;
    public string? InvoicePrefix { get; set; }
    public bool IsActive { get; set; } = true;

    // Lookup names + derived display
    public string? BranchName { get; set; }
    public string? WarehouseName { get; set; }
    public string? VchTypeName { get; set; }
    public string? QsMenuName { get; set; }
    public string? TsMenuName { get; set; }
    public string? DeliveryMenuName { get; set; }
    public string? CashAccountName { get; set; }
    public string? ReceiptPrinterName { get; set; }
    /// <summary>
    /// Count for display, not derived from any list on this object.
    /// </summary>
    public int PairedDeviceCount { get; set; }
    /// <summary>
    /// Built on every read, in the fixed order QS, TS, Delivery. Example: QS and Delivery allowed
    /// gives "QS · Delivery". With no section allowed the result is an empty string.
    /// </summary>
    public string Sections =>
        string.Join(" · ", new[]
        {
            AllowQs ? "QS" : null,
            AllowTs ? "TS" : null,
            AllowDelivery ? "Delivery" : null,
        }.Where(s => s != null));

    // Staff linked to this terminal.
    public List<int> UserIds { get; set; } = new();

    // Per-format auto-print settings.
    public List<PosTerminalPrint> PrintSettings { get; set; } = new();
}

/// <summary>
/// An account accepted as a tender on one terminal.
/// </summary>
public class PosTerminalTender
{
    /// <summary>
    /// TerminalId plus TenderId identify the row. AccId is the ledger account that tender posts to.
    /// </summary>
    public int TerminalId { get; set; }
    public int TenderId { get; set; }
    public int AccId { get; set; }
    public string? TenderName { get; set; }
}

/// <summary>
/// A tablet or desktop registration, paired once at setup.
/// </summary>
public class PosDevice
{
    /// <summary>
    /// A device can exist without a terminal, because TerminalId is nullable.
    /// </summary>
    public int Id { get; set; }
    public PosDeviceKind DeviceKind { get; set; }
    public int? TerminalId { get; set; }

    // The admin's branch.
    public int BranchId { get; set; }
    public int PairedByUserId { get; set; }
    public DateTime PairedAt { get; set; }
    /// <summary>
    /// Null until the device is first seen after pairing.
    /// </summary>
    public DateTime? LastSeenAt { get; set; }
    public string? AppVersion { get; set; }
    /// <summary>
    /// Setting this is what revokes the device. IsRevoked reads nothing else.
    /// </summary>
    public DateTime? RevokedAt { get; set; }
    public int? RevokedByUserId { get; set; }

    // Display — not part of any stored value.
    public string DeviceName { get; set; } = string.Empty;
    public string? PairedByName { get; set; }
    public string? BranchName { get; set; }
    /// <summary>
    /// Derived only from RevokedAt. RevokedByUserId has no effect on it.
    /// </summary>
    public bool IsRevoked => RevokedAt != null;
}
