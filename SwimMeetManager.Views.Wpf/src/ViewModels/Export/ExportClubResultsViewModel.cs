/*
 * Holds the options for exporting results club by club: a list of clubs to tick, regions that tick
 * clubs in bulk, and flags for which columns and bookmarks go into the file. The view binds to
 * ClubsSource, and the Regions and Clubs collections are filled from outside. Setting SelectAll or
 * SelectedRegion changes the IsChecked flags of the club items directly. ExportCommand passes the
 * whole view model to the export service, which reads these properties when the file is written.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

public class ExportClubResultsViewModel : ViewModelBase
{
    /// <summary>
    /// The service is only read through Value inside the export command, so nothing is resolved
    /// while the dialog is being built.
    /// </summary>
    private Lazy<IExportService<ExportClubResultsViewModel>> ExportService { get; } = new();

    public ObservableCollection<string> Regions { get; } = new();

    public ObservableCollection<ClubItemViewModel> Clubs { get; } = new();

    public ExportClubResultsViewModel()
    {
        // The view wraps Clubs, so any club added to the collection appears in the sorted list
        // without refreshing by hand.
        ClubsSource = new ListCollectionView(Clubs);
        // Sorting happens only in the view, and Clubs keeps its insertion order. string.Compare
        // puts a null ShortName before any text, and the null-conditional access copes with a null
        // item.
        ClubsSource.CustomSort = Comparer<ClubItemViewModel>.Create((x, y) => string.Compare(x?.ShortName, y?.ShortName));
        ExportCommand = new RelayCommand(_ => ExportService.Value.ExportToFile(this));
    }

    public ListCollectionView ClubsSource { get; }

    public RelayCommand ExportCommand { get; }

    /// <summary>
    /// The value is stored first and then pushed onto every club, so false unticks all clubs,
    /// including ones ticked through a region.
    /// </summary>
    public bool SelectAll
    {
        get => GetValue<bool>(() => SelectAll);
        set
        {
            SetValue(() => SelectAll, value);
            CheckAllClubs(value);
        }
    }

    /// <summary>
    /// Choosing a region only adds ticks and never clears them. Choosing region A and then region B
    /// leaves the clubs of both regions ticked.
    /// </summary>
    public string SelectedRegion
    {
        get => GetValue<string>(() => SelectedRegion);
        set
        {
            SetValue(() => SelectedRegion, value);
            CheckRegion(true, value);
        }
    }

    public bool SeparateBookmarks
    {
        get => GetValue<bool>(() => SeparateBookmarks);
        set => SetValue(() => SeparateBookmarks, value);
    }

    public bool ExportBirthYear
    {
        get => GetValue<bool>(() => ExportBirthYear);
        set => SetValue(() => ExportBirthYear, value);
    }

    public bool ExportEntryTime
    {
        get => GetValue<bool>(() => ExportEntryTime);
        set => SetValue(() => ExportEntryTime, value);
    }

    public bool ExportHeatLane
    {
        get => GetValue<bool>(() => ExportHeatLane);
        set => SetValue(() => ExportHeatLane, value);
    }

    public bool ExportFinaPoints
    {
        get => GetValue<bool>(() => ExportFinaPoints);
        set => SetValue(() => ExportFinaPoints, value);
    }

    public bool ExportMastersPoints
    {
        get => GetValue<bool>(() => ExportMastersPoints);
        set => SetValue(() => ExportMastersPoints, value);
    }

    public bool ExportPosition
    {
        get => GetValue<bool>(() => ExportPosition);
        set => SetValue(() => ExportPosition, value);
    }

    public bool ExportTimeIncrease
    {
        get => GetValue<bool>(() => ExportTimeIncrease);
        set => SetValue(() => ExportTimeIncrease, value);
    }

    public bool ExportRelays
    {
        get => GetValue<bool>(() => ExportRelays);
        set => SetValue(() => ExportRelays, value);
    }

    public FinalPosition PositionType
    {
        get => GetValue<FinalPosition>(() => PositionType);
        set => SetValue(() => PositionType, value);
    }

    private void CheckAllClubs(bool isChecked)
    {
        foreach (var club in Clubs) club.IsChecked = isChecked;
    }

    /// <summary>
    /// A null or empty region changes nothing. The match is exact and case-sensitive, so "north"
    /// does not select clubs whose Region is "North".
    /// </summary>
    private void CheckRegion(bool isChecked, string region)
    {
        if (string.IsNullOrEmpty(region)) return;
        foreach (var club in Clubs.Where(x => string.Equals(x.Region, region))) club.IsChecked = isChecked;
    }
}
