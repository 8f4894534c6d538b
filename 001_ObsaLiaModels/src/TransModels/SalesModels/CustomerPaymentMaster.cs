/*
 * Holds a customer receipt's header: voucher identity, branch, customer, pay mode and deposit
 * account, and currency. It also stores the received, credit-applied, adjusted and excess amounts,
 * bank-charge and write-off figures, and the per-invoice or opening-balance allocations in
 * Allocations. ReceivedFrom and Details are computed and marked JsonIgnore, so serializers skip
 * them.
 */
using System.Text.Json.Serialization;

namespace ObsaLia.Models.TransModels.SalesModels;

public class CustomerPaymentMaster
{
        // ── PK ────────────────────────────────────────
        public int Id { get; set; }

        // ── Identity ──────────────────────────────────
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public DateTime VchDateTime { get; set; }

        // ── Dimensions ────────────────────────────────
        public int BranchId { get; set; }
        public int CustomerId { get; set; }
        public int PayModeId { get; set; }
        public int DepositAccId { get; set; }

        // ── Currency & Amount ─────────────────────────
        public int CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 1. The class never multiplies by it itself.
        /// </summary>
        public decimal ExchangeRate { get; set; } = 1;
        public decimal AmountReceived { get; set; }
        public decimal CreditApplied { get; set; }   // Existing credits used
        public decimal AmountAdjusted { get; set; }   // Allocated to invoices
        public decimal ExcessAmount { get; set; }

        // ── Status & Notes ────────────────────────────
        public CustomerPaymentStatus Status { get; set; } = CustomerPaymentStatus.Draft;
        /// <summary>
        /// Starts false. The model only stores the flag.
        /// </summary>
        public bool ExcessToIncome { get; set; } = false;
        public string? Note { get; set; }
        public string? RefNo { get; set; }
        public DateTime? RefDate { get; set; }
        public string? DrawerBank { get; set; }   // drawer bank name


        public decimal BankCharges { get; set; }


        public int? BankChargesAccId { get; set; }

        public decimal WriteOffAmount { get; set; }

        public int? WriteOffAccId { get; set; }

        public string? CancelReason { get; set; }

        // ── Van Sales ─────────────────────────────────
        public int? VanId { get; set; }
        public int? VanDaySessionId { get; set; }
        public int? GroupReceiptId { get; set; }

        // ── Audit ─────────────────────────────────────
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // ── Navigation ────────────────────────────────

        public List<CustomerPaymentDetail> Allocations { get; set; } = new();

        /// <summary>
        /// Returns CustomerName unchanged, and JsonIgnore keeps it out of serialized output.
        /// </summary>
        [JsonIgnore]
        // The Customer a receipt is received from — kept under this name for callers
        // that read it from a loaded payment record.
        public string? ReceivedFrom => CustomerName;

/// <summary>
/// Builds a new list on each read, holding only allocations whose PaidAmount is above zero. For
/// example, PayAmount 100 with WriteOffAmount 100 gives 0 and is left out, while 100 and 20 gives
/// 80 and is kept. Adding or removing items in the returned list does not change Allocations.
/// </summary>
[JsonIgnore]
public List<CustomerPaymentDetail> Details => Allocations.Where(a => a.PaidAmount > 0).ToList();

        // ── Display Properties ────────────────
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? BranchName { get; set; }
        public string? PayModeName { get; set; }
        public string? DepositAccName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? CustomerEmail { get; set; }
        public string? BankChargesAccName { get; set; }
        public string? WriteOffAccName { get; set; }
        public int? DepositInvoiceId { get; set; }
        public string? GroupReceiptFullVchNo { get; set; }}
