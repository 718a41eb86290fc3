/*
 * Holds the values of an age category for an editing dialog. Each property raises change
 * notification through ViewModelBase. ShortName and Name are required, and the remaining
 * properties take any value, with no checks between them in this class.
 */
using System.ComponentModel.DataAnnotations;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    /// <summary>
    /// Editing form for an age category: the birth years or total ages it takes, and how its
    /// results are sorted and printed.
    /// </summary>
    public class CategoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Required rejects null, empty and whitespace-only text.
        /// </summary>
        [Required(ErrorMessage = "Pole je povinné")]
        public string ShortName
        {
            get => GetValue(() => ShortName);
            set => SetValue(() => ShortName, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        /// <summary>
        /// Uses the view-side Gender, whose numbers match the DataModel enum so a cast keeps the
        /// meaning.
        /// </summary>
        public Gender Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        /// <summary>
        /// Nothing in this class checks that BornSince is not after BornTo.
        /// </summary>
        public int BornSince
        {
            get => GetValue(() => BornSince);
            set => SetValue(() => BornSince, value);
        }

        public int BornTo
        {
            get => GetValue(() => BornTo);
            set => SetValue(() => BornTo, value);
        }

        /// <summary>
        /// Nothing in this class checks that TotalAgeFrom is not above TotalAgeTo.
        /// </summary>
        public int TotalAgeFrom
        {
            get => GetValue(() => TotalAgeFrom);
            set => SetValue(() => TotalAgeFrom, value);
        }

        public int TotalAgeTo
        {
            get => GetValue(() => TotalAgeTo);
            set => SetValue(() => TotalAgeTo, value);
        }

        public ResultsSort ResultsSortType
        {
            get => GetValue(() => ResultsSortType);
            set => SetValue(() => ResultsSortType, value);
        }

        /// <summary>
        /// Read for relay events; the other members are Default, ByOldestCompetitor and
        /// ByYoungestCompetitor.
        /// </summary>
        public RelayCategoryType RelayCategory
        {
            get => GetValue(() => RelayCategory);
            set => SetValue(() => RelayCategory, value);
        }

        public bool PrintByYears
        {
            get => GetValue(() => PrintByYears);
            set => SetValue(() => PrintByYears, value);
        }

        public string Region
        {
            get => GetValue(() => Region);
            set => SetValue(() => Region, value);
        }
    }
}
