/*
 * Moves the general application options between the stored settings and the settings view model,
 * in both directions. MapFromSettings fills the model and also lists the available localizations.
 * MapToSettings writes the edited values back. Some options are stored as one value and shown as
 * two. A backup interval or count of zero stands for "off". On saving, the switches in the model
 * decide whether the numbers are kept or zeroed.
 */
using System.Linq;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

public class SettingsMapper
{
    public void MapFromSettings(SettingsViewModel model, DataModel.Settings settings, string competitionFilePath)
    {
        model.ConfigurationFolder = ConvfigurationService.Value.AppDataPath;
        model.CompetitionPath = competitionFilePath;
        model.BackupInterval = settings.App.BackupInterval;
        // Backups count as enabled only for a positive interval, so a stored 0 shows as switched
        // off.
        model.IsBackupEnabled = settings.App.BackupInterval > 0;
        model.IsRecycleEnabled = settings.App.BackupCount > 0;
        model.RecycleCount = settings.App.BackupCount;
        model.SelectAllEventCategories = settings.App.SelectAllCategories;
        model.MoveCursorToNextHeat = settings.App.MoveCursorToNextHeat;
        // Only AlwaysAsk shows as enabled. Any other stored option shows as disabled and is saved
        // back as Never.
        model.UpdateEnabled = settings.App.UpdateOption == DataModel.UpdateOption.AlwaysAsk;
        model.KeepHeatNumbers = settings.App.KeepHeatNumbers;
        // A missing value shows as false.
        model.ShowWebNews = settings.App.ShowWebNews.GetValueOrDefault();
        model.PreviewPlaceholders = !settings.App.DisablePreviewPlaceholders;
        // An empty or whitespace URL falls back to the fixed records export address. Saving
        // applies the same default.
        model.RecordsUrl = string.IsNullOrWhiteSpace(settings.App.OnlineRecordsUrl) ? "https://vysledky.czechswimming.cz/cz.zma.peldetro.portal.rest/api/public/export-record" : settings.App.OnlineRecordsUrl;
        model.IsAutoXmlExportEnabled = settings.App.AutoXmlExportSettings.Enabled;
        model.AutoXmlExportFilePath = settings.App.AutoXmlExportSettings.FilePath ?? string.Empty;

        // Items are appended to the existing list, not replacing it.
        foreach (var localization in localizationManager.Localizations.Values)
        {
            model.Localizations.Add(new SettingsViewModel.LocalizationItem(localization.Code, localization.Name));
        }
        // If the stored code is not listed, the first localization is used. With no localizations
        // at all, the model's selection is left unchanged.
        var localizationItem = model.Localizations.FirstOrDefault(x => x.Code == settings.App.Localization) ?? model.Localizations.FirstOrDefault();
        if (localizationItem != null)
            model.Localization = localizationItem;
    }

    public void MapToSettings(SettingsViewModel model, DataModel.Settings settings)
    {
        // The interval and count are zeroed when backups are off. For example, with backups
        // unchecked and RecycleCount 5, the stored BackupCount is 0.
        settings.App.BackupInterval = model.IsBackupEnabled ? model.BackupInterval : 0;
        settings.App.BackupCount = model.IsBackupEnabled && model.IsRecycleEnabled ? model.RecycleCount : 0;
        settings.App.SelectAllCategories = model.SelectAllEventCategories;
        settings.App.MoveCursorToNextHeat = model.MoveCursorToNextHeat;
        settings.App.UpdateOption = model.UpdateEnabled ? DataModel.UpdateOption.AlwaysAsk : DataModel.UpdateOption.Never;
        // With nothing selected, the previously stored localization code is kept.
        settings.App.Localization = model.Localization?.Code ?? settings.App.Localization;
        settings.App.KeepHeatNumbers = model.KeepHeatNumbers;
        settings.App.ShowWebNews = model.ShowWebNews;
        settings.App.DisablePreviewPlaceholders = !model.PreviewPlaceholders;
        settings.App.OnlineRecordsUrl = string.IsNullOrWhiteSpace(model.RecordsUrl) ? "https://vysledky.czechswimming.cz/cz.zma.peldetro.portal.rest/api/public/export-record" : model.RecordsUrl;
        settings.App.AutoXmlExportSettings.Enabled = model.IsAutoXmlExportEnabled;
        settings.App.AutoXmlExportSettings.FilePath = model.AutoXmlExportFilePath ?? string.Empty;
    }

    public Core.Data.Lazy<ConfigurationService> ConvfigurationService { get; } = new();

    /// <summary>
    /// Resolved once, when the mapper is constructed.
    /// </summary>
    private readonly ILocalizationManager localizationManager = Repository.Resolve<ILocalizationManager>();
}
