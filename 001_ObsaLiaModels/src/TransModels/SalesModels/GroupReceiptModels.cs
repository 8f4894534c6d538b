using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.SalesModels
{
    /// <summary>
    /// One group-collection voucher: a single payment posted against several of a
    /// client group's customers' invoices (VchType 50). It also doubles as the
    /// shared printable document model.
    /// </summary>
    public class GroupReceiptMaster
    {
        /// <summary>The reserved Printer module voucher-type id of group receipts.</summary>
        public const int PrintTemplateVchTypeId = 50;

        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int ClientGroupId { get; set; }
        public int PayModeId { get; set; }
        public int DepositAccId { get; set; }
        public int CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 1 so a base-currency receipt needs no conversion.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1m;
        /// <summary>What the payer put in hand (excess above the allocated amounts).</summary>
        public decimal AmountReceived { get; set; }
        /// <summary>Sum of the allocated payments across every customer line.</summary>
        public decimal AmountAdjusted { get; set; }
        /// <summary>Unallocated remainder kept on the payer's account.</summary>
        public decimal ExcessAmount { get; set; }
        /// <summary>True when the excess was booked to income; false → customer credit.</summary>
        public bool ExcessToIncome { get; set; }
        /// <summary>
        /// The customer the excess is credited to on a credit-excess receipt —
        /// defaults to the first allocated customer, but the cashier may override
        /// it. Null when there's no excess or it goes to income.
        /// </summary>
        public int? ExcessCustomerId { get; set; }
        public string? Note { get; set; }
        public string? RefNo { get; set; }
        public DateTime? RefDate { get; set; }
        public string? DrawerBank { get; set; }
        /// <summary>
        /// Service charge the customer paid extra on top of their dues (a
        /// card-processing fee). Posted Dr the deposit account / Cr the
        /// service-charge GL — a receipt fee, NOT the reverse-charge or the goods VAT.
        /// </summary>
        public decimal BankCharges { get; set; }
        /// <summary>
        /// The income GL the service charge is credited to. Required when
        /// <see cref="BankCharges"/> &gt; 0; must differ from the deposit account.
        /// </summary>
        public int? BankChargesAccId { get; set; }
        /// <summary>
        /// Pocket money the company waives off the settlement — the allocations
        /// reduce only by this much while the customers are still cleared in full.
        /// Posted Dr the write-off GL / Cr the receivable (like a credit note).
        /// </summary>
        public decimal WriteOffAmount { get; set; }
        /// <summary>
        /// The expense GL the write-off is debited to. Required when
        /// <see cref="WriteOffAmount"/> &gt; 0; must differ from the deposit account.
        /// </summary>
        public int? WriteOffAccId { get; set; }
        /// <summary>
        /// Starts as Confirmed rather than as a draft.
        /// </summary>
        public CustomerPaymentStatus Status { get; set; } = CustomerPaymentStatus.Confirmed;
        public string? CancelReason { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Each line is one allocation. One customer can have several lines, one per invoice or
        /// opening balance, so CustomerCount is held separately rather than derived from the line
        /// count.
        /// </summary>
        public List<GroupReceiptLine> Lines { get; set; } = new();

        public string FullVchNo { get; set; } = "";
        public string? ClientGroupName { get; set; }
        public string? BranchName { get; set; }
        public string? PayModeName { get; set; }
        public string? DepositAccName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? BankChargesAccName { get; set; }
        public string? WriteOffAccName { get; set; }
        public string? ExcessCustomerName { get; set; }

        /// <summary>Distinct customers on the receipt — for the print model's subtitle.</summary>
        public int CustomerCount { get; set; }

        // ── VoucherPrintModel parity (shared print renderer) ─────────────────

        /// <summary>Who the receipt is from — the client group (the paying party).</summary>
        [JsonIgnore] public string? ReceivedFrom => ClientGroupName;

        /// <summary>The paid lines, in print-bridge shape; write-off lines are excluded.</summary>
        [JsonIgnore] public List<GroupReceiptLine> Details => Lines.Where(l => l.PaidAmount > 0m).ToList();

        /// <summary>Advances applied to invoices — not applicable to a receipt.</summary>
        [JsonIgnore] public decimal CreditApplied => 0m;

        /// <summary>Pre-rendered per-customer summary rows the multi-invoice renderers splice in.</summary>
        [JsonIgnore] public string? SummaryRows { get; set; }

        /// <summary>Pre-rendered "CANCELLED"/"void" stamp shown on re-print of a cancelled receipt.</summary>
        [JsonIgnore] public string? CancelledStamp { get; set; }
    }

    /// <summary>One allocation of a group receipt against a single invoice (or opening balance).</summary>
    public class GroupReceiptLine
    {
        public int CustomerId { get; set; }
        /// <summary>The invoice allocated — null for an opening-balance line.</summary>
        public int? InvoiceId { get; set; }
        /// <summary>The customer opening-balance allocated — null for an invoice line.</summary>
        public int? OpeningBalanceId { get; set; }
        /// <summary>
        /// Gross amount allocated to this invoice before the write-off. With PayAmount 100 and
        /// WriteOffAmount 5, PaidAmount is 95.
        /// </summary>
        public decimal PayAmount { get; set; }
        /// <summary>
        /// Pocket money waived off this customer's allocation. 0 = a straight payment.
        /// The cleared amount is PayAmount − WriteOffAmount.
        /// </summary>
        public decimal WriteOffAmount { get; set; }

        /// <summary>The RV voucher that carried this allocation.</summary>
        public int PaymentId { get; set; }
        public string? PaymentFullVchNo { get; set; }

        // ── Print/display enrichment (filled at read time) ───────────────────
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? InvoiceFullVchNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal InvoiceAmount { get; set; }

        // ── VoucherPrintModel.Details parity ─────────────────────────────────

        /// <summary>What the invoice still/actually cleared: PayAmount − WriteOffAmount.</summary>
        public decimal PaidAmount => PayAmount - WriteOffAmount;

        /// <summary>Pre-rendered customer header band the consolidated renderers splice in.</summary>
        [JsonIgnore] public string? CustomerHeaderRow { get; set; }

        /// <summary>Pre-rendered "customer subtotal" band — emitted once per customer.</summary>
        [JsonIgnore] public string? CustomerSubtotalRow { get; set; }

        /// <summary>The waived amount as display text; empty when the line has none.</summary>
        [JsonIgnore] public string? WriteOffText => WriteOffAmount > 0m ? WriteOffAmount.ToString("N2") : "";
    }
}
