/*
 * Holds a delivery document tied to a sales invoice: a header with currency, discount, tax and
 * total fields, and lines that each point to an invoice line through SourceInvoiceDetailId. The
 * lines implement IItemLine and IFinancialLine, and the header implements
 * ICustomerItemTransactionMaster over them, so generic item-transaction code can handle these
 * notes. Unlike the estimate header, it does not declare ICurrencyEntity, but it still carries
 * CurrencyId and ExchangeRate. Customer, salesman and source-invoice fields are plain properties
 * that code outside the class fills.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.TransModels.SalesModels
{
    /// <summary>
    /// The line amounts are stored as given, and the class computes none of them, so the caller
    /// must fill LineAmount through LineAmountWithTax consistently.
    /// </summary>
    public class PostDeliveryNoteDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int LineNo { get; set; }
        public string? Description { get; set; }
        public int TaxId { get; set; }
        public TaxTemplate? SelectedTax { get; set; }
        public decimal LineAmount { get; set; }
        public decimal LineDiscount { get; set; }
        public decimal LineAmountAfterDiscount { get; set; }
        public decimal DocumentDiscountAllocated { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal AmountAfterDiscount { get; set; }
        public decimal LineTaxableAmount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public decimal LineAmountWithTax { get; set; }
        public int ItemId { get; set; }
        public decimal Qty { get; set; }
        public decimal Rate { get; set; }
        public decimal DiscRate { get; set; }
        public int UnitId { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public ItemUnit? SelectedUnit { get; set; }
        public Item? SelectedItem { get; set; }
        public List<ItemUnit> AvailableUnits { get; set; } = new();
        /// <summary>
        /// Nullable and never initialized here, so any code that reads the allocations must handle
        /// null.
        /// </summary>
        public List<BatchAllocation>? BatchAllocations { get; set; }

        /// <summary>
        /// SourceInvoiceDetailId below is a plain int, so a line built without it holds 0 rather
        /// than null.
        /// </summary>
        public int PostDeliveryNoteId { get; set; }
        /// <summary>The sales-invoice line (and quantity of it) this challan line sends.</summary>
        public int SourceInvoiceDetailId { get; set; }
    }

    public class PostDeliveryNoteMaster : ICustomerItemTransactionMaster<PostDeliveryNoteDetail>
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public string? Note { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 1, so a note whose rate is never set converts amounts one to one.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1m;
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        /// <summary>
        /// A new note reads DocumentDiscountValue as a percentage unless the type is changed.
        /// </summary>
        public DiscountType DocumentDiscountType { get; set; } = DiscountType.Percentage;
        public decimal DocumentDiscountValue { get; set; }
        public decimal DocumentDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmountAfterDiscount { get; set; }
        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        public decimal TotalAmountWithTax { get; set; }
        public string? CustomFieldData { get; set; }
        /// <summary>
        /// A new note starts in Draft.
        /// </summary>
        public PostDeliveryNoteStatus Status { get; set; } = PostDeliveryNoteStatus.Draft;
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }
        public Project? project { get; set; }
        public TenantCurrency? Currency { get; set; }
        /// <summary>
        /// Starts empty rather than null, so a new note's lines can be iterated at once.
        /// </summary>
        public List<PostDeliveryNoteDetail> Details { get; set; } = new();
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        /// <summary>
        /// Computed from Status with ToString and has no setter, so it always shows the current
        /// enum member's own name, such as Draft for a new note.
        /// </summary>
        public string StatusDisplayName => Status.ToString();

        // Customer/salesman — copied from the source invoice at save, shown read-only.
        public int CustomerId { get; set; }
        public int? SalesManId { get; set; }
        public MasterModels.Client? Client { get; set; }
        public MasterModels.Employee? Salesman { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? SalesmanName { get; set; }
        public string? SalesmanCode { get; set; }

        /// <summary>
        /// CreatedAt is not nullable, so if it is never set it reads as DateTime.MinValue, while
        /// UpdatedAt can stay null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string? CurrencyCode { get; set; }
        /// <summary>The cancel reason carried from the voided invoice (ERPNext-style) — NULL until then.</summary>
        public string? CancelReason { get; set; }

        // Non-persisted enrichment — the invoice whose full quantity this document dispatches.
        public int SourceInvoiceId { get; set; }
        /// <summary>
        /// Null until a reader fills it, like the SourceInvoiceId it accompanies.
        /// </summary>
        public string? SourceInvoiceFullVchNo { get; set; }
    }
}
