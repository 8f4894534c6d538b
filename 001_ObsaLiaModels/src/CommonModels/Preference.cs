using System;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Models.CommonModels;

/// <summary>
/// Company-wide settings: which accounts back each automatic posting, the costing method,
/// batch/expiry behaviour, negative-stock control, backdating, dispatch, first document
/// numbers, e-invoicing and display formatting.
/// </summary>
public class Preference
{
    public int Id { get; set; }

    // ── Control & feature accounts ── the ledgers behind each automatic posting.
    public int? AccIdReceivable { get; set; }
    public int? AccIdPayable { get; set; }
    public int? AccIdIncome { get; set; }
    public int? AccIdCogs { get; set; }
    public int? AccIdAsset { get; set; }
    public int? AccIdRoundOff { get; set; }
    public int? AccIdDiscountAllowed { get; set; }
    public int? AccIdDiscountReceived { get; set; }
    public int? AccIdRetentionPayable { get; set; }
    public int? AccIdRetentionReceivable { get; set; }
    public int? AccIdUndepositedFunds { get; set; }
    public int? AccIdRealizedExchangeGainLoss { get; set; }
    public int? AccIdInventoryUsage { get; set; }
    public int? AccIdInventoryAdjustment { get; set; }
    public int? AccIdInterBranchClearing { get; set; }
    public int? AccIdGoodsReceivedNotInvoiced { get; set; }
    public int? AccIdOpeningBalanceEquity { get; set; }
    public int? AccIdUnCategorizedExpenses { get; set; }
    public int? AccIdUnCategorizedIncome { get; set; }
    public int? AccIdExcessPaymentIncome { get; set; }
    public int? AccIdPDCReceivable { get; set; }     // post-dated cheques received
    public int? AccIdPDCPayable { get; set; }        // post-dated cheques issued

    /// <summary>
    /// Round-off postings go to AccIdRoundOff, so enabling this needs that account to be set.
    /// </summary>
    public bool EnableRoundOff { get; set; } = false;
    public RoundOffMode RoundOffMode { get; set; } = RoundOffMode.AutoFill;
    public bool AutoAllocatePayments { get; set; } = true;
    public CancelJournalMode CancelJournalMode { get; set; } = CancelJournalMode.Reverse;

    // Negative-stock control.
    public bool AllowSaleIfNoStock { get; set; } = false;   // sell items that aren't in stock
    public bool AllowNegativeStock { get; set; } = false;
    public bool AllowMultiWarehouseInTransaction { get; set; } = false;

    public bool AllowZeroCostPosting { get; set; } = false;    // may a transaction carry a zero Cost Rate?
    public bool AllowEditPostedVoucher { get; set; } = false;  // let a posted voucher be edited instead of cancel+re-enter
    public bool AllowBackdatedEntry { get; set; } = false;
    public bool RequireApprovalForCreditInvoice { get; set; } = false;
    public bool ShowCostPriceToSalesUser { get; set; } = false;
    public bool EnableMultiCurrency { get; set; } = false;

    public bool RequireApprovalForVanSaleOpen { get; set; } = false;

    // Dispatch Center switch, its start date and the document kinds it covers.
    public bool EnableDispatchCenter { get; set; } = false;
    public DateTime? DispatchStartDate { get; set; }
    public bool DispatchForInvoice { get; set; } = true;
    public bool DispatchForDeliveryNote { get; set; } = true;
    public bool DispatchForVendorCredit { get; set; } = true;

    /// <summary>
    /// This is the minimum remaining shelf life, in days, required to sell a batch. Zero is the
    /// default.
    /// </summary>
    public int MinShelfLifeDaysForSales { get; set; }

    public bool AutoCreateBatchOnStockIn { get; set; } = false;

    public BatchAllocationMode BatchAllocationMode { get; set; } = BatchAllocationMode.Manual;

    public BatchAllocationRule BatchAllocationRule { get; set; } = BatchAllocationRule.FEFO;

    public bool SkipExpiredBatches { get; set; } = true;
    /// <summary>
    /// Manual mode is not counted as automatic, and neither is AutoPrefill. AutoPrefill is checked
    /// on its own by IsBatchPrefill, so a mode is never both auto and prefill.
    /// </summary>
    public bool IsAutoBatchAllocation =>
        BatchAllocationMode == BatchAllocationMode.AutoAtSave;
    public bool IsBatchPrefill =>
        BatchAllocationMode == BatchAllocationMode.AutoPrefill;

