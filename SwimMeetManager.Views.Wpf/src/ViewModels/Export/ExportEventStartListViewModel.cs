/*
 * Gathers the choices for exporting start lists: which events to include, and which columns and
 * layout flags to use. Events and Sessions are shown through two sorted views, with Events also
 * grouped by session name, while the underlying collections keep the order in which they were
 * filled. Each event carries its own check box; SelectAll and SelectedSession only set those check
 * boxes. ExportCommand passes this instance to the export service.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

/// <summary>
/// Options for exporting the entries of the checked events to a spreadsheet; the export service
/// reads the events and flags back from this instance.
/// </summary>
public class ExportEventStartListViewModel : ViewModelBase
{
    private Lazy<IExportService<ExportEventStartListViewModel>> ExportService { get; } = new();

    public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new();

    public ObservableCollection<EventItemViewModel> Events { get; } = new();

    public ExportEventStartListViewModel()
    {
        // The view wraps Events rather than copying it, so events added later still appear sorted
        // by Order and grouped by session name.
        EventsSource = new ListCollectionView(Events);
        EventsSource.CustomSort = Comparer<EventItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));
        EventsSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(EventItemViewModel.SessionName)));

        SessionsSource = new ListCollectionView(Sessions);
        SessionsSource.CustomSort = Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

        ExportCommand = new RelayCommand(_ => ExportService.Value.ExportToFile(this));
    }

    public RelayCommand ExportCommand { get; }

    public ListCollectionView SessionsSource { get; }

    public ListCollectionView EventsSource { get; }

    public bool SelectAll
    {
        get => GetValue<bool>(() => SelectAll);
        set
        {
            SetValue(() => SelectAll, value);
            // Every set rewrites all event check boxes and discards choices made one by one.
            Events.ForEach(x => x.IsChecked = value);
        }
    }

    public SessionsItemViewModel SelectedSession
    {
        get => GetValue<SessionsItemViewModel>(() => SelectedSession);
        set
        {
            SetValue(() => SelectedSession, value);
            // Picking a session only adds to the selection: it checks that session's events and
            // never unchecks others, so choosing session A and then session B leaves the events of
            // both checked. A null session, or one whose Id is the default value, checks nothing.
            if (value != null && value.Id != default)
                Events.Where(x => x.SessionId == value.Id).ForEach(x => x.IsChecked = true);
        }
    }

    public bool OneTab
    {
        get => GetValue<bool>(() => OneTab);
        set => SetValue(() => OneTab, value);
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

    public bool ExportEntryTime
    {
        get => GetValue<bool>(() => ExportEntryTime);
        set => SetValue(() => ExportEntryTime, value);
    }

    public bool ExportAccepted
    {
        get => GetValue<bool>(() => ExportAccepted);
        set => SetValue(() => ExportAccepted, value);
    }

    public bool ExportCategory
    {
        get => GetValue<bool>(() => ExportCategory);
        set => SetValue(() => ExportCategory, value);
    }

    public bool ExportHeatLane
    {
        get => GetValue<bool>(() => ExportHeatLane);
        set => SetValue(() => ExportHeatLane, value);
    }

    public bool ExportReserves
    {
        get => GetValue<bool>(() => ExportReserves);
        set => SetValue(() => ExportReserves, value);
    }
}
