/*
 * Represents one selectable category row. Its identity and display values are fixed in the
 * constructor, and only Checked can change. Each assignment to Checked raises a change
 * notification, even when the value is unchanged.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class CategoryItemViewModel : ListItemBase<CategoryItemViewModel>
    {
        private bool @checked;

        public CategoryItemViewModel(long id, string shortName, string name, Gender gender, string limit, string region)
        {
            Id = id;
            ShortName = shortName;
            Name = name;
            Gender = gender;
            Limit = limit;
            Region = region;
        }

        public long Id { get; }

        public string ShortName { get; }

        public string Name { get; }

        public Gender Gender { get; }

        public string Limit { get; }

        public string Region { get; }

        public bool Checked
        {
            get => @checked;
            set
            {
                @checked = value;
                NotifyPropertyChanged(nameof(Checked));
            }
        }

        /// <summary>
        /// Equality rests on Id alone, so two rows that share an Id but differ in name or gender
        /// compare equal.
        /// </summary>
        protected override bool Equals(CategoryItemViewModel obj)
        {
            return Id == obj.Id;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
