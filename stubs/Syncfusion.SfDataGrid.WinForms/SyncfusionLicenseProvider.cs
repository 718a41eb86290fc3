// Stand-in for Syncfusion's licensing (Syncfusion.Licensing): the program registers its key at
// start. The stand-in only keeps the key it is given; it makes and checks none.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    /// <summary>
    /// The key last registered, as given.
    /// </summary>
    public static string? LicenseKey { get; private set; }

    public static void RegisterLicense(string licenseKey)
    {
        LicenseKey = licenseKey;
    }
}
