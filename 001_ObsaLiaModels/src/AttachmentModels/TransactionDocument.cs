using System;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Models.AttachmentModels;

/// <summary>
/// A file attached to a specific transaction (of any kind — invoice, voucher, receipt…).
/// </summary>
public class TransactionDocument : IPreviewableDocument
{
    public int Id { get; set; }
    /// <summary>
    /// RefTrId alone is not unique across transaction kinds. Pair it with RefType to find the
    /// owning transaction.
    /// </summary>
    public int RefTrId { get; set; }
    public string RefType { get; set; } = "";    // the kind of transaction the file belongs to
    public string FileName { get; set; } = "";
    public string FileType { get; set; }
    public long FileSizeBytes { get; set; }
    public string Note { get; set; }
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }
    /// <summary>
    /// This is filled by a join, not stored with the file.
    /// </summary>
    public string UploadedByName { get; set; }   // name of the user who uploaded the file
}
