namespace ObsaLia.Models.CommonModels;

/// <summary>
/// A country's intermediate administrative level — a state or province — owned by a country.
/// </summary>
public class Region
{
    public int Id { get; set; }
    /// <summary>
    /// The country that owns this region.
    /// </summary>
    public int CountryId { get; set; }
    public string Name { get; set; }
    public string RegionalName { get; set; }
    /// <summary>
    /// Kept alongside Name so the region can be matched by a standard code rather than by text.
    /// </summary>
    public string SubdivisionCode { get; set; }
}
