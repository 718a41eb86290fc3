/*
 * Holds the choices for exporting a start list per club. It has the same club list, sorted view,
 * region ticking and SelectAll behaviour as the club results dialog, with its own flags for birth
 * year, gender and reserves. ExportCommand hands this instance to the matching export service.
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

public class ExportClubStartListViewModel : ViewModelBase
{
    private Lazy<IExportService<ExportClubStartListViewModel>> ExportService { get; } = new();

    public ObservableCollection<string> Regions { get; } = new();

    public ObservableCollection<ClubItemViewModel> Clubs { get; } = new();

    public ExportClubStartListViewModel()
    {
        ClubsSource = new ListCollectionView(Clubs);
        // The sort by ShortName only affects what the view shows. Null names and null items sort
        // first instead of throwing.
        ClubsSource.CustomSort = Comparer<ClubItemViewModel>.Create((x, y) => string.Compare(x?.ShortName, y?.ShortName));
        ExportCommand = new RelayCommand(_ => ExportService.Value.ExportToFile(this));
    }

    public ListCollectionView ClubsSource { get; }

    public RelayCommand ExportCommand { get; }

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
    /// The region is stored first and then its clubs are ticked. Clubs already ticked in other
    /// regions stay ticked.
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

    public bool ExportBirthYear
    {
        get => GetValue<bool>(() => ExportBirthYear);
        set => SetValue(() => ExportBirthYear, value);
    }

    public bool ExportGender
    {
        get => GetValue<bool>(() => ExportGender);
        set => SetValue(() => ExportGender, value);
    }

    public bool ExportReserves
    {
        get => GetValue<bool>(() => ExportReserves);
        set => SetValue(() => ExportReserves, value);
    }

    private void CheckAllClubs(bool isChecked)
    {
        foreach (var club in Clubs) club.IsChecked = isChecked;
    }

    /// <summary>
    /// Returns early on a null or empty region. Otherwise it ticks only the clubs whose Region
    /// equals the given text exactly.
    /// </summary>
    private void CheckRegion(bool isChecked, string region)
    {
        if (string.IsNullOrEmpty(region)) return;
        foreach (var club in Clubs.Where(x => string.Equals(x.Region, region))) club.IsChecked = isChecked;
    }
}
