using System;
using System.Collections.Generic;

namespace ObsaLia.Models.ReportModels;

/// <summary>
/// Filter set for the Receivable / Payable report hub.
/// </summary>
public class PartyReportFilter
{
    public List<int> BranchIds { get; set; }
    public DateTime FromDate { get; set; } = DateTime.Today;
    /// <summary>
    /// FromDate and ToDate bound period reports, while AsOfDate is used only for point-in-time
    /// balances.
    /// </summary>
    public DateTime ToDate { get; set; } = DateTime.Today;
    /// <summary>Balance-confirmation report: outstanding as at this date.</summary>
    public DateTime AsOfDate { get; set; } = DateTime.Today;
    /// <summary>
    /// A null PartyId, ItemId or category filter applies no restriction on that field.
    /// </summary>
    public int? PartyId { get; set; }
    public int? ItemId { get; set; }
    public int? CategoryId { get; set; }
    public int? SubCategoryId { get; set; }
    /// <summary>Ageing report: show only unused credits and advance receipts.</summary>
    public bool UnusedCreditsOnly { get; set; }
    /// <summary>PDC status register: 0 pending, 1 realized, 2 bounced, 3 cancelled; null = all.</summary>
    public int? PdcStatus { get; set; }
    /// <summary>PDC report windows on ChequeDate (maturity timeline) instead of
    /// VchDateTime (vouchers raised in the period).</summary>
    public bool PdcByChequeDate { get; set; }
    /// <summary>False hides cancelled documents.</summary>
    public bool ShowCancelled { get; set; }
    /// <summary>Aging bucket width in days.</summary>
    public int AgingInterval { get; set; } = 15;
}

/// <summary>One issued or received post-dated cheque.</summary>
public class PdcRow
{
    public int PdcId { get; set; }            // post-dated cheque row — navigation
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; } = "";
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public string BranchName { get; set; }
    public string ChequeNumber { get; set; }
    public DateTime ChequeDate { get; set; }
    public string DraweeBankName { get; set; }
    public string CurrencyCode { get; set; }
    public decimal ExchangeRate { get; set; }
    /// <summary>Amount in the cheque's own currency.</summary>
    public decimal OriginalAmount { get; set; }
    /// <summary>Amount in local currency.</summary>
    public decimal Amount { get; set; }
    /// <summary>0 pending, 1 realized, 2 bounced, 3 cancelled.</summary>
    public int Status { get; set; }
    public string StatusText { get; set; } = "";
    public DateTime? ClearedDate { get; set; }
    public string ClearedAccName { get; set; }
    public string BounceReason { get; set; }
    /// <summary>Pending cheques only — negative once the cheque date has passed.</summary>
    public int DaysToMaturity { get; set; }
    /// <summary>
    /// These labels serve as display and grouping keys; non-pending rows use their status instead
    /// of a time window.
    /// </summary>
    public string MaturityBucket { get; set; } = "";  // Overdue / This Week / Next 30 Days / Later / Realized / Bounced / Cancelled
    public string Note { get; set; }
}

public class PdcSummaryRow
{
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public int PendingCount { get; set; }
    public decimal PendingAmount { get; set; }
    public int ClearedCount { get; set; }
    public decimal ClearedAmount { get; set; }
    public int BouncedCount { get; set; }
    public decimal BouncedAmount { get; set; }
    public int CancelledCount { get; set; }
    public decimal CancelledAmount { get; set; }
    /// <summary>
    /// TotalCount and TotalAmount cover all four statuses, pending, cleared, bounced and cancelled.
    /// </summary>
    public int TotalCount { get; set; }
    public decimal TotalAmount { get; set; }
}

/// <summary>
/// One open receivable/payable document with its outstanding balance.
/// </summary>
public class OpenItemRow
{
    public int DocId { get; set; }            // SalesMaster / PurchaseMaster — navigation
    public DateTime VchDateTime { get; set; }
    public string DocType { get; set; } = "";
    public string FullVchNo { get; set; } = "";
    public DateTime DueDate { get; set; }
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public string BranchName { get; set; }
    /// <summary>
    /// The default of 1 means local-currency documents need no conversion.
    /// </summary>
    public decimal ExchangeRate { get; set; } = 1m;
    public decimal Amount { get; set; }
    /// <summary>
    /// Balance is the part of Amount still unsettled.
    /// </summary>
    public decimal Balance { get; set; }
    public string RefNumber { get; set; }
    /// <summary>Days past DueDate.</summary>
    public int DaysOverdue { get; set; }
    /// <summary>Ageing bucket index (0 = current).</summary>
    public int Bucket { get; set; }
    public string BucketLabel { get; set; } = "";
}

/// <summary>An opening balance document.</summary>
public class OpeningBalanceRow
{
    public int OpeningBalanceId { get; set; } // master opening balance row — navigation
    public DateTime VchDateTime { get; set; }
    public string FullVchNo { get; set; } = "";
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public string BranchName { get; set; }
    public string CurrencyCode { get; set; }
    public decimal ExchangeRate { get; set; }
    /// <summary>Amount as entered, in CurrencyCode.</summary>
    public decimal OriginalAmount { get; set; }
    /// <summary>Local-currency equivalent.</summary>
    public decimal Amount { get; set; }
    public decimal Paid { get; set; }
    /// <summary>
    /// Balance equals Amount minus Paid, in local currency.
    /// </summary>
    public decimal Balance { get; set; }
    /// <summary>Pending, Partly Settled, Fully Settled or Purged.</summary>
    public string StatusText { get; set; } = "";
    public string Note { get; set; }
}

/// <summary>
/// Party × 5-bucket ageing matrix.
/// </summary>
public class AgingSummaryRow
{
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public decimal Current { get; set; }
    public decimal Bucket1 { get; set; }
    public decimal Bucket2 { get; set; }
    public decimal Bucket3 { get; set; }
    public decimal Bucket4 { get; set; }
    /// <summary>
    /// Total is the sum of Current and Bucket1 through Bucket4.
    /// </summary>
    public decimal Total { get; set; }
    public int DocumentCount { get; set; }
}

/// <summary>
/// Outstanding balance of one party for balance confirmation.
/// </summary>
public class PartyBalanceRow
{
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    /// <summary>Unsettled amount from documents.</summary>
    public decimal DocumentBalance { get; set; }
    /// <summary>Unused credits and advances.</summary>
    public decimal AvailableCredits { get; set; }
    /// <summary>DocumentBalance net of AvailableCredits.</summary>
    public decimal NetBalance { get; set; }
}

/// <summary>
/// Balance confirmation — one row per party for the requested period:
/// Opening + Charged − Settled = Closing.
/// </summary>
public class PartyBalanceSummaryRow
{
    public int PartyId { get; set; }
    public string PartyName { get; set; }
    public string PartyCode { get; set; }
    public decimal OpeningBalance { get; set; }
    public decimal Charged { get; set; }
    public decimal Settled { get; set; }
    /// <summary>
    /// For example, opening 100, charged 300 and settled 250 gives a closing balance of 150.
    /// </summary>
    public decimal ClosingBalance { get; set; }
}
