/*
 * Holds one club's id, short name, name, country and region for display in a list, plus a
 * checkable flag that is change-notified so a bound check box stays in sync.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    public class ClubItemViewModel : ListItemBase<ClubItemViewModel>
    {
        private bool isChecked;
        public ClubItemViewModel(long id, string shortName, string name, string country, string region)
        {
            Id = id;
            ShortName = shortName;
            Name = name;
            Country = country;
            Region = region;
        }
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                // The notification is raised on every assignment, even when the value does not
                // change.
                isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }
        public long Id { get; }
        public string ShortName { get; }
        public string Name { get; }
        public string Country { get; }
        public string Region { get; }
        /// <summary>
        /// Only Id is compared, so two items for the same club with different names, country or
        /// region still count as equal.
        /// </summary>
        protected override bool Equals(ClubItemViewModel obj)
        {
            return obj.Id == Id;
        }
    }
}
