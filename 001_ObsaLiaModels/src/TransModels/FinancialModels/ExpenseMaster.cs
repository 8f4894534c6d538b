/*
 * Holds a multi-line expense voucher whose Details are ExpenseDetail rows. It carries
 * document-level discount settings and stored totals through taxable amount, tax, round-off and
 * grand total, plus currency, project and audit fields. The interfaces it implements let shared
 * transaction code treat it like other masters.
 */
using ObsaLia.Models.MasterModels;
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.TransModels.FinancialModels
{
    public class ExpenseMaster : ITransactionMaster<ExpenseDetail>, ITransactionMasterBase, IAuditable
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; }
        public int VchNo { get; set; }
        /// <summary>
        /// Because of required, every object initializer must set FullVchNo, or the code does not
        /// compile.
        /// </summary>
        public required string FullVchNo { get; set; }
        public DateTime VchDateTime { get; set; }
        public int BranchId { get; set; }
        public int? ProjectId { get; set; }
        public string? RefNumber { get; set; }
        public string? Note { get; set; }

        public decimal TotalAmount { get; set; }
        public decimal TotalLineDiscount { get; set; }
        public DiscountType DocumentDiscountType { get; set; }
        public decimal DocumentDiscountValue { get; set; }
        public decimal DocumentDiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal TotalAmountAfterDiscount { get; set; }
        public decimal TotalTaxableAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal RoundOffAmount { get; set; }
        /// <summary>
        /// Stored, not summed from Details here, so any change to the lines needs these totals set
        /// again by the caller.
        /// </summary>
        public decimal TotalAmountWithTax { get; set; }

        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public List<ExpenseDetail> Details { get; set; } = new List<ExpenseDetail>();
        public int CurrencyId { get; set; }
        /// <summary>
        /// No initializer, so it is 0 unless set, whereas Expense and JournalVoucherMaster start at
        /// 1.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        public string? CustomFieldData { get; set; }

        public Project? project { get; set; }
        public string? ProjectName { get; set; }
        public string? ProjectCode { get; set; }
        public TenantCurrency? Currency { get; set; }
    }
}
