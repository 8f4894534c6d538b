using System;

namespace ObsaLia.Models.CommonModels;

/// <summary>
/// A reusable line description for document/voucher details. UseCount and LastUsedAt record
/// how often and how recently the text was used.
/// </summary>
public class SavedDescription
{
    public int Id { get; set; }
    public string Text { get; set; } = "";
    /// <summary>
    /// Raised each time the text is reused. Together with LastUsedAt it can rank suggestions.
    /// </summary>
    public int UseCount { get; set; }
    public DateTime? LastUsedAt { get; set; }
    public int? UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }
}
