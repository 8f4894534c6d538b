/*
 * Plain data shapes that carry requests, results and display rows between the application's
 * layers: van-sale client creation, branch access, batches, bills and invoices with their dues and
 * credits, BOM import, dispatch, financial statements, dashboard figures and item import. Nearly
 * all members are auto-properties, and most lists and many strings start initialized, so readers
 * get an empty value rather than null. The only logic is in a few expression-bodied properties
 * that work out a value on each read: the balance-sheet check, used credit amounts, dispatch
 * quantities and statuses, and undo limits. The one piece of shared state is the static
 * ItemImportFields list, which every caller reads as the same instance.
 */
using System.Text.Json;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.UserModels;
using ObsaLia.Models.VanSaleModels;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// ClientName starts as an empty string, while phone, address, route and all three location
    /// values are nullable, so a request can arrive with no GPS fix or route at all; BranchId and
    /// UserIdAdd are plain ints and read 0 when not sent.
    /// </summary>
    public class AddClientFromVanRequest
    {
        public string ClientName { get; set; } = "";
        public string? PhoneNo { get; set; }
        public string? BillAddress { get; set; }
        public double? LocationLat { get; set; }
        public double? LocationLng { get; set; }
        /// <summary>
        /// Accuracy travels separately from the coordinates, so a caller can hold a position
        /// without knowing how precise it is.
        /// </summary>
        public double? LocationAccuracy { get; set; }
        public int? RouteId { get; set; }
        public int BranchId { get; set; }
        public int UserIdAdd { get; set; }
    }
    public class AllowedBranchAccess
    {
        public int BranchId { get; set; }
        public string BranchCode { get; set; } = "";
        public string BranchName { get; set; } = "";
        public bool IsAllowed { get; set; }
        public bool IsDefault { get; set; }

        /// <summary>
        /// The warehouse list starts empty, so a branch with no warehouses can be enumerated
        /// without a null check.
        /// </summary>
        public List<AllowedWarehouseAccess> Warehouses { get; set; } = new List<AllowedWarehouseAccess>();
    }

    /// <summary>
    /// A generic envelope: Success and Data are independent, so a failed response may still carry
    /// Data and a successful one may carry null; Message defaults to an empty string and
    /// ErrorDetails to null.
    /// </summary>
    public class ApiResponse<T>
    {
        public bool Success { get; set; }
        public string Message { get; set; } = string.Empty;
        public T? Data { get; set; }
        public string? ErrorDetails { get; set; }
    }
    public class AssemblyRequestMaterials
    {
        /// <summary>
        /// Decimal with no initializer, so an unset multiplier is 0 rather than 1; anything that
        /// scales by it gets zero unless the value is supplied.
        /// </summary>
        public decimal Multiplier { get; set; }

        // Warehouse columns across top with totals
        public List<WarehouseOnHandRow> Warehouses { get; set; } = new();

        // Material rows — each expands its own BOM if it's a sub-assembly
        public List<AssemblyRequestMaterialRow> Rows { get; set; } = new();
    }
    /// <summary>
    /// Holds only what a batch still has left; BatchAllocation below repeats the same batch fields
    /// and adds the allocated Qty, an optional Id, an alert date and a stock status.
    /// </summary>
    public class AvailableBatch
    {
        public string BatchNumber { get; set; } = "";
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public decimal RemainingQty { get; set; }
    }

    public class BalanceSheetResult
    {
        public DateTime AsOfDate { get; set; }
        public List<IncomeStatementLine> Assets { get; set; } = new();
        public List<IncomeStatementLine> Liabilities { get; set; } = new();
        public List<IncomeStatementLine> Equity { get; set; } = new();
        public decimal RetainedEarnings { get; set; }
        public decimal TotalAssets { get; set; }
        public decimal TotalLiabilities { get; set; }
        public decimal TotalEquity { get; set; }
        /// <summary>
        /// Both sides are rounded to two decimals before comparing, so sub-cent drift does not
        /// break the check: assets 1000.004 against liabilities 600.001 plus equity 400.002 gives
        /// 1000.00 on both sides and returns true. Math.Round on a decimal rounds halves to even by
        /// default, so 0.005 becomes 0.00 and 0.015 becomes 0.02. RetainedEarnings is not part of
        /// the sum itself and counts only if TotalEquity already includes it.
        /// </summary>
        public bool IsBalanced => Math.Round(TotalAssets, 2) == Math.Round(TotalLiabilities + TotalEquity, 2);
    }

    public class BatchAllocation
    {
        public long? Id { get; set; }
        public string BatchNumber { get; set; } = "";
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public DateTime? AlertDate { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Nullable, unlike Qty, so "remaining not known" stays distinct from a remaining quantity
        /// of zero.
        /// </summary>
        public decimal? RemainingQty { get; set; }
        /// <summary>
        /// An allocation built without a status reads as Available.
        /// </summary>
        public StockStatus StockStatus { get; set; } = StockStatus.Available;

    }
    public class BatchValidationResult
    {
        /// <summary>
        /// Defaults to false, so a result created without being filled in reads as invalid.
        /// </summary>
        public bool IsValid { get; set; }
        public string? ErrorMessage { get; set; }
    }
    public class BillDueDto
    {
        public int Id { get; set; }
        /// <summary>
        /// Unlike most strings in this file this one has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public string FullVchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public DateTime? DueDate { get; set; }
        public int CurrencyId { get; set; }
        public decimal BillAmount { get; set; }
        public decimal DueAmount { get; set; }
        /// <summary>
        /// Defaults to "Bill"; InvoiceDueDto uses "Invoice" the same way, so rows of both kinds
        /// keep their origin when shown side by side.
        /// </summary>
        public string SourceType { get; set; } = "Bill";
    }
    /// <summary>
    /// Inherits every due field and adds only the amount the user chooses to pay against the bill.
    /// </summary>
    public class BillDueRow : BillDueDto
    {
        public decimal PayAmount { get; set; }
    }
    public class BillPaymentRow
    {
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public decimal PayAmount { get; set; }
        public string? PayModeName { get; set; }
    }

    public class BillVendorCreditRow
    {
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        public decimal RemainingAmount { get; set; }
        public VendorCreditStatus Status { get; set; }
        public string? Reason { get; set; }

        /// <summary>
        /// Worked out on each read, never stored: a credit of 500 with 120 remaining reports 380
        /// used. If RemainingAmount were larger than the total, the result would be negative.
        /// </summary>
        public decimal UsedAmount => TotalAmountWithTax - RemainingAmount;
    }



    public class BOMCopyToItemsRequest
    {
        public List<int> ItemIds { get; set; } = new();
        public int UserId { get; set; }
    }

    /// <summary>
    /// The whole preview result travels back with the list of group indexes to execute, so the
    /// groups do not have to be parsed again from the source file.
    /// </summary>
    public class BOMImportExecuteRequest
    {
        public BOMImportPreviewResult PreviewData { get; set; } = new();
        public List<int> ValidGroupIndexes { get; set; } = new();
        public int UserId { get; set; }
    }
    /// <summary>
    /// The grouped, resolved form of BOMImportRow: codes from the flat rows (component, units, item
    /// to produce) become ids here, and unresolved values stay null.
    /// </summary>
    public class BOMImportGroup
    {
        // BOM header — from first row of group
        public string BOMCode { get; set; } = "";
        public string? BOMName { get; set; }
        public string? Description { get; set; }
        public int? ItemToProduceId { get; set; }            // null = generic BOM
        public string? ItemToProduceName { get; set; }
        public decimal? OutputQty { get; set; }
        public int? OutputUnitId { get; set; }

        // Lines — all rows that share this BOMCode
        public List<BOMImportLineResolved> Lines { get; set; } = new();

        /// <summary>
        /// Collects messages for the group as a whole, while each resolved line carries its own
        /// single Error string.
        /// </summary>
        public List<string> Errors { get; set; } = new();
    }
    public class BOMImportLineResolved
    {
        public BOMLineSourceType SourceType { get; set; }
        public int? ResolvedId { get; set; }
        public string? ResolvedName { get; set; }
        /// <summary>
        /// Qty is a non-nullable decimal, so a line with no quantity reads as 0 rather than
        /// missing.
        /// </summary>
        public decimal Qty { get; set; }
        public int? UnitId { get; set; }
        public string? Error { get; set; }
    }
    public class BOMImportPreviewResult
    {
        public List<BOMImportGroup> Groups { get; set; } = new();
    }
    /// <summary>
    /// One flat input row; rows that share a BOMCode are later gathered into a single
    /// BOMImportGroup, and the header fields (name, description, output) may repeat on every row of
    /// that group.
    /// </summary>
    public class BOMImportRow
    {
        public string BOMCode { get; set; } = "";
        public string LineType { get; set; } = "";           // "Item" or "Assembly"
        public string ComponentCode { get; set; } = "";      // item code or assembly code
        public decimal LineQty { get; set; }
        public string? LineUnitCode { get; set; }
        public string? ItemToProduceCode { get; set; }       // null = generic BOM
        public decimal? OutputQty { get; set; }
        public string? OutputUnitCode { get; set; }
        public string? BOMName { get; set; }
        public string? Description { get; set; }
    }
    public class ClientGroupMember
    {
        public int Id { get; set; }
        public string? ClientCode { get; set; }
        public string? ClientName { get; set; }
        /// <summary>
        /// A char property with no initializer reads '\0' until it is set.
        /// </summary>
        public char TypeCode { get; set; }                   // 'C' or 'V'
        public int? ClientGroupId { get; set; }
        public string? ClientGroupName { get; set; }
    }
    public class ClientGroupMembersRequest
    {
        public List<int> ClientIds { get; set; } = new();
    }
    public class CloseSessionRequest
    {
        public decimal CashCollected { get; set; }
        public string? Note { get; set; }
        public GpsLocation? Location { get; set; }
        public int UserId { get; set; }
    }
    /// <summary>
    /// Each line names a source line and the quantity to carry over, so one estimate can be
    /// converted in part.
    /// </summary>
    public class ConvertEstimateToSalesOrderRequest
    {
        public int EstimateId { get; set; }
        public int BranchId { get; set; }
        public DateTime VchDateTime { get; set; }
        public DateTime? ExpectedDeliveryDate { get; set; }
        /// <summary>
        /// The required modifier makes any object initializer set Lines; without it the type does
        /// not compile, which is why it needs no default list.
        /// </summary>
        public required List<ConvertItemLineRequest> Lines { get; set; }
        public int UserId { get; set; }
    }
    public class ConvertItemLineRequest
    {
        public int LineId { get; set; }
        public decimal Qty { get; set; }
    }
    public class CreateCreditNoteFromInvoiceRequest
    {
        public int SourceInvoiceId { get; set; }
        public string? Reason { get; set; }
        public bool IsDraft { get; set; }
        /// <summary>
        /// The detail type is written with its full namespace because no using directive brings in
        /// the sales models.
        /// </summary>
        public List<ObsaLia.Models.TransModels.SalesModels.CreditNoteDetail> Details { get; set; } = new();
        public int UserId { get; set; }
    }
    /// <summary>
    /// Here SourceType is the CreditSourceType enum, while CustomerOpenCreditDto holds the same
    /// idea as a plain int.
    /// </summary>
    public class CustomerCreditRow
    {
        public int Id { get; set; }
        public CreditSourceType SourceType { get; set; }
        public int SourceTrId { get; set; }
        public decimal Amount { get; set; }
        public decimal RemainingAmount { get; set; }
        public DateTime CreatedAt { get; set; }
    }
    /// <summary>
    /// SourceLabel returns "Credit Note" only when SourceType is exactly 2; any other value,
    /// including 1 and an unset 0, shows as "Overpayment".
    /// </summary>
    public class CustomerOpenCreditDto
    {
        public int Id { get; set; }
        public int SourceType { get; set; }          // 1 = Overpayment, 2 = CreditNote (mirrors CreditSourceType)
        public int SourceTrId { get; set; }          // resolved ref
        public string? SourceFullVchNo { get; set; } // e.g. RCPT-... or CN-Inv-...
        public DateTime? SourceDate { get; set; }
        public decimal Amount { get; set; }
        public decimal RemainingAmount { get; set; }
        public DateTime CreatedAt { get; set; }

        /// <summary>UI helper.</summary>
        public string SourceLabel => SourceType == 2 ? "Credit Note" : "Overpayment";
    }
    /// <summary>
    /// AvailableCredit and TotalOutstanding are stored figures, not summed from OpenItems, so
    /// whoever fills the statement must keep them consistent. CustomerName has no initializer and
    /// is null until set.
    /// </summary>
    public class CustomerStatementResult
    {
        public string CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public DateTime StatementDate { get; set; }
        public decimal AvailableCredit { get; set; }
        public decimal TotalOutstanding { get; set; }

        public List<StatementOpenItem> OpenItems { get; set; } = new();
        /// <summary>
        /// Initialized with new(), so AgingBucket must have a parameterless constructor, and a
        /// statement always has an aging block to read.
        /// </summary>
        public AgingBucket Aging { get; set; } = new();
    }
    public class DashboardAccountRow
    {
        public int AccId { get; set; }
        public string? AccNumber { get; set; }
        public string? AccName { get; set; }
        public string? RegionalName { get; set; }
        public string? TypeName { get; set; }
        public decimal Balance { get; set; }
    }
    public class DashboardDocumentRow
    {
        public int Id { get; set; }
        public string? FullVchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public string? PartyName { get; set; }
        public string? PartyCode { get; set; }
        public string? BranchName { get; set; }
        public bool IsCash { get; set; }
        public string? CurrencyCode { get; set; }
        public decimal Amount { get; set; }
        public decimal BaseAmount { get; set; }
    }

    public class DashboardFinancialOverview
    {
        public decimal TotalReceivable { get; set; }
        public decimal TotalPayable { get; set; }
        public decimal CashAndBankBalance { get; set; }
        public decimal ThisMonthSales { get; set; }
        public decimal LastMonthSales { get; set; }
        public decimal ThisMonthPurchases { get; set; }
        public decimal LastMonthPurchases { get; set; }
    }

    /// <summary>
    /// DocumentTypeName maps "DeliveryNote" and "VendorCredit" to spaced labels, keeps "Invoice" as
    /// it is, and passes any other string through unchanged, so an empty RefType shows as an empty
    /// string.
    /// </summary>
    public class DispatchDocumentRow
    {
        public string RefType { get; set; } = "";                    // "Invoice" | "DeliveryNote"
        public int RefTrId { get; set; }
        public string? FullVchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public int WarehouseId { get; set; }
        public string? WarehouseName { get; set; }
        public int BranchId { get; set; }
        public string? BranchName { get; set; }
        public string? PartyName { get; set; }                       // customer or vendor (for Vendor Credits)
        /// <summary>
        /// LineCount, DispatchedLineCount and Status are stored values, not worked out from Lines,
        /// unlike DispatchLineRow whose Status is computed.
        /// </summary>
        public int LineCount { get; set; }
        public int DispatchedLineCount { get; set; }
        public DispatchStatus Status { get; set; }
        public DateTime? LastDispatchedAt { get; set; }
        public List<DispatchLineRow> Lines { get; set; } = new();
        public List<DispatchHistoryRow> History { get; set; } = new();

        /// <summary>Display string for RefType in UI.</summary>
        public string DocumentTypeName => RefType switch
        {
            "Invoice" => "Invoice",
            "DeliveryNote" => "Delivery Note",
            "VendorCredit" => "Vendor Credit",
            _ => RefType,
        };
    }
    /// <summary>
    /// Quantities are kept in base units, and the trans-unit values divide by Pack. With Pack 12,
    /// RequiredBaseQty 30 and DispatchedBaseQty 12, RequiredQty is 2.5, DispatchedQty is 1 and
    /// RemainingQty is 1.5. When Pack is 0 or negative, the division is skipped and the base value
    /// is shown as it is, which avoids a DivideByZeroException on decimal.
    /// </summary>
    public class DispatchLineRow
    {
        public int RefDtlId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? BatchNumber { get; set; }          // resolved from BatchMaster; null = non-batch / assembly header
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int UnitId { get; set; }
        public string? UnitName { get; set; }

        /// <summary>Pack of the document's unit at the moment the fetch query ran.
        /// Used by UI to convert between trans-qty and base-qty displays. Stamped on
        /// the line by BuildDocumentRow so the UI doesn't have to re-query the unit graph.</summary>
        public decimal Pack { get; set; } = 1m;

        /// <summary>Doc line Qty × Pack — what inventory actually moves.</summary>
        public decimal RequiredBaseQty { get; set; }
        /// <summary>Sum of dispatched quantities (already in base units, summed from
        /// VwItemTransDetailsLedger.BaseQty). Positive when dispatch, negative for undo.</summary>
        public decimal DispatchedBaseQty { get; set; }

        /// <summary>RequiredBaseQty / Pack — value to display in trans-unit columns.</summary>
        public decimal RequiredQty => Pack > 0m ? RequiredBaseQty / Pack : RequiredBaseQty;
        /// <summary>DispatchedBaseQty / Pack — value to display in trans-unit columns.
        /// May be negative if overall dispatch was undone past zero.</summary>
        public decimal DispatchedQty => Pack > 0m ? DispatchedBaseQty / Pack : DispatchedBaseQty;

        /// <summary>Remaining = Required – Dispatched, both in trans-units (post-conversion).</summary>
        public decimal RemainingQty => RequiredQty - DispatchedQty;
        /// <summary>
        /// Compares base quantities only, so Pack has no effect on the status. For a requirement of
        /// 24: 30 dispatched gives OverDispatched, 24 gives Dispatched, 10 gives Partial, and 0 or
        /// a negative net after undo gives Pending. A line requiring 0 with 0 dispatched reads
        /// Dispatched, because the equality test runs before the greater-than-zero test.
        /// </summary>
        public DispatchStatus Status
        {
            get
            {
                // The order matters: if the greater-than-zero test ran first, every
                // over-dispatched or fully dispatched line would report Partial.
                if (DispatchedBaseQty > RequiredBaseQty) return DispatchStatus.OverDispatched;
                if (DispatchedBaseQty == RequiredBaseQty) return DispatchStatus.Dispatched;
                if (DispatchedBaseQty > 0m) return DispatchStatus.Partial;
                return DispatchStatus.Pending;
            }
        }
    }
    /// <summary>
    /// Each row is either a dispatch or an undo of one; a dispatch row tracks how much of it has
    /// already been reversed in UndoneQty.
    /// </summary>
    public class DispatchHistoryRow
    {
        public int Id { get; set; }
        public int RefDtlId { get; set; }
        public string? ItemName { get; set; }
        public string? BatchNumber { get; set; }          // joined from BatchMaster; null for non-batch / undo rows
        public string? UnitName { get; set; }
        public decimal Qty { get; set; }                  // qty in chosen unit
        public decimal UndoneQty { get; set; }            // how much of this row has been undone
        public int? ReversedEntryId { get; set; }         // non-null = this row IS an undo of another row
        public string? Note { get; set; }
        public string? UserName { get; set; }
        public DateTime CreatedAt { get; set; }

        public bool IsUndo => ReversedEntryId.HasValue;
        /// <summary>
        /// An undo row can never be undone again and yields 0. A dispatch of 10 with 4 already
        /// undone leaves 6 undoable. Both figures are in the row's chosen unit, not base units.
        /// </summary>
        public decimal UndoableQty => IsUndo ? 0m : (Qty - UndoneQty);
    }
    public class DispatchRequest
    {
        public string RefType { get; set; } = "";
        public int RefTrId { get; set; }
        public int WarehouseId { get; set; }
        public int UserId { get; set; }
        public string? Note { get; set; }
        public List<DispatchRequestLine> Lines { get; set; } = new();
    }
    public class DispatchRequestLine
    {
        /// <summary>
        /// Points at a document line, so several request lines may target the same document line,
        /// for example one per batch.
        /// </summary>
        public int RefDtlId { get; set; }
        /// <summary>Batch to specifically dispatch (for expiry-preference selection). Null = FIFO.</summary>
        public string? BatchNumber { get; set; }
        public decimal Qty { get; set; }                  // in chosen unit (Original or PrimarySec)
    }
    /// <summary>
    /// Because UndoableQty is 0 for undo rows, the limit noted on Qty lets only a non-positive
    /// quantity through when EntryId names an undo row.
    /// </summary>
    public class UndoDispatchRequest
    {
        public int EntryId { get; set; }                  // which dispatch row to undo (must belong to ctx)
        public decimal Qty { get; set; }                  // partial undo OK; must be <= UndoableQty
        public int UserId { get; set; }
        public string? Note { get; set; }
    }

    public class DocumentAuditInfo
    {
        public string? CreatedByName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string? ModifiedByName { get; set; }
        public DateTime? ModifiedAt { get; set; }
    }
    public class DocumentLocation
    {
        public DateTime VchDateTime { get; set; }
        public string? FullVchNo { get; set; }
    }
    /// <summary>
    /// Every field is nullable, so an unset filter stays distinct from an id of 0 or a midnight
    /// date; ClientName rides along next to ClientId for display.
    /// </summary>
    public class FiscalFilterResult
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string? DatePreset { get; set; }          // e.g. "This Month", "Fiscal Year"

        /// <summary>
        /// Kept as an int rather than the enum, so the value can hold numbers outside that enum's
        /// defined members.
        /// </summary>
        public int? TransactionTypeValue { get; set; }   // (int)FiscalTransactionTypeFilter
        public int? BranchId { get; set; }
        public int? ProjectId { get; set; }              // UnitId in DB
        public int? ClientId { get; set; }               // ClientId in DB
        public string? ClientName { get; set; }          // resolved, for display

        public string? SearchText { get; set; }
    }
    /// <summary>
    /// Text defaults to an empty string, so a request without text is sent as "" and not null.
    /// </summary>
    public class GeoLocationResolveRequest
    {
        public string Text { get; set; } = "";
    }
    public class GeoLocationResult
    {
        /// <summary>
        /// Plain doubles with no nullability, so an unfilled result reads as latitude 0, longitude
        /// 0.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    /// <summary>
    /// Shared by the income statement and the balance sheet, which reuses it for asset, liability
    /// and equity lines; a single NetAmount carries the account's figure.
    /// </summary>
    public class IncomeStatementLine
    {
        public int AccId { get; set; }
        public string AccName { get; set; } = "";
        public decimal NetAmount { get; set; }
    }

    public class IncomeStatementResult
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public List<IncomeStatementLine> RevenueLines { get; set; } = new();
        public List<IncomeStatementLine> ExpenseLines { get; set; } = new();
        public decimal TotalRevenue { get; set; }
        public decimal TotalExpense { get; set; }
        /// <summary>
        /// Stored, not derived from TotalRevenue minus TotalExpense, so the builder of the result
        /// must keep the three in step.
        /// </summary>
        public decimal NetIncome { get; set; }
    }

    public class InventoryAdjustmentImportRow
    {
        public int ItemId { get; set; }
        public string ItemCode { get; set; } = "";
        public string? ItemName { get; set; }        // for display only, not used for lookup
        /// <summary>
        /// A snapshot taken when the sheet is generated, so it can differ from stock at import time
        /// if stock moves in between.
        /// </summary>
        public decimal InHandQty { get; set; }       // captured in-memory at generation
        public decimal NewQty { get; set; }
        public decimal Rate { get; set; }
        public InventoryTrackingMethod TrackingMethod { get; set; }
        public bool RequiresBatch { get; set; }      // BatchWise = true
        /// <summary>
        /// Per-row error text, so one bad row can be reported while the others are kept.
        /// </summary>
        public string? Error { get; set; }
    }
    public class InvoiceCreditNoteRow
    {
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        public decimal RemainingAmount { get; set; }
        public CreditNoteStatus Status { get; set; }
        public string? Reason { get; set; }

        /// <summary>
        /// Worked out on each read as total minus remaining: a 300 credit note with 300 remaining
        /// reports 0 used.
        /// </summary>
        public decimal UsedAmount => TotalAmountWithTax - RemainingAmount;
    }
    /// <summary>
    /// Carries PayAmount, WriteOffAmount and CreditAmount next to DueAmount, with AllocMode
    /// choosing how they apply; nothing in this class checks that their sum stays within DueAmount.
    /// </summary>
    public class InvoiceDueDto : IPaymentAllocRow
    {
        public int Id { get; set; }
        /// <summary>
        /// No initializer, so it is null until a query fills it.
        /// </summary>
        public string FullVchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public DateTime? DueDate { get; set; }
        public int CurrencyId { get; set; }
        public int CustomerId { get; set; }      // populated when fetching all unpaid invoices
        public string? CustomerName { get; set; }  // honors ClientLangName per user pref
        public string? CustomerCode { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal DueAmount { get; set; }
        public decimal PayAmount { get; set; }
        public decimal WriteOffAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public PaymentAllocMode AllocMode { get; set; }
        public string SourceType { get; set; } = "Invoice";
    }
    public class InvoiceDueRow
    {
        public int Id { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        /// <summary>
        /// A stored field whose name marks it as worked out elsewhere; this class does no
        /// arithmetic with TotalAmountWithTax.
        /// </summary>
        public decimal DueAmountComputed { get; set; }
    }
    public class InvoicePaymentRow
    {
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public decimal PayAmount { get; set; }
        public string? PayModeName { get; set; }
    }
    public class ItemBatchStockRow
    {
        public int WarehouseId { get; set; }
        public string? WarehouseName { get; set; }
        public string? BatchNumber { get; set; }       // null = non-batch stock
        public DateTime? ExpiryDate { get; set; }      // ← from BatchMaster
        public decimal OnHandQty { get; set; }
    }
    public class ItemBulkEditRow
    {
        public int ItemId { get; set; }
        public string? ItemCode { get; set; }
        public string? TypeName { get; set; }            // Inventory / Service / Assembly
        public string? ItemName { get; set; }
        public string? RegionalName { get; set; }
        public string? ItemPartNumber { get; set; }
        public string? BarCode { get; set; }
        public int CatId { get; set; }
        public int? SubCatId { get; set; }
        public decimal ItemCost { get; set; }
        public decimal BaseSellPrice { get; set; }
        public decimal ReorderLevel { get; set; }
        public string? RackPosition { get; set; }
        /// <summary>
        /// ItemCost, BaseSellPrice and ReorderLevel are non-nullable, so a row cannot express
        /// "leave unchanged"; single-field edits go through ItemFieldUpdateRequest.
        /// </summary>
        public bool IsActive { get; set; }
    }
    public class ItemFieldUpdateRequest
    {
        public int ItemId { get; set; }
        public string Field { get; set; } = "";          // e.g. "ItemCost", "ReorderLevel"
        public string? Value { get; set; }                // raw string from UI; backend parses
        public int UserId { get; set; }
    }
    /// <summary>
    /// All four filters are nullable, so null keeps an unset filter apart from a real value such as
    /// ActiveStatus false.
    /// </summary>
    public class ItemFilterResult
    {
        public int? ItemTypeId { get; set; }        // 1=Inventory, 2=Service, 3=Assembly (from seed)
        public int? CategoryId { get; set; }
        public int? SubCategoryId { get; set; }
        public bool? ActiveStatus { get; set; }
    }
    public static class ItemImportFields
    {
        /// <summary>
        /// A static readonly field fixes the reference, but the List itself can still be changed,
        /// and every caller shares it. It holds 13 definitions in display order: a key, a label,
        /// and an optional IsRequired flag set on four of them (ItemCode, ItemName, BaseUnitCode,
        /// BaseSellPrice). Some labels spell out the accepted values, such as Normal/BatchWise or
        /// Yes/No.
        /// </summary>
        public static readonly List<ImportFieldDefinition> Fields = new()
    {
        new ImportFieldDefinition("ItemCode",               "Item Code",           IsRequired: true),
        new ImportFieldDefinition("ItemName",               "Item Name",           IsRequired: true),
        new ImportFieldDefinition("Description",            "Description"),
        new ImportFieldDefinition("ItemCategoryName",       "Category"),
        new ImportFieldDefinition("ItemSubCategoryName",    "Sub Category"),
        new ImportFieldDefinition("ItemTypeName",           "Item Type (Service/Inventory/InventoryAssembly)"),
        new ImportFieldDefinition("Barcode",                "Barcode"),
        new ImportFieldDefinition("BaseUnitCode",           "Base Unit",           IsRequired: true),
        new ImportFieldDefinition("BaseSellPrice",          "Sell Price",        IsRequired: true),
        new ImportFieldDefinition("BaseCostPrice",          "Cost Price"),
        new ImportFieldDefinition("TrackingMethod",         "Tracking Method (Normal/BatchWise)"),
        new ImportFieldDefinition("DefaultExpiryDayCount",  "Default Expiry Days"),
        new ImportFieldDefinition("IsActive",               "Active (Yes/No)"),
    };
    }
}
