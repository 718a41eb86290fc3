using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Fills the about dialog with the program's version and the state of its licence.
/// </summary>
public class AboutMapper
{
    private readonly Settings settings = Repository.Resolve<Settings>();
    private readonly LicenseManager licenseManager = Repository.Resolve<LicenseManager>();

    /// <summary>
    /// Without a licence the expiration stays empty.
    /// </summary>
    public void InitAboutViewModel(AboutViewModel model)
    {
        model.ApplicationName = settings.ApplicationName;
        model.Version = settings.AssemblyVersion;
        model.LicenseName = licenseManager.LicenseName;
        model.LicenseId = licenseManager.LicenseId;
        model.LicenseExpiration = licenseManager.IsLicensed ? licenseManager.License.ValidTo.ToString("d. M. yyyy") : string.Empty;
    }
}
