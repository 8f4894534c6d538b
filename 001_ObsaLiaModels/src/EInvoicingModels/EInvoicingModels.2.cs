using ObsaLia.Models.TransModels;
using System.Threading.Tasks;

namespace ObsaLia.Models.EInvoicingModels;

/// <summary>
/// Document-type codes (381 credit note, 383 debit note, 388 invoice, 386 prepayment).
/// </summary>
public static class EgsDocumentType
{
    /// <summary>
    /// These are fixed codes, not a sequence, and as consts they are compiled into callers.
    /// </summary>
    public const int CreditNote = 381;
    public const int DebitNote = 383;
    public const int Invoice = 388;
    public const int PrePayment = 386;
}

/// <summary>
/// Payment-method codes.
/// </summary>
public static class EgsPaymentCode
{
    public const int InCash = 10;
    public const int Credit = 30;
    public const int BankCard = 48;
}

/// <summary>
/// Invoice kind: standard or simplified.
/// </summary>
public static class EgsDocumentKind
{
    public const int Standard = 1;
    public const int Simplified = 2;
}

/// <summary>Target environment of an ASP adapter.</summary>
public enum AspEnvironment
{
    Sandbox = 1,
    Production = 2,
}

/// <summary>
/// Status of a tenant's e-invoicing link.
/// </summary>
public enum EInvoiceLinkStatus
{
    Pending = 1,
    Active = 2,
    Suspended = 3,
}

/// <summary>
/// An e-invoicing provider for one regime.
/// </summary>
public interface IEInvoiceProvider
{
    /// <summary>
    /// Each provider serves a single regime, and this tells callers which one.
    /// </summary>
    EInvoiceRegime Regime { get; }

    /// <summary>
    /// Without a cast, only the ITransactionMasterBase members are reachable here: Id, FullVchNo,
    /// VchDateTime and the two totals.
    /// </summary>
    Task<EInvoiceResult> SubmitInvoiceAsync(ITransactionMasterBase document, TenantEInvoiceConfig config);
}

/// <summary>Print markers.</summary>
public static class ZatcaPrint
{
    public const string NotClearedMarker = "zatca-not-cleared";
}
