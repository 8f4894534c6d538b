using System;
using System.Collections.Generic;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.ReportModels;

namespace ObsaLia.Models.MobileModels;

// One paired (or revoked) phone/tablet as listed in mobapp → Devices. All machines work the
// same way now — there is no designated master/branch machine.
public class MobileDevice
{
    public int Id { get; set; }
    public int UserId { get; set; }
    public string UserName { get; set; } = "";
    public string DeviceName { get; set; } = "";
    public string? AppVersion { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? PairedAt { get; set; }
    public DateTime? LastSeenAt { get; set; }
    public DateTime? RevokedAt { get; set; }
    public string CreatedByName { get; set; } = "";
    public string? RevokedByName { get; set; }
    /// <summary>
    /// A device counts as revoked as soon as RevokedAt is set, whatever the other fields hold.
    /// </summary>
    public bool IsRevoked => RevokedAt.HasValue;
}

// Everything the Devices screen needs in one round trip. CanManageOthers = the current
// session's user holds mobdev.mobile.manage, which allows managing devices across the whole company.
public class MobileDeviceList
{
    /// <summary>
    /// When this is false, the screen should only act on the current user's own devices.
    /// </summary>
    public bool CanManageOthers { get; set; }
    public List<MobileDevice> Devices { get; set; } = new();
    public List<MobileDeviceUser> Users { get; set; } = new();
}

// Body for mobapp/device-sync/pair-code.
public class MobilePairCodeRequest
{
    /// <summary>
    /// The user the pair code is issued for.
    /// </summary>
    public int UserId { get; set; }
}

// Body for auth/mobile/pair. No username — the device's PairCode implies it.
public class MobilePairRequest
{
    /// <summary>
    /// These default to empty so a missing field binds to "" rather than null.
    /// </summary>
    public string PairCode { get; set; } = "";
    public string Pin { get; set; } = "";
    public string? DeviceName { get; set; }
    public string? AppVersion { get; set; }
    public string? ClientIpAddress { get; set; }
    public string? ClientUserAgent { get; set; }
}

// Body for auth/mobile/pin-login (the cold-start path). No username — the device's stored
// DeviceToken implies it — and no credential: the token itself is the proof.
public class MobilePinLoginRequest
{
    public string Pin { get; set; } = "";
    public string? AppVersion { get; set; }
    public string? ClientIpAddress { get; set; }
    public string? ClientUserAgent { get; set; }
}

// Returned by auth/mobile/pair and by auth/mobile/pin-login. DeviceId is 0 and DeviceToken null
// for an unbadged session (no device linked; reachable only via IntegratedLogin).
public class MobileSignInResult
{
    /// <summary>
    /// Login defaults to a new instance, so a default result never carries a null Login.
    /// </summary>
    public TenantLoginData Login { get; set; } = new();
    /// <summary>
    /// DeviceId 0 together with a null DeviceToken marks an unbadged session.
    /// </summary>
    public int DeviceId { get; set; }
    public string? DeviceToken { get; set; }
}

// Whoami + branch picker for the signed-in mobile user.
public class MobileProfile
{
    public int UserId { get; set; }
    public string UserName { get; set; } = "";
    public string UserEmail { get; set; } = "";
    public string CompanyName { get; set; } = "";
    public string? CompanyRegionalName { get; set; }
    public string? CompanyTaxId { get; set; }
    public string? CurrencyCode { get; set; }
    /// <summary>
    /// Defaults to 2 decimal places when the company sets none.
    /// </summary>
    public int DecimalPlaces { get; set; } = 2;
    // Branches the user can switch the app to (the JWT's active account branch still rules
    // server-side; this list only drives the mobapp branch picker).
    public List<MobileBranch> Branches { get; set; } = new();
}

public class MobileBranch
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? Code { get; set; }
}

// ── Owner dashboard ─────────────────────────────────────────────────────────

public class MobileTrendPoint
{
    // Start of the day (or, for one-year products, the month — see _TrendByMonth).
    public DateTime Date { get; set; }
    /// <summary>
    /// Display text for Date, either a day or a month depending on the bucketing.
    /// </summary>
    public string Label { get; set; } = "";
    public decimal Sales { get; set; }
    public decimal Receipts { get; set; }
    public decimal Expenses { get; set; }
}

