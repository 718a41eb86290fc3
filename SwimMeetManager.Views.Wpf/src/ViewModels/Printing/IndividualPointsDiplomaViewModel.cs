/*
 * Holds print options for individual points diplomas: a list of people with their check state, an
 * unsorted and ungrouped view of it for binding, and a SelectAll switch that sets every item's
 * IsChecked.
 */
using System.Collections.ObjectModel;
using SwimMeetManager.Core.Extensions;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class IndividualPointsDiplomaViewModel : PrintViewModel
	{
		public ObservableCollection<IndividualPointsItemViewModel> IndividualPoints { get; } = new ObservableCollection<IndividualPointsItemViewModel>();

		public IndividualPointsDiplomaViewModel()
		{
			// No sort is set, so the view shows items in insertion order.
			IndividualPointsSource = new System.Windows.Data.ListCollectionView(IndividualPoints);
		}

		public System.Windows.Data.ListCollectionView IndividualPointsSource { get;  }


		public bool SelectAll
		{
			get => GetValue(() => SelectAll);

			set
			{
				SetValue(() => SelectAll, value);
				SelectAllPoints(value);
			}
		}

		void SelectAllPoints(bool isChecked)
		{
			IndividualPoints.ForEach(x => x.IsChecked = isChecked);
		}
	}
}
