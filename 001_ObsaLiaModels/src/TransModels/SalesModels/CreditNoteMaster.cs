/*
 * Carries a credit note's header: voucher identity, branch and customer, the invoice it credits,
 * status, currency, stored discount and tax totals, and the buyer's name, tax and address fields
 * for printing. Its lines sit in Details as CreditNoteDetail objects. The computed members read
 * only these stored values. They join the buyer's address parts into one text, pick a standard or
 * simplified title from the source invoice's e-invoice type or the buyer's tax number, and format
 * the issue and source-invoice dates.
 */
using ObsaLia.Models.EInvoicingModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Models.TransModels.SalesModels;

/// <summary>
/// Implements ICustomerItemTransactionMaster with CreditNoteDetail as its line type, matching the
/// Details list.
/// </summary>
public class CreditNoteMaster:ICustomerItemTransactionMaster<CreditNoteDetail>
{
    // ── PK ────────────────────────────────────────
    public int Id { get; set; }

    // ── Identity ──────────────────────────────────
    public int VchTypeId { get; set; }
    public int VchNo { get; set; }
    public string FullVchNo { get; set; } = "";
    /// <summary>
    /// Also feeds IssueDateTime, formatted as dd/MM/yyyy HH:mm. In a .NET custom format the slash
    /// and colon become the current culture's separators, and HH is a 24-hour clock.
    /// </summary>
    public DateTime VchDateTime { get; set; }

    // ── Dimensions ────────────────────────────────
    public int BranchId { get; set; }
    public int? WarehouseId { get; set; }
    public int CustomerId { get; set; }
    public int? SalesManId { get; set; }
   
    /// <summary>
    /// A plain int, so it reads 0 rather than null when no source invoice is set.
    /// </summary>
    public int SourceInvoiceId { get; set; }

    // ── Status ────────────────────────────────────
    public CreditNoteStatus Status { get; set; } = CreditNoteStatus.Draft;
    public string? CancelReason { get; set; }
    public string? Reason { get; set; }
    public string? Note { get; set; }

    // ── Extension ─────────────────────────────────
    public string? CustomFieldData { get; set; }

    // ── Currency ──────────────────────────────────
    public int CurrencyId { get; set; }
    public decimal ExchangeRate { get; set; } = 1m;

    // ── Financial Summary ─────────────────────────
    public decimal TotalAmount { get; set; }
    public decimal TotalLineDiscount { get; set; }
    /// <summary>
    /// Starts as DiscountType.Percentage rather than the enum's zero value.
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
    public decimal RemainingAmount { get; set; }

    // ── Distribution ──────────────────────────────
    public int? ProjectId { get; set; }
    public string? RefNumber { get; set; }

    // ── Van / POS ─────────────────────────────────
    public int? VanId { get; set; }
    public int? VanDaySessionId { get; set; }
    public int? PosTerminalId { get; set; }
    public int? PosShiftId { get; set; }

    // ── Audit ─────────────────────────────────────
    public int UserIdAdd { get; set; }
    public int? UserIdModify { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }

    // ── Navigation ────────────────────────────────
    public Client? Client { get; set; }
    public Employee? Salesman { get; set; }
    public Project? project { get; set; }
    public TenantCurrency? Currency { get; set; }
    public List<CreditNoteDetail> Details { get; set; } = new();
    public EInvoiceRecord? EInvoice { get; set; }

    // ── Display Properties ────────────────────────
    public string? BranchName { get; set; }
    public string? WarehouseName { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public string? CurrencyCode { get; set; }
    public string? StatusName { get; set; }
    public string? StatusDisplayName { get; set; }
    public string? SalesmanName { get; set; }
    public string? SalesmanCode { get; set; }
    public string? ProjectName { get; set; }
    public string? ProjectCode { get; set; }
    public string? SourceInvoiceFullVchNo { get; set; }
    /// <summary>
    /// When this is null, SourceInvoiceDateText gives an empty string rather than null.
    /// </summary>
    public DateTime? SourceInvoiceDate { get; set; }
    /// <summary>
    /// Decides the print title first. B2B gives standard, and B2C gives simplified even when the
    /// buyer has a tax number. When it is null or any other value, the choice falls to
    /// CustomerTaxNumber.
    /// </summary>
    public eInvoiceType? SourceInvoiceEInvoiceType { get; set; }

    // ── THE BUYER ──────────────────────────────────────────────────────────────
public string? CustomerRegionalName { get; set; }   // buyer Arabic name
public string? CustomerBillAddress { get; set; }
/// <summary>
/// Consulted for the title only when the source type is neither B2B nor B2C. Any non-blank value
/// then means standard, and null, empty or whitespace means simplified.
/// </summary>
public string? CustomerTaxNumber { get; set; }   // buyer VAT number — empty for simplified (every retail customer)
public string? CustomerCrNumber { get; set; }

// ── BUYER NATIONAL ADDRESS — the buyer's, not the seller's ──
// UBL Customer/PostalAddress needs the buyer's address, not the seller's.
public string? CustomerBuildingNo { get; set; }
/// <summary>
/// CustomerNationalAddress joins these seven parts, from CustomerBuildingNo through
/// CustomerCountry, on every read, so a change to any part shows at once.
/// </summary>
public string? CustomerStreetName { get; set; }
public string? CustomerDistrict { get; set; }
public string? CustomerCity { get; set; }
public string? CustomerPostalCode { get; set; }
public string? CustomerAdditionalNo { get; set; }
public string? CustomerCountry { get; set; }

// ── National Address — UBL 2.1 PostalAddress ───────────────────────────────
// derived in C# — the print path can't rely on a projection column
public string CustomerNationalAddress =>
    MasterModels.NationalAddressText.Join(
        CustomerBuildingNo, CustomerStreetName, CustomerDistrict,
        CustomerCity, CustomerPostalCode, CustomerAdditionalNo, CustomerCountry);

// ── DOCUMENT TYPE — standard vs simplified (KSA) ──────────────────────────────
// Standard when the BUYER is a VAT taxpayer. The parent invoice decides when it
// exists; the buyer's TaxNumber decides when it doesn't.
private bool IsStandardForPrint =>
    SourceInvoiceEInvoiceType == eInvoiceType.B2B || (SourceInvoiceEInvoiceType != eInvoiceType.B2C && !string.IsNullOrWhiteSpace(CustomerTaxNumber));

/// <summary>
/// English title from IsStandardForPrint.
/// </summary>
public string ZatcaTitle => IsStandardForPrint ? "CREDIT NOTE" : "SIMPLIFIED CREDIT NOTE";
/// <summary>
/// Arabic title from the same test, so it always agrees with ZatcaTitle.
/// </summary>
public string ZatcaTitleAr => IsStandardForPrint ? "إشعار دائن" : "إشعار دائن مبسط";

// "Date" = when it was issued.
public string IssueDateTime => VchDateTime.ToString("dd/MM/yyyy HH:mm");

// "Invoice issue date" = the ORIGINAL invoice's date.
public string SourceInvoiceDateText => SourceInvoiceDate?.ToString("dd/MM/yyyy") ?? "";
}
