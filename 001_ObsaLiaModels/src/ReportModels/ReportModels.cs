/*
 * Holds the result and filter shapes for the reports and the activity monitor: warehouse stock and
 * reorder pivots, stock-versus-GL rows, batch expiry, master-data lists, bill-of-material
 * components, the activity feed with its summary, alerts and login history, and the print options
 * for outstanding statements. Pivot results pair a list of WarehouseRef columns with rows that
 * carry per-warehouse dictionaries keyed by an int. Most members are plain properties that the
 * report code fills in. The only logic is in the computed getters Difference, DifferencePercent,
 * SourceText and LineCost, which are worked out again on every read from the stored values.
 * Defaults set by initializers apply when an object is constructed, so a fresh object already has
 * empty strings, empty collections or the stated numbers.
 */
using System;
using System.Collections.Generic;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.ReportModels
{
    /// <summary>
    /// Name starts as an empty string, not null, so a reference built without a name still gives ""
    /// to string operations.
    /// </summary>
    public class WarehouseRef
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
    }

    // ============================================================
    // STOCK BY WAREHOUSE
    // ============================================================
    public class WarehouseStockRow
    {
        /// <summary>
        /// None of the string properties in this row has an initializer, so each one stays null
        /// until it is assigned, unlike the "" defaults elsewhere in this file.
        /// </summary>
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string CategoryName { get; set; }
        public string BaseUnitCode { get; set; }
        /// <summary>
        /// TotalQty and PackingQty are stored values and are not summed from the dictionaries
        /// below, so whoever builds the row has to keep them consistent.
        /// </summary>
        public decimal TotalQty { get; set; }
        public decimal PackingQty { get; set; }
        /// <summary>
        /// A warehouse with no quantity has no key here, and reading it with the indexer throws
        /// KeyNotFoundException, so read it with TryGetValue or GetValueOrDefault to get 0.
        /// </summary>
        public Dictionary<int, decimal> QtyByWarehouse { get; set; } = new();
        /// <summary>
        /// This is kept separate from QtyByWarehouse so packing quantities can be shown in their
        /// own column, and it has the same missing-key behaviour.
        /// </summary>
        public Dictionary<int, decimal> PackingByWarehouse { get; set; } = new();
    }

    public class StockByWarehouseResult
    {
        /// <summary>
        /// Warehouses and PackingWarehouses are separate lists, so a view that renders both sets of
        /// columns has to go through both.
        /// </summary>
        public List<WarehouseRef> Warehouses { get; set; } = new();
        public List<WarehouseStockRow> Rows { get; set; } = new();
        /// <summary>Packing-only warehouses — qty shown in a separate Packing column.</summary>
        public List<WarehouseRef> PackingWarehouses { get; set; } = new();
    }

    // ============================================================
    // STOCK vs GL (Inventory account)
    // ============================================================
    public class StockGlRow
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// This is nullable so a row can exist without an item.
        /// </summary>
        public int? ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        /// <summary>True when there is a GL balance but no stock in the warehouse (coded incorrectly).</summary>
        public bool IsUnlinked { get; set; }
        public decimal StockValue { get; set; }
        public decimal GlBalance { get; set; }
        /// <summary>
        /// This is computed on each read and never stored. For example, StockValue 1200 and
        /// GlBalance 1000 give 200, and a GL balance above the stock value gives a negative result.
        /// </summary>
        public decimal Difference => StockValue - GlBalance;
    }

    // ============================================================
    // BATCH EXPIRY
    // ============================================================
    public class BatchExpiryRow
    {
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string WarehouseName { get; set; }
        public string BaseUnitCode { get; set; }
        public string BatchNumber { get; set; }
        public string ManBatchNumber { get; set; }
        /// <summary>
        /// Both dates are nullable, so an item without a date keeps null here rather than a
        /// sentinel date.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public decimal OnHandQty { get; set; }
        public decimal StockValue { get; set; }
        /// <summary>Days until ExpiryDate — negative means expired. Null for no-expiry items.</summary>
        public int? DaysToExpiry { get; set; }
        /// <summary>
        /// This starts as "" so a row whose status was never assigned shows an empty label instead
        /// of null.
        /// </summary>
        public string ExpiryStatus { get; set; } = "";
    }

    // ============================================================
    // REORDER BY WAREHOUSE PIVOT
    // ============================================================
    public class ReorderWarehouseRow
    {
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string CategoryName { get; set; }
        public string BaseUnitCode { get; set; }
        public string PreferredVendor { get; set; }
        public decimal ReorderLevel { get; set; }
        public decimal TotalQty { get; set; }
        /// <summary>
        /// Shortfall is stored and is not derived here from ReorderLevel and TotalQty, so it only
        /// matches them if the builder computes it that way.
        /// </summary>
        public decimal Shortfall { get; set; }
        /// <summary>
        /// A warehouse with no entry raises KeyNotFoundException through the indexer, so read it
        /// with GetValueOrDefault.
        /// </summary>
        public Dictionary<int, decimal> QtyByWarehouse { get; set; } = new();
        /// <summary>Critical / Low / OK label, colour-driven in the view.</summary>
        public string StockStatusText { get; set; } = "";
    }

    public class ReorderByWarehouseResult
    {
        public List<WarehouseRef> Warehouses { get; set; } = new();
        public List<ReorderWarehouseRow> Rows { get; set; } = new();
    }

    /// <summary>
    /// Every criterion is nullable, so a caller can leave any of them null. What a null does to the
    /// query is decided by the code that reads this filter.
    /// </summary>
    public class MasterReportFilter
    {
        public int?  ItemTypeId        { get; set; }
        public int?  CategoryId        { get; set; }
        public int?  SubCategoryId     { get; set; }
        public bool? IsActive          { get; set; }
        public int?  ClientGroupId     { get; set; }
        public int?  PriceListId       { get; set; }
        public int?  ItemId            { get; set; }
        public int?  BOMType          { get; set; }
        public int?  BranchId          { get; set; }
        public int?  AccountMasterType { get; set; }
    }

    // ── Result rows ───────────────────────────────────────────────

    public class WarehouseListRow
    {
        public int     Id              { get; set; }
        public string  Code            { get; set; } = "";
        public string  Name            { get; set; } = "";
        public string? BranchName      { get; set; }
        public string? LocationAddress { get; set; }
        public bool    IsVirtual       { get; set; }
        public string? VanName         { get; set; }
        /// <summary>
        /// These counts and the stock value have no initializer and so start at 0.
        /// </summary>
        public int     UserCount       { get; set; }
        public int     ItemsInStock    { get; set; }
        public decimal StockValue      { get; set; }
        public bool    IsActive        { get; set; }
    }
    
    // ============================================================
    //  WAREHOUSE ACCESS (by user)
    // ============================================================

    public class WarehouseAccessRow
    {
        public int     WarehouseId    { get; set; }
        public string? WarehouseCode  { get; set; }
        public string  WarehouseName  { get; set; } = "";
        public string? BranchName     { get; set; }
        public int     UserId         { get; set; }
        public string  UserName       { get; set; } = "";
        public string? UserEmail      { get; set; }
        public bool    IsDefault      { get; set; }
        public bool    WarehouseActive { get; set; }
        public string  AccessVia      { get; set; } = "";
    }

    public class AccountListRow
    {
        public int      Id            { get; set; }
        public string   AccNumber     { get; set; } = "";
        public string   AccName       { get; set; } = "";
        public string?  RegionalName  { get; set; }
        public string?  TypeName      { get; set; }
        public int      MasterType    { get; set; }
        /// <summary>
        /// ParentId is a non-nullable int, unlike the nullable ParentNumber and ParentName, so it
        /// cannot hold null.
        /// </summary>
        public int      ParentId      { get; set; }
        public string?  ParentNumber  { get; set; }
        public string?  ParentName    { get; set; }
        public int      Level         { get; set; }
        public bool     IsGroup       { get; set; }
        public bool     IsFreeze      { get; set; }
        public bool     IsLocked      { get; set; }
        public bool     IsActive      { get; set; }
        public int      Postings      { get; set; }
        public decimal  OwnBalance     { get; set; }   // debit − credit for this account only
        public decimal  Balance        { get; set; }   // subtree-aggregated debit − credit
    }

    public class ItemListRow
    {
        public int     ItemId          { get; set; }
        public string  ItemCode        { get; set; } = "";
        public string  ItemName        { get; set; } = "";
        public string? RegionalName    { get; set; }
        public string? ItemPartNumber  { get; set; }
        public string? BarCode         { get; set; }
        public string? TypeName        { get; set; }
        public string? CategoryName    { get; set; }
        public string? BaseUnitCode    { get; set; }
        public int     UnitCount       { get; set; }
        public bool    IsBatchTracked  { get; set; }
        public decimal ItemCost        { get; set; }
        public decimal BaseSellPrice   { get; set; }
        public decimal ReorderLevel    { get; set; }
        public string? RackPosition    { get; set; }
        public string? SalesTaxName    { get; set; }
        public string? PurchaseTaxName { get; set; }
        public bool    IsActive        { get; set; }
        public DateTime CreatedAt      { get; set; }
    }

    public class PriceListPriceRow
    {
        public string  PriceListName      { get; set; } = "";
        public int     ItemId             { get; set; }
        public string  ItemCode           { get; set; } = "";
        public string  ItemName           { get; set; } = "";
        public string? CategoryName       { get; set; }
        public string? UnitCode           { get; set; }
        public decimal StandardPrice      { get; set; }
        public int     Mode               { get; set; }
        public decimal PercentValue       { get; set; }
        /// <summary>
        /// This feeds DifferencePercent. For example, StandardPrice 80 and ListPrice 90 give 10 /
        /// 80 × 100 = 12.5. Math.Round without a mode uses banker's rounding, so a value such as
        /// 12.345 becomes 12.34.
        /// </summary>
        public decimal ListPrice          { get; set; }
        /// <summary>(ListPrice − StandardPrice) / StandardPrice × 100, rounded to 2 dp. 0 when StandardPrice is 0.</summary>
        public decimal DifferencePercent
            => StandardPrice == 0 ? 0 : Math.Round((ListPrice - StandardPrice) / StandardPrice * 100m, 2);
        public bool    PriceListActive    { get; set; }
    }

    public class ClientListRow
    {
        public int      Id               { get; set; }
        public string   ClientCode       { get; set; } = "";
        public string   ClientName       { get; set; } = "";
        public string?  RegionalName     { get; set; }
        public string?  GroupName        { get; set; }
        public string?  ContactPerson    { get; set; }
        public string?  PhoneNo          { get; set; }
        public string?  Email            { get; set; }
        public string?  VatRegNo         { get; set; }
        public string?  CityName         { get; set; }
        public string?  CountryName      { get; set; }
        public string?  CurrencyCode     { get; set; }
        public string?  PaymentTermName  { get; set; }
        public string?  PriceListName    { get; set; }
        public string?  SalesmanName     { get; set; }
        public decimal  CreditLimit      { get; set; }
        public bool     AllowCreditInvoice { get; set; }
        public bool     IsActive         { get; set; }
        public DateTime CreatedAt        { get; set; }
    }

    // ============================================================
    //  BILL OF MATERIAL — one row per BOM component, with parent header
    // ============================================================

    public class BOMComponentRow
    {
        // Header (BOM definition)
        public int     BOMId        { get; set; }
        /// <summary>
        /// This row repeats the BOM header fields on every component line, so rows that share a
        /// BOMId carry the same header values.
        /// </summary>
        public string  BOMCode      { get; set; } = "";
        public string  BOMName      { get; set; } = "";
        public string? ProductName  { get; set; }
        public decimal BOMQty       { get; set; }
        public string? BOMUnitCode  { get; set; }
        public int     LineNo       { get; set; }
        public int     SourceType   { get; set; }
        /// <summary>
        /// Only SourceType 2 maps to "Sub-BOM". Any other value, including the default 0, shows as
        /// "Item".
        /// </summary>
        public string  SourceText   => SourceType == 2 ? "Sub-BOM" : "Item";
        // Component
        public string? ComponentCode { get; set; }
        public string? ComponentName { get; set; }
        public string? UnitCode      { get; set; }
        public decimal Qty           { get; set; }
        /// <summary>
        /// LineCost uses BaseQty, not Qty, so the cost follows the base-unit quantity.
        /// </summary>
        public decimal BaseQty       { get; set; }
        public decimal UnitCost      { get; set; }
        /// <summary>
        /// The result is rounded to 4 decimal places with banker's rounding. For example, BaseQty 3
        /// and UnitCost 0.33333 give 0.99999, which rounds to 1.0000.
        /// </summary>
        public decimal LineCost      => Math.Round(BaseQty * UnitCost, 4);
        public bool    IsActive      { get; set; }
    }
    
    // ============================================================
    // ACTIVITY MONITOR — live system-wide activity feed
    // ============================================================

    /// <summary>Filter + cursor for the activity feed. <see cref="AfterId"/> set = poll mode (rows newer
    /// than the highest id already rendered); <see cref="BeforeId"/> set = lazy "load more" (rows older
    /// than the oldest id rendered).</summary>
    public class MonitorFeedRequest
    {
        /// <summary>
        /// AfterId is non-nullable and starts at 0, while BeforeId is nullable and starts null. The
        /// two cursors mean "not set" in different ways, so code that checks which one is in use
        /// must test 0 for one and null for the other.
        /// </summary>
        public long      AfterId          { get; set; } = 0;
        public long?     BeforeId         { get; set; }
        public int?      BranchId         { get; set; }
        public int?      UserId           { get; set; }
        public string?   RefType          { get; set; }
        public string?   Action           { get; set; }
        public DateTime? FromDate         { get; set; }
        public DateTime? ToDate           { get; set; }
        public int       UtcOffsetMinutes { get; set; }
        /// <summary>
        /// Take defaults to 100, and nothing in this class limits larger or non-positive values.
        /// </summary>
        public int       Take             { get; set; } = 100;
    }

    /// <summary>One row of the activity feed — the log row joined with its document header so the
    /// monitor can show what was posted and link straight to it for review.</summary>
    public class MonitorActivityRow
    {
        /// <summary>
        /// Id is a long, the same type as the request's AfterId and BeforeId cursors it is compared
        /// against.
        /// </summary>
        public long      Id           { get; set; }
        public int       RefTrId      { get; set; }
        public string    RefType      { get; set; } = "";
        public string    Action       { get; set; } = "";
        public string    Description  { get; set; } = "";
        public int       UserId       { get; set; }
        public string?   UserName     { get; set; }
        public DateTime  CreatedAt    { get; set; }
        public int?      BranchId     { get; set; }
        public string?   BranchName   { get; set; }
        /// <summary>
        /// The document fields are nullable, so a feed row can exist without document values.
        /// </summary>
        public string?   DocumentNo   { get; set; }
        public DateTime? DocumentDate { get; set; }
    }

    /// <summary>KPI + presence numbers for the monitor header/cards.</summary>
    public class MonitorSummary
    {
        /// <summary>
        /// Every amount and count has no initializer and so starts at zero until it is filled in.
        /// </summary>
        public decimal SalesAmount       { get; set; }
        public int     InvoiceCount      { get; set; }
        public decimal ReceivedAmount    { get; set; }
        public decimal PaidAmount        { get; set; }
        public int     DocumentsCreated  { get; set; }
        public int     DocumentsCancelled { get; set; }
        public int     ActiveUsers       { get; set; }
        public int     OnlineUsers       { get; set; }
    }

    // ============================================================
    //  RISK ALERTS — rule-driven lists
    // ============================================================

    /// <summary>User-adjustable thresholds for the alert rules, with their defaults.</summary>
    public class MonitorAlertSettings
    {
        /// <summary>
        /// These are the rule defaults: 7 days for draft age, 10 percent for discounts, 7 recent
        /// days, 30 expiry days and 24 hours for failed logins. The setters do no range checking,
        /// so zero or negative values are accepted as given.
        /// </summary>
        public int     DraftAgeDays     { get; set; } = 7;
        public decimal DiscountPercent  { get; set; } = 10m;
        public int     RecentDays       { get; set; } = 7;
        public int     ExpiryDays       { get; set; } = 30;
        public int     FailedLoginHours { get; set; } = 24;
        /// <summary>
        /// Unlike the thresholds above, this has no default and starts at 0.
        /// </summary>
        public int     UtcOffsetMinutes { get; set; }
    }

    /// <summary>One row of any alert list — generic enough for every rule so the view needs only one
    /// table per alert. <see cref="RefType"/>/<see cref="RefId"/> (when set) let the row link to the
    /// exact document/card.</summary>
    public class MonitorAlertItem
    {
        public string   Label    { get; set; } = "";
        public string?  SubLabel { get; set; }
        public decimal? Amount   { get; set; }
        public string?  Badge    { get; set; }
        public string?  RefType  { get; set; }
        /// <summary>
        /// RefId is a non-nullable int that defaults to 0, so a row without a link has a null
        /// RefType together with a RefId of 0.
        /// </summary>
        public int      RefId    { get; set; }
    }

    // ============================================================
    // ACTIVITY MONITOR — login/session tracking
    // ============================================================

    /// <summary>One row of the login/session history grid.</summary>
    public class LoginSessionRow
    {
        public long      Id             { get; set; }
        public int       UserId         { get; set; }
        public string?   UserName       { get; set; }
        public string?   UserEmail      { get; set; }
        public DateTime  LoginAt        { get; set; }
        public DateTime  LastSeenAt     { get; set; }
        /// <summary>
        /// LogoutAt is nullable, so a session with no recorded logout keeps null here.
        /// </summary>
        public DateTime? LogoutAt       { get; set; }
        public bool      Succeeded      { get; set; }
        public string?   IpAddress      { get; set; }
        public string?   UserAgent      { get; set; }
        /// <summary>
        /// IsOnline is a stored flag and is not derived from LastSeenAt or LogoutAt in this class.
        /// </summary>
        public bool      IsOnline       { get; set; }
    }
    
    /// <summary>Filter for the login/session history grid — a date plus an optional user, and whether
    /// to include failed attempts.</summary>
    public class MonitorLoginRequest
    {
        public DateTime?  FromDate      { get; set; }
        public int?       UserId        { get; set; }
        /// <summary>
        /// Failed attempts are included unless a caller sets this to false. Take defaults to 200
        /// rows.
        /// </summary>
        public bool       IncludeFailed { get; set; } = true;
        public int        Take          { get; set; } = 200;
    }
    
    // ============================================================
    // OUTSTANDING RECEIVABLES/PAYABLES "STATEMENTS-STYLE" PRINT OPTIONS
    // ============================================================

    public class OutstandingStatementPrintOptions
    {
        public bool     IsPayables       { get; set; }
        public bool     GroupMode        { get; set; }
        /// <summary>
        /// DateTime.Today and DateTime.Now are evaluated when the options object is constructed, in
        /// local time. An instance that is kept and reused keeps that original date and time unless
        /// the properties are reassigned.
        /// </summary>
        public DateTime AsOfDate         { get; set; } = DateTime.Today;
        /// <summary>
        /// These defaults are an aging interval of 15 and 2 decimal places for amounts. No range
        /// check stops 0 or negative values.
        /// </summary>
        public int      AgingInterval    { get; set; } = 15;
        public int      AmountDecimals   { get; set; } = 2;
        public string   CurrencyCode     { get; set; } = "";
        public bool     IsRtl            { get; set; }
        public DateTime GeneratedAt      { get; set; } = DateTime.Now;
        /// <summary>
        /// Company is nullable, and FallbackCompanyName is a separate nullable string that can hold
        /// a name when Company is null.
        /// </summary>
        public TenantCompany? Company    { get; set; }
        public string?  FallbackCompanyName { get; set; }
        public string?  GeneratedBy      { get; set; }
        /// <summary>
        /// The default is an identity function, so each string comes back unchanged. Assigning null
        /// instead would make any call through Translate throw NullReferenceException.
        /// </summary>
        public Func<string,string> Translate { get; set; } = s => s;
    }
}
