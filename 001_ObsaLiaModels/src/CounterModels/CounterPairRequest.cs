namespace ObsaLia.Models.CounterModels;

/// <summary>Posted when a device pairs with a branch. ReplaceToken is set when an existing
/// pairing is to be replaced.</summary>
public class CounterPairRequest
{
    public string DeviceName { get; set; } = "";
    public int BranchId { get; set; }
    public string? AppVersion { get; set; }
    /// <summary>
    /// Leave null for a new pairing.
    /// </summary>
    public string? ReplaceToken { get; set; }
}

public class CounterPairResult
{
    /// <summary>
    /// The credential the device sends on later calls. It is also what a later pairing passes as
    /// ReplaceToken.
    /// </summary>
    public string DeviceToken { get; set; } = "";
    public string BranchName { get; set; } = "";
}

/// <summary>Shown on the Counter device's login screen — company name, branch and the
/// users to pick from.</summary>
public class CounterDeviceInfo
{
    public string CompanyName { get; set; } = "";
    public string BranchName { get; set; } = "";
    public List<CounterPinUser> Users { get; set; } = [];
}

public class CounterPinUser
{
    public int UserId { get; set; }
    public string Name { get; set; } = "";
}

public class CounterSetPinRequest
{
    /// <summary>
    /// The account password is asked for before the PIN can be set.
    /// </summary>
    public string Password { get; set; } = "";
    public string Pin { get; set; } = "";
}
