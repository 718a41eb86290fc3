// Stand-in for Syncfusion's licensing (Syncfusion.Licensing): the program registers its key at
// start. The stand-in takes the key and does nothing with it; it makes and checks none.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    public static void RegisterLicense(string licenseKey)
    {
    }
}
