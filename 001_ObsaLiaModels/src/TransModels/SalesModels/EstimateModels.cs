/*
 * Holds a sales estimate as a header with customer, currency, discount, tax and total fields, plus
 * a list of line records, each with an item, unit, tax, quantity, rate and a chain of discount and
 * tax amounts. The line class implements IItemLine and IFinancialLine. The header implements
 * ICustomerItemTransactionMaster over those lines and ICurrencyEntity, so code written against
 * those interfaces can handle an estimate. Both classes only store values and compute nothing.
 */
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Models.TransModels.SalesModels
{
    /// <summary>
    /// Each line keeps raw ids (ItemId, UnitId, TaxId) next to the loaded Item, ItemUnit and
    /// TaxTemplate objects, and nothing here keeps the two in step.
    /// </summary>
    public class EstimateDetail : IItemLine, IFinancialLine
    {
        public int Id { get; set; }
        public int EstimateId { get; set; }
        public int LineNo { get; set; }
        public int ItemId { get; set; }
        public string? Description { get; set; }
        public int UnitId { get; set; }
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
        public decimal ConvertedQty { get; set; }
        public string? ItemCode { get; set; }
        public string? ItemName { get; set; }
        public string? UnitCode { get; set; }
        public string? TaxName { get; set; }
        public Item? SelectedItem { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new line can be iterated before any units are loaded.
        /// </summary>
        public List<ItemUnit> AvailableUnits { get; set; } = new();
        public ItemUnit? SelectedUnit { get; set; }
        // Tax selection
        public TaxTemplate? SelectedTax { get; set; }
        public List<BatchAllocation> BatchAllocations { get; set; }
    }

    /// <summary>
    /// The money fields are stored totals, and nothing in this class sums Details into them, so
    /// whoever builds the estimate must set them.
    /// </summary>
    public class EstimateMaster : ICustomerItemTransactionMaster<EstimateDetail>, ICurrencyEntity
    {
        public int Id { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public int VchTypeId { get; set; }
        public DateTime VchDateTime { get; set; }
        /// <summary>
        /// ExpiryDate is not nullable, so if it is never set it reads as DateTime.MinValue.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public int BranchId { get; set; }
        public int CustomerId { get; set; }
        public int? SalesManId { get; set; }
        public string? Note { get; set; }
        public string? CustomFieldData { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 1, so an estimate whose rate is never set converts amounts one to one.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1m;
        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        /// <summary>
        /// A new estimate reads DocumentDiscountValue as a percentage unless the type is changed.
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
        /// <summary>
        /// A new estimate starts in Draft until something sets Status.
        /// </summary>
        public EstimateStatus Status { get; set; } = EstimateStatus.Draft;
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string? BranchName { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? StatusName { get; set; }
        public string? StatusDisplayName { get; }
        public string? ProjectCode { get; set; }
        public string? ProjectName { get; set; }
        public string? SalesmanCode { get; set; }
        public string? SalesmanName { get; set; }
        public Client? Client { get; set; }
        public TenantCurrency? Currency { get; set; }
        public Project? project { get; set; }
        public Employee? Salesman { get; set; }
        /// <summary>
        /// Starts empty rather than null, so Details can be iterated on a freshly created estimate.
        /// </summary>
        public List<EstimateDetail> Details { get; set; } = new();
    }
}
