using ObsaLia.Models.EInvoicingModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.TransModels.SalesModels
{
    /// <summary>
    /// Invoice line. It has the same money chain as the estimate line, plus a per-line warehouse
    /// and back-links to the estimate, sales-order or delivery-note line it bills.
    /// </summary>
    public class InvoiceDetail : IItemLine, IFinancialLine, ILineWarehouse
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public string? Description { get; set; }
        public int UnitId { get; set; }
        public int? WarehouseId { get; set; }
        public int TaxId { get; set; }
        public decimal Qty { get; set; }
        public decimal Rate { get; set; }
        public decimal DiscRate { get; set; }
        public decimal LineAmount { get; set; }
        public decimal LineDiscount { get; set; }
        public decimal LineAmountAfterDiscount { get; set; }
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }
        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }
        /// <summary>Which estimate line (and quantity of it) this invoice line bills. Null for a freshly-typed line.</summary>
        public int? SourceEstimateDetailId { get; set; }
        /// <summary>Which sales-order line this invoice line bills. Null for a freshly-typed line or one from an estimate/DC.</summary>
        public int? SourceSalesOrderDetailId { get; set; }
        /// <summary>Delivery-Challan line this invoice line bills. Null for a line from an estimate or freshly typed.</summary>
        public int? SourceDeliveryNoteDetailId { get; set; }
        /// <summary>Size/portion the line sells as (restaurant-branch); null otherwise.</summary>
        public int? PortionId { get; set; }
        /// <summary>Kitchen-ticket line this serving line was rung from — sub-lines and combo picks hang off their KOT parent (self-reference). Null for a freshly-typed line.</summary>
        public int? ParentDetailId { get; set; }
        /// <summary>Set when this line is structural (not a dish sold): the line IS a modifier-option row (an add-on/sub-component politely appended under its parent meal) — that option's price, sub-component price and tax tracked on this same line.</summary>
        public int? ModifierOptionId { get; set; }
        /// <summary>Set when this line is structural: the line IS a combo-component row — the component's option chosen at place.</summary>
        public int? ComboOptionId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public ObsaLia.Models.MasterModels.Item? SelectedItem { get; set; }
        public List<ObsaLia.Models.MasterModels.ItemUnit> AvailableUnits { get; set; } = new();
        public ObsaLia.Models.MasterModels.ItemUnit? SelectedUnit { get; set; }
        public ObsaLia.Models.MasterModels.TaxTemplate? SelectedTax { get; set; }
        /// <summary>
        /// Nullable; BatchSummary below treats both null and empty as no batches.
        /// </summary>
        public List<ObsaLia.Models.NonDBModels.BatchAllocation>? BatchAllocations { get; set; }

        // Kept separate from Description, which is used for the Item Name + Desc column in the invoice table.
        public string? ItemRegionalName { get; set; }

        // Non-persisted payload fields used ONLY in API LiveReport read/search contracts.
        public decimal? TaxRate { get; set; }

        // Non-column field used only for X-Report/search response contracts.
        public int LineKind { get; set; } = 1;

        // Non-column summary of the batch allocations, for the grid/export.
        public string BatchSummary => BatchAllocations == null || !BatchAllocations.Any() ? ""
            : string.Join(", ", BatchAllocations.Select(a => $"{a.BatchNumber} ({a.Qty:N2})"));
        public List<CreditNoteDetail>? ReturnedDetails { get; set; }

        // Non-DB helper used by the summary "Item Name + Desc" column — shown as two lines.
        public string ItemNameDesc => (string.IsNullOrWhiteSpace(ItemName) ? "" : ItemName) + (string.IsNullOrEmpty(Description) ? "" : "\n" + Description);
    }

    /// <summary>
    /// Invoice header. It carries the same totals as the estimate, plus adjustments, retention,
    /// cancellation, payment terms, restaurant POS attribution and e-invoicing print helpers.
    /// </summary>
    public class InvoiceMaster : ICustomerItemTransactionMaster<InvoiceDetail>,
        ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int? WarehouseId { get; set; }
        public int CustomerId { get; set; }
        public int? SalesManId { get; set; }
        /// <summary>The estimate this invoice was built from — audit back-reference.</summary>
        public int? SourceEstimateId { get; set; }
        /// <summary>The Sales Order this invoice was built from — audit back-reference.</summary>
        public int? SourceSalesOrderId { get; set; }
        /// <summary>The Delivery Challan this invoice was built from — audit back-reference.</summary>
        public int? SourceDeliveryNoteId { get; set; }
        public string? CancelReason { get; set; }
        public DateTime? CancelledAt { get; set; }
        public int? CancelledBy { get; set; }
        public string? CancelledByName { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// How the invoice was settled — a <see cref="ObsaLia.Models.MasterModels.PaymentMode"/> (0 = credit).
        /// General/restaurant-type customers (no debtor account) default to the cash mode at save.
        /// </summary>
        public int? PayModeId { get; set; }
        /// <summary>PayTerm days for credit invoices (30/45/60/90 …); null when cash.</summary>
        public int? PayTermId { get; set; }
        /// <summary>Credit due date (drives the payments &amp; aging tracker); null when cash.</summary>
        public DateTime? DueDate { get; set; }
        /// <summary>Code account resolved from the tender / Pay Mode (cash float or sales account) — see TransactionLedger.TransKind.</summary>
        public int? MasAccId { get; set; }

        // Adjustments line + Retention (Zoho Books Sales Return "Adjustments" / "Apply
        // Retention"). Adjustments are value-adjusting, unit-less charges/credits the
        // cashier types at footer level (e.g. "Shipping Charges +50", "0.5% Rounding",
        // custom-duty credit) — NOT inventory items. Retention is a vendor-withheld sum
        // (common in construction subcontracts) subtracted from the net receivable.
        // After the estimate-precedent shift all per-line AND document-level money is
        // EXCLUSIVE of tax — TotalAmount is the sum of line amounts, the adjustments
        // carry their own Taxable/Tax/WithTax, TotalAmountAfterRetention excludes
        // document tax, and TotalAmountWithTax = GRAND (after retention + tax).
        public decimal TotalAdjustmentTaxable { get; set; }
        public decimal TotalAdjustmentTax { get; set; }
        public decimal TotalAdjustmentWithTax { get; set; }
        public decimal RetentionPercentage { get; set; }
        public decimal RetentionAmount { get; set; }
        public decimal TotalAmountAfterRetention { get; set; }
        /// <summary>
        /// Per the block above, TotalAmount is tax-exclusive. TotalAmountWithTax is the grand total
        /// after retention is taken off and tax is added.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        public decimal DocumentDiscountValue { get; set; }
        public decimal DocumentDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmountAfterDiscount { get; set; }
        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public bool IsSent { get; set; }
        public DateTime? SentDateTime { get; set; }
        public bool IsViewed { get; set; }
        public DateTime? ViewedDateTime { get; set; }
        public int? VanId { get; set; }
        public int? VanDaySessionId { get; set; }

        // Restaurant-tablet sale attribution — set when the POSTER create flow built
        // this invoice; null for every non-restaurant invoice. PosTerminalId is the
        // tablet's Sys_UserTerminal row (the same Sys_UserTerminal.Id the cash-closure
        // header carries), PosShiftId its rcc register-session/shift, PosCheckNo the
        // per-terminal per-shift running number (the ticket's OrderNo). No
        // PosServerId: the closure is per terminal/shift (server = shift opener), and
        // kitchen-station printers go per order-source — see the restaurant handoff.
        public int? PosOrderId { get; set; }
        public int? PosTerminalId { get; set; }
        public int? PosShiftId { get; set; }
        public int? PosCheckNo { get; set; }
        public eInvoiceType? EInvoiceType { get; set; }
        /// <summary>ZATCA standard/simplified bucket — null falls back to the customer's default.</summary>
        public string? UaeTransactionType { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool OverrideCreditLimit { get; set; }

        // Joined display fields
        public List<InvoiceDetail> Details { get; set; } = new();
        public string? PayModeName { get; set; }
        public string? BranchName { get; set; }
        public string? WarehouseName { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? CustomerBillAddress { get; set; }
        public string? CustomerTaxNumber { get; set; }

        // ZATCA invoice customer fields — Iqama on the customer master's existing CRNumber field.
        public string? CustomerRegionalName { get; set; }
        public string? CustomerCrNumber { get; set; }
        public string? CustomerBuildingNo { get; set; }
        public string? CustomerStreetName { get; set; }
        public string? CustomerDistrict { get; set; }
        public string? CustomerCity { get; set; }
        public string? CustomerPostalCode { get; set; }
        public string? CustomerAdditionalNo { get; set; }
        public string? CustomerCountry { get; set; }

        // ZATCA print header helpers — computed, so the voucher-print renderer
        // (whole-object reflection) fills them without a schema/join change.
        public string CustomerNationalAddress
        {
            // Computed on every read from the address parts, so it cannot fall out of sync with
            // them.
            get => ObsaLia.Models.MasterModels.NationalAddressText.Join(
                CustomerBuildingNo, CustomerStreetName, CustomerDistrict, CustomerCity,
                CustomerPostalCode, CustomerAdditionalNo, CustomerCountry);
        }

        // A standard (B2B) tax invoice — otherwise it prints as simplified.
        private bool IsStandardForPrint
            => EInvoiceType == eInvoiceType.B2B
                || (EInvoiceType != eInvoiceType.B2C && !string.IsNullOrWhiteSpace(CustomerTaxNumber));

        /// <summary>
        /// The English and Arabic titles both come from the same test, so the two always agree.
        /// </summary>
        public string ZatcaTitle => IsStandardForPrint ? "TAX INVOICE" : "SIMPLIFIED TAX INVOICE";
        public string ZatcaTitleAr => IsStandardForPrint ? "فاتورة ضريبية" : "فاتورة ضريبية مبسطة";
        /// <summary>
        /// A fixed format, but the digits and separators still follow the current culture.
        /// </summary>
        public string IssueDateTime => VchDateTime.ToString("dd/MM/yyyy HH:mm");

        // Credit-sale detection: the invoice is NOT a cash sale (InvoiceMode.Cash).
        public string SaleType => InvoiceMode == InvoiceMode.Cash ? "Cash Sale" : "Credit Sale";
        public string SaleTypeAr => InvoiceMode == InvoiceMode.Cash ? "بيع نقدي" : "بيع آجل";
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; set; }
        public string? SalesmanName { get; set; }
        public string? SalesmanCode { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }

        // Additional non-database fields
        public EInvoiceRecord? EInvoice { get; set; }
        public Client? Client { get; set; }
        public Employee? Salesman { get; set; }
        public MasterModels.Project? project { get; set; }
        public ObsaLia.Models.MasterModels.TenantCurrency? Currency { get; set; }
        /// <summary>Outstanding balance in transaction currency, set at read time only.</summary>
        public decimal DueAmountComputed { get; set; }
        /// <summary>
        /// Only an Open invoice that is not fully paid can be overdue. The due date is compared as
        /// a date only, so the invoice turns overdue the day after DueDate. It is never overdue
        /// without a DueDate.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                if (Status != InvoiceStatus.Open || PaymentStatus == PaymentStatus.Paid) return false;
                return DueDate.HasValue && DueDate.Value.Date < DateTime.Today;
            }
        }

        /// <summary>View-only delivery badge (Zoho/ERPNext-style chip on the invoice list).</summary>
        public string DeliveryDisplayStatus
        {
            // The checks run in order, and the first match wins. Draft and Void override the
            // viewed and sent flags, and Viewed outranks Sent.
            get
            {
                if (Status == InvoiceStatus.Draft) return "Draft";
                if (Status == InvoiceStatus.Void) return "Voided";
                if (IsViewed) return "Viewed";
                if (IsSent) return "Sent";
                return "Open";
            }
        }

        // Non-database properties for grid display
        public InvoiceMode InvoiceMode { get; set; } = InvoiceMode.Credit;
        public InvoiceStatus Status { get; set; } = InvoiceStatus.Draft;
        public PaymentStatus PaymentStatus { get; set; } = PaymentStatus.UnPaid;
        /// <summary>
        /// Defaults to 1.0 so an invoice in the base currency needs no conversion.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1.0m;
        public DiscountType DocumentDiscountType { get; set; } = DiscountType.Percentage;
    }
}
