/*
 * Holds the print options for event results: the sessions and events to choose, which events are
 * checked, a settings preset, many per-column flags, a grouping mode and a splits distance. The
 * two collections are wrapped in views sorted by Order, with events grouped by session name.
 * SelectAll and SelectedSession write check state onto the event items, and picking a preset
 * through Settings turns CustomSettingsEnabled on or off; no code here changes the print flags
 * themselves.
 */
using SwimMeetManager.Views.Wpf.Enums;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class EventResultsViewModel : PrintViewModel
   {
		public ObservableCollection<SessionsItemViewModel> Sessions { get; } = new ObservableCollection<SessionsItemViewModel>();

		public ObservableCollection<EventItemViewModel> Events { get; } = new ObservableCollection<EventItemViewModel>();
		  
		public EventResultsViewModel()
		{
			SessionsSource = new System.Windows.Data.ListCollectionView(Sessions);
			SessionsSource.CustomSort = System.Collections.Generic.Comparer<SessionsItemViewModel>.Create((x, y) => x.Order.CompareTo(y.Order));

			EventsSource = new System.Windows.Data.ListCollectionView(Events);
			// Events with the same session name fall into one group; the name string, not
			// SessionId, decides which group an event joins.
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
				// The value is stored before the events are updated, so SelectAll keeps the
				// request even when no events exist yet.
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


		public PrintSettingType Settings
		{
			get => GetValue(() => Settings);
			set
			{
				// CustomSettingsEnabled is derived here: Custom gives true and every other preset
				// gives false. A value set directly on CustomSettingsEnabled is overwritten by the
				// next Settings assignment.
				SetValue(() => Settings, value);
				CustomSettingsEnabled = value == PrintSettingType.Custom;
			}
		}


		public bool SeparatePages
		{
			get => GetValue(() => SeparatePages);
			set => SetValue(() => SeparatePages, value);
		}


		public bool PrintRecords
		{
			get => GetValue(() => PrintRecords);
			set => SetValue(() => PrintRecords, value);
		}


		public bool PrintBirthYear
		{
			get => GetValue(() => PrintBirthYear);
			set => SetValue(() => PrintBirthYear, value);
		}


		public bool PrintFinaPoints
		{
			get => GetValue(() => PrintFinaPoints);
			set => SetValue(() => PrintFinaPoints, value);
		}

		public bool PrintMastersPoints
		{
			get => GetValue(() => PrintMastersPoints);
			set => SetValue(() => PrintMastersPoints, value);
		}


		public bool PrintResultClass
		{
			get => GetValue(() => PrintResultClass);
			set => SetValue(() => PrintResultClass, value);
		}


		public bool PrintPositionPoints
		{
			get => GetValue(() => PrintPositionPoints);
			set => SetValue(() => PrintPositionPoints, value);
		}


		public bool PrintDelay
		{
			get => GetValue(() => PrintDelay);
			set => SetValue(() => PrintDelay, value);
		}


		public bool PrintHeat
		{
			get => GetValue(() => PrintHeat);
			set => SetValue(() => PrintHeat, value);
		}


		public bool PrintCategory
		{
			get => GetValue(() => PrintCategory);
			set => SetValue(() => PrintCategory, value);
		}


		public bool PrintDisqualificationReason
		{
			get => GetValue(() => PrintDisqualificationReason);
			set => SetValue(() => PrintDisqualificationReason, value);
		}


		public bool PrintSplits
		{
			get => GetValue(() => PrintSplits);
			set => SetValue(() => PrintSplits, value);
		}


		public bool PrintSplitPosition
		{
			get => GetValue(() => PrintSplitPosition);
			set => SetValue(() => PrintSplitPosition, value);
		}


		public ResultsGrouping ResultsGrouping
		{
			get => GetValue(() => ResultsGrouping);
			set => SetValue(() => ResultsGrouping, value);
		}


		/// <summary>
		/// Stored as given with no range check here; zero or negative values are kept.
		/// </summary>
		public int SplitsDistance
		{
			get => GetValue(() => SplitsDistance);
			set => SetValue(() => SplitsDistance, value);
		}


		/// <summary>
		/// Normally follows Settings rather than being set on its own.
		/// </summary>
		public bool CustomSettingsEnabled
		{
			get => GetValue(() => CustomSettingsEnabled);
			set => SetValue(() => CustomSettingsEnabled, value);
		}


		void OnSelectAll(bool isChecked)
		{
			Events.ForEach(x => x.IsChecked = isChecked);
		}

		/// <summary>
		/// Only checks; within this class SelectedSession always passes true, so nothing here
		/// unchecks a single session's events.
		/// </summary>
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
