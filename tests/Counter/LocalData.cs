using System.Runtime.CompilerServices;

namespace ObsaLia.Tests.Counter;

internal static class LocalData
{
    /// <summary>
    /// The counter keeps settings.json and its temp files under the user's local application data;
    /// the tests point that at a folder of their own (XDG_DATA_HOME on Linux).
    /// </summary>
    public static readonly string Folder = Path.Combine(Path.GetTempPath(), "fiscal-counter-tests-" + Environment.ProcessId);

    [ModuleInitializer]
    internal static void Redirect()
    {
        // A folder that doesn't exist reads as no folder at all.
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
    }
}
