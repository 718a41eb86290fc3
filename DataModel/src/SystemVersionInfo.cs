namespace DataModel;

/// <summary>
/// The operating system the program runs on. Windows older than 8 (version 6.2) is not supported;
/// other platforms run the program under Mono.
/// </summary>
public class SystemVersionInfo
{
    public string VersionString => Environment.OSVersion.VersionString;

    public bool IsSupported => Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version >= new Version(6, 2);
}
