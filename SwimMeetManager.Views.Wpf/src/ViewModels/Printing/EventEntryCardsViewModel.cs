/*
 * Holds the print options for event entry cards: sessions and events to pick from, per-event check
 * state, a card order, a column layout, and flags for page breaks and card bounds. Views sorted by
 * Order wrap the two collections for binding, with events grouped by session name. SelectAll and
 * SelectedSession write IsChecked onto the event items; the other settings are only stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class EventEntryCardsViewModel : PrintViewModel
   {
		/// <summary>
		/// Card order choices; each member carries an explicit number from 1 to 3.
		/// </summary>
		public enum EntryCardSort
		{
			SortByEventHeatLane = 1,
			SortByLaneEventHeat = 2,
			AthleteName = 3
		}

		public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new ObservableCollection<SessionsItemViewModel>();

		public ObservableCollection<EventItemViewModel> Events { get; } = new ObservableCollection<EventItemViewModel>();
		  
		public EventEntryCardsViewModel()
		{
			SessionsSource = new System.Windows.Data.ListCollectionView(Sessions);
			SessionsSource.CustomSort = System.Collections.Generic.Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

			EventsSource = new System.Windows.Data.ListCollectionView(Events);
			EventsSource.CustomSort = System.Collections.Generic.Comparer<EventItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

			EventsSource.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("SessionName"));
		}

		public System.Windows.Data.ListCollectionView SessionsSource { get; }

		public System.Windows.Data.ListCollectionView EventsSource { get; }


		public bool SelectAll
		{
			get => GetValue(() => SelectAll);

			set
			{
				// The value is stored and then applied to every event, so setting false unchecks
				// them all, even if SelectAll was already false.
				SetValue(() => SelectAll, value);
				OnSelectAll(value);
			}
		}


		public SessionsItemViewModel SelectedSession
		{
			get => GetValue(() => SelectedSession);
			set
			{
				SetValue(() => SelectedSession, value);
				OnSelectSession(value, true);
			}
		}


		public bool SeparatePages
		{
			get => GetValue(() => SeparatePages);
			set => SetValue(() => SeparatePages, value);
		}


		public bool PrintBounds
		{
			get => GetValue(() => PrintBounds);
			set => SetValue(() => PrintBounds, value);
		}


		public EntryCardSort SortBy
		{
			get => GetValue(() => SortBy);
			set => SetValue(() => SortBy, value);
		}


		public ColumnsType Columns
		{
			get => GetValue(() => Columns);
			set => SetValue(() => Columns, value);
		}

		void OnSelectAll(bool isChecked)
		{
			Events.ForEach(x => x.IsChecked = isChecked);
		}

		void OnSelectSession(SessionsItemViewModel session, bool isChecked)
		{
			// A null session or one with Id 0 returns early and leaves every event unchanged.
			if (session == null || session.Id == 0)
			{
				return;
			}
			Events.Where(x => x.SessionId == session.Id).ForEach(x => x.IsChecked = isChecked);
		}
   }
}
