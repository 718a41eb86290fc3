/*
 * Holds the print options for an event entries list: the sessions and events to choose from, which
 * events are checked, and flags for which columns to print. The constructor wraps both collections
 * in sorted views, with events also grouped by session name, so the screen binds to the views
 * while code fills Sessions and Events. Setting SelectAll or SelectedSession writes check state
 * onto the event items; the print flags are only stored.
 */
using SwimMeetManager.Views.Wpf.Enums;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class EventEntriesViewModel : PrintViewModel
	{
		public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new ObservableCollection<SessionsItemViewModel>();

		public ObservableCollection<EventItemViewModel> Events { get; } = new ObservableCollection<EventItemViewModel>();
		  
		public EventEntriesViewModel()
		{
			// Each view sorts by Order ascending, so orders 3, 1, 2 show as 1, 2, 3; the
			// underlying collections keep their insertion order.
			SessionsSource = new System.Windows.Data.ListCollectionView(Sessions);
			SessionsSource.CustomSort = System.Collections.Generic.Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

			EventsSource = new System.Windows.Data.ListCollectionView(Events);
			EventsSource.CustomSort = System.Collections.Generic.Comparer<EventItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

			// Grouping names the property as a string, so renaming SessionName on the event item
			// breaks the grouping without a compile error.
			EventsSource.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("SessionName"));
		}

		public System.Windows.Data.ListCollectionView SessionsSource { get; }

		public System.Windows.Data.ListCollectionView EventsSource { get; }


		public bool SelectAll
		{
			get => GetValue(() => SelectAll);

			set
			{
				SetValue(() => SelectAll, value);
				OnSelectAll(value);
			}
		}


		public SessionsItemViewModel SelectedSession
		{
			get => GetValue(() => SelectedSession);
			set
			{
				// Choosing a session only checks its events; events already checked in other
				// sessions stay checked.
				SetValue(() => SelectedSession, value);
				OnSelectSession(value, true);
			}
		}


		public bool SeparatePages
		{
			get => GetValue(() => SeparatePages);
			set => SetValue(() => SeparatePages, value);
		}


		public bool PrintBirthYear
		{
			get => GetValue(() => PrintBirthYear);
			set => SetValue(() => PrintBirthYear, value);
		}


		public bool PrintEntryTime
		{
			get => GetValue(() => PrintEntryTime);
			set => SetValue(() => PrintEntryTime, value);
		}


		public bool PrintAccepted
		{
			get => GetValue(() => PrintAccepted);
			set => SetValue(() => PrintAccepted, value);
		}


		public bool PrintCategory
		{
			get => GetValue(() => PrintCategory);
			set => SetValue(() => PrintCategory, value);
		}


		public bool PrintHeat
		{
			get => GetValue(() => PrintHeat);
			set => SetValue(() => PrintHeat, value);
		}


		void OnSelectAll(bool isChecked)
		{
			Events.ForEach(x => x.IsChecked = isChecked);
		}

		void OnSelectSession(SessionsItemViewModel session, bool isChecked)
		{
			if (session == null || session.Id == 0)
			{
				return;
			}
			Events.Where(x => x.SessionId == session.Id).ForEach(x => x.IsChecked = isChecked);
		}
	}
}
