using System.Collections.Generic;

namespace ObsaLia.Models.ReportModels;

/// <summary>Filter set shared by the Receipt Register, Payment Register and Receipt and Payments reports.</summary>
public class ReceiptPaymentFilter
{
    public DateTime FromDate { get; set; } = DateTime.Today;
    public DateTime ToDate { get; set; } = DateTime.Today;

    /// <summary>Null or empty = all branches.</summary>
    public List<int>? BranchIds { get; set; }

    /// <summary>One of ReceiptPaymentKinds' Receipts / Payments list values, or null for all of that direction.</summary>
    public string? Kind { get; set; }

    public int? PayModeId { get; set; }
    public int? AccountId { get; set; }

    public string? Search { get; set; }
}

/// <summary>The fixed set of money-in / money-out event kinds the Receipt Register, Payment Register and Receipt and Payments reports aggregate — the same constants PeriodSummaryKinds already uses, grouped on their own by direction.</summary>
public static class ReceiptPaymentKinds
{
    /// <summary>Receipt Register kinds — customer receipts, cash-sale receipts, received post-dated cheques and vendor refunds received.</summary>
    public static readonly string[] Receipts =
    [
        PeriodSummaryKinds.CustomerReceipts,
        PeriodSummaryKinds.CashSaleReceipts,
        PeriodSummaryKinds.PdcReceived,
        PeriodSummaryKinds.VendorRefunds
    ];

    /// <summary>Payment Register kinds — vendor payments, expenses, issued post-dated cheques and customer refunds paid out.</summary>
    public static readonly string[] Payments =
    [
        PeriodSummaryKinds.VendorPayments,
        PeriodSummaryKinds.Expenses,
        PeriodSummaryKinds.PdcIssued,
        PeriodSummaryKinds.CustomerRefunds
    ];

    /// <summary>Friendly section/line label for a PeriodSummaryKinds constant, falling back to the raw constant if unknown.</summary>
    public static string Label(string kind) =>
        PeriodSummaryKinds.Labels.GetValueOrDefault(kind) ?? kind;
}

/// <summary>One row of the Receipt Register or Payment Register — source document plus where the money went or came from.</summary>
public class ReceiptPaymentRow
{
    public string Kind { get; set; } = "";

    /// <summary>Friendly label for Kind, e.g. "Customer Receipts".</summary>
    public string KindLabel { get; set; } = "";

    /// <summary>RefType prefix for drill-down ("SaleReceipt", "Expense", …).</summary>
    public string RefType { get; set; } = "";

    public int RefTrId { get; set; }
    public DateTime VchDateTime { get; set; }
    public string? DocumentNo { get; set; }
    public string? PartyName { get; set; }

    public int? PayModeId { get; set; }
    public string? PayModeName { get; set; }

    public int? AccountId { get; set; }
    public string? AccountName { get; set; }

    /// <summary>Cheque no + date, pay-in-slip slip no, an expense's memo — whatever the source document carries.</summary>
    public string? Reference { get; set; }

    /// <summary>Status text of the cheque or pay-in-slip, where there is one.</summary>
    public string? StatusText { get; set; }

    public string? BranchName { get; set; }

    public string? UserName { get; set; }

    public string? CurrencyCode { get; set; }

    /// <summary>Base-currency-equivalent amount.</summary>
    public decimal Amount { get; set; }

    /// <summary>Transaction-currency figure, in CurrencyCode.</summary>
    public decimal DocAmount { get; set; }

    /// <summary>Base-currency-equivalent charges.</summary>
    public decimal Charges { get; set; }
    public decimal DocCharges { get; set; }
    /// <summary>
    /// Defaults to 1 so that base-currency rows need no rate; for those rows Amount and DocAmount
    /// match.
    /// </summary>
    public decimal ExchangeRate { get; set; } = 1m;

    /// <summary>
    /// Net is stored as given; nothing here derives it from Amount and Charges.
    /// </summary>
    public decimal Net { get; set; }

    /// <summary>True when CurrencyCode is not the company's base currency.</summary>
    public bool IsForeign { get; set; }
}

/// <summary>One section line (or overall Total / Net Cash) of the Receipt and Payments report.</summary>
public class ReceiptPaymentSummaryRow
{
    /// <summary>Line = a row under Receipts or Payments, NetCash = Receipts − Payments, Total = a section's or the report's overall total.</summary>
    public string RowType { get; set; } = "Line";

    /// <summary>"Receipts", "Payments" or "NetCash" on Line/NetCash rows; empty on Total rows.</summary>
    public string Section { get; set; } = "";

    /// <summary>Display name of the source — friendly kind label or account name; empty on Total/NetCash rows.</summary>
    public string Name { get; set; } = "";

    /// <summary>ReceiptPaymentKinds constant on a kind Line row, "PayMode" on a By Pay Mode Line row, "Account" on a By Account Line row.</summary>
    public string? Kind { get; set; }

    public int? PayModeId { get; set; }
    public int? AccountId { get; set; }

    public int? Count { get; set; }
    public decimal Amount { get; set; }
    public decimal Charges { get; set; }
    public decimal Net { get; set; }

    /// <summary>Percentage of the section's total Amount — null on Total/NetCash rows.</summary>
    public decimal? Percent { get; set; }
}

/// <summary>One day's Receipts (+) and Payments (−) broken down by pay mode for the Daily Flow chart.</summary>
public class ReceiptPaymentDayRow
{
    /// <summary>Signed amounts per pay mode (or account).</summary>
    public Dictionary<string, decimal> ByMode { get; set; } = new();

    public DateTime Date { get; set; }

    /// <summary>Signed net flow (receipts − payments) for the day.</summary>
    public decimal Total { get; set; }
}
