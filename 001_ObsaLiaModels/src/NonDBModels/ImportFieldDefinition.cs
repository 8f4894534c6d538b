namespace ObsaLia.Models.NonDBModels
{
    /// <summary>نمایندهٔ یک ستون در قالب اکسل ایمپورت.</summary>
    public record ImportFieldDefinition(string Key, string Label, bool IsRequired = false);
}
