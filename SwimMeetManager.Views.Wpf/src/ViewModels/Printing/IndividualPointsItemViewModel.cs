/*
 * One person in an individual points list: a fixed Id, gender and name, plus a check flag that
 * sends a change notice on every set.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
	public class IndividualPointsItemViewModel : ListItemBase<IndividualPointsItemViewModel>
	{
		bool isChecked;

		public IndividualPointsItemViewModel(long id, Gender gender, string name) 
		{
			Id = id;
			Gender = gender;
			Name = name;
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				NotifyPropertyChanged("IsChecked");
			}
		}

		public long Id { get; }

		public Gender Gender { get; }
		
		public string Name { get; }

		/// <summary>
		/// Equality is by Id alone; two items with the same Id but different names compare equal.
		/// </summary>
		protected override bool Equals(IndividualPointsItemViewModel obj)
		{
			return obj.Id == Id;
		}
	}
}
