using System;

namespace ObsaLia.Models.NonDBModels;

/// <summary>
/// Identifies a batch by ItemId plus BatchNumber and sets or clears its expiry date.
/// </summary>
public class UpdateBatchDatesRequest
{
    public int ItemId { get; set; }

    /// <summary>
    /// Existing batch number to edit. Empty string when the legacy batch
    /// has no BatchNo recorded (StockBatch.BatchNo is nullable in the DB).
    /// </summary>
    public string BatchNumber { get; set; } = "";

    /// <summary>
    /// New expiry date to set on the latest batch with this number. Null clears
    /// the expiry (the row reverts to "No expiry").
    /// </summary>
    public DateTime? ExpiryDate { get; set; }

    public int UserId { get; set; }
}
