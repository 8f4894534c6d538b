namespace ObsaLia.Models.UiModels;

/// <summary>
/// Implemented by a document row that can be previewed.
/// </summary>
public interface IPreviewableDocument
{
    /// <summary>
    /// One public Id property satisfies both this and any other implemented interface's Id.
    /// </summary>
    int Id { get; set; }
    string FileName { get; set; }
    string FileType { get; set; }
}
