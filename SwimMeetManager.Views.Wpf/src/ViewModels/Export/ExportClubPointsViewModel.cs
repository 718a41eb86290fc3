/*
 * Holds the choices for exporting club points: the ClubPoints rows, each with its own check box,
 * and six flags that pick which columns go out. ExportCommand hands this whole instance to the
 * export service, which reads the rows and flags from it, so the caller must fill ClubPoints
 * before the command runs.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Services.Export;
using ClubPointsItemViewModel = SwimMeetManager.Views.Wpf.ViewModels.Printing.ClubPointsViewModel.ClubPointsItemViewModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

/// <summary>
/// Options for exporting the checked club points to a spreadsheet; the columns are the ones of the
/// printed club points.
/// </summary>
public class ExportClubPointsViewModel : ViewModelBase
{
    /// <summary>
    /// The service is only reached through Value inside the command, so nothing is fetched until
    /// the first export.
    /// </summary>
    private Lazy<IExportService<ExportClubPointsViewModel>> ExportService { get; } = new();

    public ObservableCollection<ClubPointsItemViewModel> ClubPoints { get; } = new();

    public ExportClubPointsViewModel()
    {
        ExportCommand = new RelayCommand(_ => ExportService.Value.ExportToFile(this));
    }

    public RelayCommand ExportCommand { get; }

    public bool SelectAll
    {
        get => GetValue<bool>(() => SelectAll);
        set
        {
            SetValue(() => SelectAll, value);
            // Runs on every set, even when the value has not changed, and overwrites each row's
            // own choice; for example, setting it to false unchecks all rows.
            ClubPoints.ForEach(x => x.IsChecked = value);
        }
    }

    public bool ExportClubName
    {
        get => GetValue<bool>(() => ExportClubName);
        set => SetValue(() => ExportClubName, value);
    }

    public bool ExportFinaPoints
    {
        get => GetValue<bool>(() => ExportFinaPoints);
        set => SetValue(() => ExportFinaPoints, value);
    }

    public bool ExportPositionPoints
    {
        get => GetValue<bool>(() => ExportPositionPoints);
        set => SetValue(() => ExportPositionPoints, value);
    }

    public bool ExportEntryCount
    {
        get => GetValue<bool>(() => ExportEntryCount);
        set => SetValue(() => ExportEntryCount, value);
    }

    public bool ExportCompetitorsCount
    {
        get => GetValue<bool>(() => ExportCompetitorsCount);
        set => SetValue(() => ExportCompetitorsCount, value);
    }

    public bool ExportAverageAge
    {
        get => GetValue<bool>(() => ExportAverageAge);
        set => SetValue(() => ExportAverageAge, value);
    }
}
