using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels;

#region Interfaces

/// <summary>
/// Represents a line item with an account reference — used by receipt and payment detail lines.
/// </summary>
public interface IAccountLine : IFinancialLine
{
    /// <summary>
    /// An account line is also a financial line, so it carries the full set of amount, discount and
    /// tax members too.
    /// </summary>
    int AccountId { get; set; }
    string AccountName { get; set; }
    string AccountCode { get; set; }
}

/// <summary>
/// Marker for any entity that stores the audit quartet.
/// </summary>
public interface IAuditable
{
    int UserIdAdd { get; set; }
    int? UserIdModify { get; set; }
    DateTime CreatedAt { get; set; }
    DateTime? UpdatedAt { get; set; }
}

/// <summary>
/// Represents an entity that carries currency context.
/// Implemented by any type that participates in multi-currency transactions.
/// </summary>
public interface ICurrencyEntity
{
    int CurrencyId { get; set; }
    decimal ExchangeRate { get; set; }
    string CurrencyCode { get; set; }
}

/// <summary>
/// Represents a document line item that references a stock item and
/// carries quantity, unit pricing, and optional discount.
/// </summary>
public interface IItemLine : IFinancialLine
{
    int ItemId { get; set; }
    decimal Qty { get; set; }
    decimal Rate { get; set; }
    /// <summary>
    /// A value of 5 means five percent, not 0.05, and 100 is a full discount.
    /// </summary>
    decimal DiscRate { get; set; }   // percentage 0–100
    int UnitId { get; set; }

    // Display fields — populated from navigation, not stored directly on detail
    string ItemCode { get; set; }
    string ItemName { get; set; }
    string UnitCode { get; set; }
    string TaxName { get; set; }

    // UI binding properties — set during DataGrid row loading
    ItemUnit SelectedUnit { get; set; }
    Item SelectedItem { get; set; }
    List<ItemUnit> AvailableUnits { get; set; }
    List<BatchAllocation> BatchAllocations { get; set; }
}

/// <summary>
/// Stock-drawdown location for an inventory line. Null = the shared store pool.
/// </summary>
public interface ILineWarehouse
{
    int? WarehouseId { get; set; }
}

/// <summary>
/// Non-generic base contract for transaction document headers.
/// </summary>
public interface ITransactionMasterBase
{
    /// <summary>
    /// These five members are all an e-invoice provider sees of a document without a cast.
    /// </summary>
    int Id { get; set; }
    string FullVchNo { get; set; }
    DateTime VchDateTime { get; set; }
    decimal TotalAmountWithTax { get; set; }
    decimal TotalTaxAmount { get; set; }
}

/// <summary>
/// Master contract for all transaction document headers and details.
/// </summary>
/// <typeparam name="TDetail">Concrete detail type — InvoiceDetail, BillDetail, etc.</typeparam>
public interface ITransactionMaster<TDetail> : ITransactionMasterBase
    where TDetail : IFinancialLine
{

    /// <summary>
    /// This interface declares CurrencyId, ExchangeRate, UserIdAdd and UserIdModify itself without
    /// inheriting ICurrencyEntity or IAuditable, so a document is one of those only if its class
    /// also lists it.
    /// </summary>
    int VchTypeId { get; set; }
    int VchNo { get; set; }
    int BranchId { get; set; }
    int? ProjectId { get; set; }
    string RefNumber { get; set; }
    string Note { get; set; }

    // ── Currency ──────────────────────────────────────────────────────────────
    int CurrencyId { get; set; }
    decimal ExchangeRate { get; set; }

    // ── Amounts ───────────────────────────────────────────────────────────────
    decimal TotalAmount { get; set; }
    decimal TotalLineDiscount { get; set; }
    /// <summary>
    /// DocumentDiscountValue is read through DocumentDiscountType, because the same number can be
    /// an amount or a percentage.
    /// </summary>
    DiscountType DocumentDiscountType { get; set; }
    decimal DocumentDiscountValue { get; set; }
    decimal DocumentDiscountAmount { get; set; }
    decimal TotalDiscountAmount { get; set; }
    decimal TotalAmountAfterDiscount { get; set; }
    decimal TotalTaxableAmount { get; set; }
    decimal RoundOffAmount { get; set; }
    string CustomFieldData { get; set; }   // custom field JSON blob

    // ── Display fields ────────────────────────────────────────────────────────
    string ProjectName { get; set; }
    string ProjectCode { get; set; }

    // ── Children ──────────────────────────────────────────────────────────────
    List<TDetail> Details { get; set; }
    Project project { get; set; }
    TenantCurrency Currency { get; set; }

    // ── Audit ─────────────────────────────────────────────────────────────────
    int UserIdAdd { get; set; }
    int? UserIdModify { get; set; }
}

/// <summary>
/// Represents a sales document that references a customer and their salesperson.
/// Implemented by InvoiceMaster, SalesOrderMaster, DeliveryNoteMaster, and any
/// other receivable document type.
/// </summary>
public interface ICustomerItemTransactionMaster<TDetail> : ITransactionMaster<TDetail>, ITransactionMasterBase
    where TDetail : IItemLine
{

    /// <summary>
    /// The status text is get-only here; listing ITransactionMasterBase again as a base adds no
    /// members, since it already comes through ITransactionMaster.
    /// </summary>
    string StatusDisplayName { get; }

    /// <summary>
    /// TDetail must be an IItemLine, so lines that implement only IAccountLine cannot be details of
    /// a customer document.
    /// </summary>
    int CustomerId { get; set; }
    int? SalesManId { get; set; }
    Client Client { get; set; }
    Employee Salesman { get; set; }

    // Display fields — populated from navigation properties
    string CustomerName { get; set; }
    string CustomerCode { get; set; }
    string SalesmanName { get; set; }
    string SalesmanCode { get; set; }
}

/// <summary>
/// Represents a purchase document header with a vendor party reference.
/// Implemented by BillMaster, GoodsReceiptMaster, PurchaseOrderMaster, and other vendor-side document types.
/// </summary>
public interface IVendorItemTransactionMaster<TDetail> : ITransactionMaster<TDetail>, ITransactionMasterBase
    where TDetail : IItemLine
{
    int? WarehouseId { get; set; }   // stock drawdown store
    string StatusDisplayName { get; }

    int VendorId { get; set; }
    Client Vendor { get; set; }

    // Display fields
    string VendorName { get; set; }
    string VendorCode { get; set; }
}

/// <summary>
/// Represents a typed financial line item carrying amount,
/// discount, and tax fields.
/// </summary>
public interface IFinancialLine
{
    int Id { get; set; }
    int LineNo { get; set; } 
    string Description { get; set; }
    int TaxId { get; set; }
    TaxTemplate SelectedTax { get; set; }

    decimal LineAmount { get; set; }
    decimal LineDiscount { get; set; }
    decimal LineAmountAfterDiscount { get; set; }
    decimal DocumentDiscountAllocated { get; set; }
    decimal TotalDiscount { get; set; }
    decimal AmountAfterDiscount { get; set; }
    decimal LineTaxableAmount { get; set; }
    decimal LineTaxAmount { get; set; }
    decimal LineAmountWithTax { get; set; }
}
#endregion