public class MobileHome
{
    /// <summary>
    /// The moment these figures were computed. "Today" and "Yesterday" are relative to it.
    /// </summary>
    public DateTime AsOf { get; set; }
    public MobilePeriodFigures Today { get; set; } = new();
    public MobilePeriodFigures Yesterday { get; set; } = new();
    public decimal MonthToDateSales { get; set; }
    /// <summary>
    /// Same span of days in the previous month, for comparison with MonthToDateSales.
    /// </summary>
    public decimal LastMonthSamePeriodSales { get; set; }
    public decimal Receivable { get; set; }
    public decimal Payable { get; set; }
    public decimal CashAndBank { get; set; }
    public List<MobileTrendPoint> Last7Days { get; set; } = new();
}

// One named amount — a branch, a customer/vendor, a top item, a low-stock item…
// All the dashboard read products share this shape so the app renders one row widget. Null for fields a product doesn't use.
public class MobileNameAmount
{
    /// <summary>
    /// Shared row shape. Nullable fields stay null where a product has no such figure.
    /// </summary>
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? SubLabel { get; set; }
    public decimal Amount { get; set; }
    public decimal? Qty { get; set; }
    public decimal? SharePercent { get; set; }
    public int? Days { get; set; }
}

public class MobileSales
{
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public decimal NetSales { get; set; }
    public int InvoiceCount { get; set; }
    // True when Trend is month-bucketed (one-year / "Last 12 months" query) rather than daily.
    public bool TrendByMonth { get; set; }
    public List<MobileTrendPoint> Trend { get; set; } = new();
    public List<MobileNameAmount> ByBranch { get; set; } = new();
    public List<MobileNameAmount> TopCustomers { get; set; } = new();
    public List<MobileNameAmount> TopItems { get; set; } = new();
}

public class MobileAgingBucket
{
    /// <summary>
    /// Aging bucket identifier, one row per bucket.
    /// </summary>
    public string Key { get; set; } = "";
    public decimal Amount { get; set; }
    public int Count { get; set; }
}

// Shared shape for mobile/receivables and mobile/payables — Kind is "Customer"/"Vendor"
// depending on which product was asked.
public class MobileParties
{
    public string Kind { get; set; } = "";
    public decimal Total { get; set; }
    public decimal Overdue { get; set; }
    public int DocumentCount { get; set; }
    public List<MobileAgingBucket> Aging { get; set; } = new();
    public List<MobileNameAmount> TopParties { get; set; } = new();
}

public class MobileAccountBalance
{
    public int AccId { get; set; }
    public string AccName { get; set; } = "";
    public string? RegionalName { get; set; }
    public bool IsBank { get; set; }
    public decimal Balance { get; set; }
}

public class MobilePdc
{
    public int Id { get; set; }
    public string? DocumentNo { get; set; }
    public string PartyName { get; set; } = "";
    public string? ChequeNumber { get; set; }
    public DateTime ChequeDate { get; set; }
    public decimal Amount { get; set; }
}

public class MobileCashBank
{
    /// <summary>
    /// Sum of the listed account balances.
    /// </summary>
    public decimal Total { get; set; }
    public int PdcDays { get; set; }
    public List<MobileAccountBalance> Accounts { get; set; } = new();
    public List<MobilePdc> PdcToReceive { get; set; } = new();
    public List<MobilePdc> PdcToPay { get; set; } = new();
}

public class MobileInventory
{
    // Valued at weighted-average cost, same as the Inventory Stocks report.
    public decimal StockValue { get; set; }
    /// <summary>
    /// Count of items currently in stock, alongside their value.
    /// </summary>
    public int ItemsInStock { get; set; }
    public List<MobileNameAmount> LowStock { get; set; } = new();
    public List<MobileNameAmount> NearExpiry { get; set; } = new();
    public List<MobileNameAmount> Unpacked { get; set; } = new();
}

public class MobileAlerts
{
    /// <summary>
    /// Alert groups as produced for monitoring, passed through unchanged.
    /// </summary>
    public List<MonitorAlertGroup> Groups { get; set; } = new();
}
