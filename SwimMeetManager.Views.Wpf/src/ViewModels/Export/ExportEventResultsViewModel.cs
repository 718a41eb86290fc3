/*
 * Gathers the settings for a file export of event results. This covers which events to include,
 * picked one by one, by session or all at once, plus column flags, grouping and bookmark choices.
 * PrintSettingsType decides whether the detailed flags can be edited, because IsEnabled is only
 * true for the Custom setting. ExportCommand passes the whole view model to the export service,
 * which reads the selections and flags. Sessions and Events are filled by the caller, and the two
 * ListCollectionViews only sort and group them for display.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

public class ExportEventResultsViewModel : ViewModelBase
{
    private Lazy<IExportService<ExportEventResultsViewModel>> ExportService { get; } = new();

    public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new();

    public ObservableCollection<EventItemViewModel> Events { get; } = new();

    public ExportEventResultsViewModel()
    {
        EventsSource = new ListCollectionView(Events);
        // Events are ordered by Order, and the grouping uses SessionName. So two sessions with the
        // same name share one group in the view even if their Ids differ.
        EventsSource.CustomSort = Comparer<EventItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));
        EventsSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(EventItemViewModel.SessionName)));

        SessionsSource = new ListCollectionView(Sessions);
        SessionsSource.CustomSort = Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

        // The export service is reached through Value only when the command fires, so building the
        // dialog does not touch it.
        ExportCommand = new RelayCommand(_ => ExportService.Value.ExportToFile(this));
    }

    public RelayCommand ExportCommand { get; }

    public ListCollectionView SessionsSource { get; }

    public ListCollectionView EventsSource { get; }

    /// <summary>
    /// Each assignment recomputes IsEnabled. Custom enables the detailed options and any other
    /// value disables them, but the flag values themselves are kept.
    /// </summary>
    public PrintSettingsType PrintSettingsType
    {
        get => GetValue<PrintSettingsType>(() => PrintSettingsType);
        set
        {
            SetValue(() => PrintSettingsType, value);
            IsEnabled = value == PrintSettingsType.Custom;
        }
    }

    /// <summary>
    /// Setting this to true or false overwrites the tick on every event, including ones set through
    /// a session choice.
    /// </summary>
    public bool SelectAll
    {
        get => GetValue<bool>(() => SelectAll);
        set
        {
            SetValue(() => SelectAll, value);
            CheckAllEvents(value);
        }
    }

    /// <summary>
    /// Picking a session ticks its events and leaves the others as they were. Choosing two sessions
    /// one after the other ticks both sets.
    /// </summary>
    public SessionsItemViewModel SelectedSession
    {
        get => GetValue<SessionsItemViewModel>(() => SelectedSession);
        set
        {
            SetValue(() => SelectedSession, value);
            CheckSession(value, true);
        }
    }

    /// <summary>
    /// The view binds to this flag to enable the custom options. It is only set by the
    /// PrintSettingsType setter.
    /// </summary>
    public bool IsEnabled
    {
        get => GetValue<bool>(() => IsEnabled);
        set => SetValue(() => IsEnabled, value);
    }

    public bool OneBookmark
    {
        get => GetValue<bool>(() => OneBookmark);
        set => SetValue(() => OneBookmark, value);
    }

    public bool ExportBirthYear
    {
        get => GetValue<bool>(() => ExportBirthYear);
        set => SetValue(() => ExportBirthYear, value);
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

    public bool ExportResultClass
    {
        get => GetValue<bool>(() => ExportResultClass);
        set => SetValue(() => ExportResultClass, value);
    }

    public bool ExportPositionPoints
    {
        get => GetValue<bool>(() => ExportPositionPoints);
        set => SetValue(() => ExportPositionPoints, value);
    }

    public bool ExportDelay
    {
        get => GetValue<bool>(() => ExportDelay);
        set => SetValue(() => ExportDelay, value);
    }

    public bool ExportHeatLane
    {
        get => GetValue<bool>(() => ExportHeatLane);
        set => SetValue(() => ExportHeatLane, value);
    }

    public bool ExportCategory
    {
        get => GetValue<bool>(() => ExportCategory);
        set => SetValue(() => ExportCategory, value);
    }

    public bool ExportDisqualification
    {
        get => GetValue<bool>(() => ExportDisqualification);
        set => SetValue(() => ExportDisqualification, value);
    }

    public bool ExportSplits
    {
        get => GetValue<bool>(() => ExportSplits);
        set => SetValue(() => ExportSplits, value);
    }

    public bool ExportSplitPosition
    {
        get => GetValue<bool>(() => ExportSplitPosition);
        set => SetValue(() => ExportSplitPosition, value);
    }

    public ResultsGrouping ResultsGrouping
    {
        get => GetValue<ResultsGrouping>(() => ResultsGrouping);
        set => SetValue(() => ResultsGrouping, value);
    }

    /// <summary>
    /// ForEach comes from the Core extensions and runs over every item in Events.
    /// </summary>
    private void CheckAllEvents(bool value)
    {
        Events.ForEach(x => x.IsChecked = value);
    }

    private void CheckSession(SessionsItemViewModel session, bool value)
    {
        // A null session or one with a default Id is ignored. Matching is by SessionId, not by
        // name.
        if (session == null || session.Id == default) return;
        Events.Where(x => x.SessionId == session.Id).ForEach(x => x.IsChecked = value);
    }
}
