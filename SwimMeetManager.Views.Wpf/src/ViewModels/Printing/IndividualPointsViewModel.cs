/*
 * Holds print options for an individual points list: the people to print with their check state, a
 * view in insertion order for binding, a page title, a column layout, and flags for page breaks
 * and printing events. SelectAll sets IsChecked on every item; the other options are only stored.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Core.Extensions;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class IndividualPointsViewModel : PrintViewModel
	{
		public ObservableCollection<IndividualPointsItemViewModel> IndividualPoints { get; } = new ObservableCollection<IndividualPointsItemViewModel>();

		public IndividualPointsViewModel()
		{
			IndividualPointsSource = new System.Windows.Data.ListCollectionView(IndividualPoints);
		}

		public System.Windows.Data.ListCollectionView IndividualPointsSource { get; }


		public bool SelectAll
		{
			get => GetValue(() => SelectAll);

			set
			{
				// The value is stored first and then pushed to every item, so true checks all of
				// them and false unchecks them all.
				SetValue(() => SelectAll, value);
				SelectAllPoints(value);
			}
		}


		public string PageTitle
		{
			get => GetValue(() => PageTitle);
			set => SetValue(() => PageTitle, value);
		}


		public bool SeparatePages
		{
			get => GetValue(() => SeparatePages);
			set => SetValue(() => SeparatePages, value);
		}


		public bool PrintEvents
		{
			get => GetValue(() => PrintEvents);
			set => SetValue(() => PrintEvents, value);
		}


		public ColumnsType Columns
		{
			get => GetValue(() => Columns);
			set => SetValue(() => Columns, value);
		}

		void SelectAllPoints(bool isChecked)
		{
			IndividualPoints.ForEach(x => x.IsChecked = isChecked);
		}
	}
}
