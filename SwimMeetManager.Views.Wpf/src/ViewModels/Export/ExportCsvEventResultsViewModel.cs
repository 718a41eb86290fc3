/*
 * Collects the sessions and events to include in a CSV export of event results. Events are shown
 * sorted and grouped by session, and picking a session or toggling SelectAll ticks events in bulk.
 * Unlike the other export dialogs, the export work is not resolved here but is supplied from
 * outside through ExportAction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export;

public class ExportCsvEventResultsViewModel : ViewModelBase
{
    public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new();

    public ObservableCollection<EventItemViewModel> Events { get; } = new();

    public ExportCsvEventResultsViewModel()
    {
        EventsSource = new ListCollectionView(Events);
        // Events sort by their Order value and are grouped under their SessionName. An event whose
        // session is not in Sessions still gets its own group.
        EventsSource.CustomSort = Comparer<EventItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));
        EventsSource.GroupDescriptions.Add(new PropertyGroupDescription(nameof(EventItemViewModel.SessionName)));

        SessionsSource = new ListCollectionView(Sessions);
        SessionsSource.CustomSort = Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

        // ExportAction must be assigned before the command runs, because the command awaits
        // whatever delegate is set at that moment.
        ExportCommand = new RelayCommand(async _ => await ExportAction.Invoke(this));
    }

    public Func<ExportCsvEventResultsViewModel, Task> ExportAction { get; set; }

    public RelayCommand ExportCommand { get; }

    public ListCollectionView SessionsSource { get; }

    public ListCollectionView EventsSource { get; }

    public SessionsItemViewModel SelectedSession
    {
        get => GetValue<SessionsItemViewModel>(() => SelectedSession);
        set
        {
            SetValue(() => SelectedSession, value);
            CheckSession(value, true);
        }
    }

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
    /// This dialog always counts as valid, so the export does not depend on the current selection.
    /// </summary>
    public override bool IsValid => true;

    private void CheckAllEvents(bool value)
    {
        Events.ForEach(x => x.IsChecked = value);
    }

    private void CheckSession(SessionsItemViewModel session, bool value)
    {
        // A session with a default Id counts as no choice, so placeholder entries tick nothing.
        // Otherwise every event with that SessionId is ticked.
        if (session == null || session.Id == default) return;
        Events.Where(x => x.SessionId == session.Id).ForEach(x => x.IsChecked = value);
    }
}
