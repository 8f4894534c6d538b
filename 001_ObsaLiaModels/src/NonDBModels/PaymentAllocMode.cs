namespace ObsaLia.Models.NonDBModels;
#nullable enable

/// <summary>
/// Allocation strategy for a payment row — applies to customer receipts and vendor
/// payments.
///   Auto   = amounts are allocated in cascade
///   Manual = amounts are entered per row
///   Skip   = the row is not part of the allocation
/// </summary>
public enum PaymentAllocMode
{
    /// <summary>
    /// Auto is 0, so a row whose mode was never set is allocated in the cascade.
    /// </summary>
    Auto = 0,
    Manual = 1,
    Skip = 2
}

/// <summary>
/// A row that takes part in a payment allocation.
/// </summary>
public interface IPaymentAllocRow
{
    /// <summary>
    /// This is get-only, so code holding only this interface cannot change the due amount.
    /// </summary>
    decimal DueAmount { get; }
    decimal PayAmount { get; set; }
    decimal CreditAmount { get; set; }
    decimal WriteOffAmount { get; set; }
    PaymentAllocMode AllocMode { get; set; }
}
