using System;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Models.AttachmentModels;

/// <summary>
/// A file attached to a specific client.
/// </summary>
public class ClientDocument : IPreviewableDocument
{
    public int Id { get; set; }
    /// <summary>
    /// The client is held in VendorId even though the class is named for clients. Use it as the
    /// client key.
    /// </summary>
    public int VendorId { get; set; }
    public string FileName { get; set; } = "";
    public string FileType { get; set; }
    public long FileSizeBytes { get; set; }
    public string Note { get; set; }
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }
    /// <summary>Name of the user who uploaded the file.</summary>
    public string UploadedByName { get; set; }
}