    /// <summary>
    /// The method only takes effect from CostingMethodFrom when that date is set. Changing it does
    /// not recost history dated earlier.
    /// </summary>
    public CostingMethod CostingMethod { get; set; } = CostingMethod.MovingAverage;
    public DateTime? CostingMethodFrom { get; set; }   // date from which the chosen costing method applies
    public bool EnableArabicLanguage { get; set; } = false;

    public DateTime? UpdatedAt { get; set; }

    // First document numbers.
    public int FirstEstimateNumber { get; set; } = 1;
    public int FirstInvoiceNumber { get; set; } = 1;
    public int FirstJournalVoucherNumber { get; set; } = 1;
    public int FirstPurchaseOrderNumber { get; set; } = 1;
    public int FirstSalesOrderNumber { get; set; } = 1;
    public int FirstBillNumber { get; set; } = 1;

    // Account names resolved alongside the ids, for display.
    public string AccReceivableName { get; set; }
    public string AccPayableName { get; set; }
    public string AccSalesIncomeName { get; set; }
    public string AccCogsName { get; set; }
    public string AccRoundOffName { get; set; }
    public string AccDiscountAllowedName { get; set; }
    public string AccDiscountReceivedName { get; set; }
    public string AccRetentionPayableName { get; set; }
    public string AccRetentionReceivableName { get; set; }
    public string AccUndepositedFundsName { get; set; }
    public string AccOpeningBalanceEquityName { get; set; }

    // ── E-Invoicing ──
    public int EInvoiceRegime { get; set; }
    public string EInvoiceGatewayUrl { get; set; }
    public string EInvoiceGatewayApiKeyEncrypted { get; set; }   // api-key, encrypted at rest
    // ZATCA onboarding results.
    public Guid? EgsClientUid { get; set; }
    public Guid? EgsDeviceUid { get; set; }
    public string EgsComputerUniqueId { get; set; }
    public DateTime? ZatcaPhase2StartDate { get; set; }
    /// <summary>Which ZATCA environment the stored certificate is for (1 = compliance/sandbox).</summary>
    public int? ZatcaEnvironment { get; set; }
    /// <summary>True when the ZATCA regime is active and the company is onboarded against the
    /// compliance (sandbox) environment.</summary>
    public bool IsZatcaSimulation => EInvoiceRegime == 2
                                     && ZatcaEnvironment == 1;

    /// <summary>
    /// Per-document rule for the ZATCA regime: invoices dated before the Phase 2 start date are
    /// plain invoices; from the start date forward they're Phase 2 documents. No start date set
    /// means every date counts as Phase 2.
    /// </summary>
    public bool IsZatcaPhase2For(DateTime vchDate) =>
        EInvoiceRegime == 2
        && (ZatcaPhase2StartDate == null || vchDate.Date >= ZatcaPhase2StartDate.Value.Date);

    // UAE e-invoicing via a certified ASP.
    public string UaeAspCode { get; set; }
    public int? UaeAspEnvironment { get; set; }
    public string UaeAspClientId { get; set; }
    public string UaeAspClientSecretEncrypted { get; set; }       // encrypted at rest
    public DateTime? UaeEInvoiceStartDate { get; set; }

    // ── Formatting ── decimal places for displayed values.
    public int AmountDecimalPlaces { get; set; } = 2;             // Amount displays
    public int QtyDecimalPlaces { get; set; } = 2;               // Qty displays
    public int RateDecimalPlaces { get; set; } = 2;               // Rate displays

#pragma warning disable CS8618
    /// <summary>
    /// The CS8618 warning is suppressed because the string properties start out null until they are
    /// loaded.
    /// </summary>
    public Preference() { }
#pragma warning restore CS8618

    /// <summary>
    /// Marker that stands in for a stored encrypted secret (e-invoice gateway api key,
    /// UAE ASP client secret) so the real value is not handed out.
    /// </summary>
    public const string SecretSavedMarker = "(saved)";

    /// <summary>Replaces the encrypted e-invoice secrets on this instance with the marker
    /// and returns the same instance.</summary>
    public Preference WithoutSecrets()
    {
        if (!string.IsNullOrWhiteSpace(EInvoiceGatewayApiKeyEncrypted))
            EInvoiceGatewayApiKeyEncrypted = SecretSavedMarker;
        if (!string.IsNullOrWhiteSpace(UaeAspClientSecretEncrypted))
            UaeAspClientSecretEncrypted = SecretSavedMarker;
        return this;
    }
}
