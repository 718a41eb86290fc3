/*
 * View-model state for a club entries printout: the clubs to include plus flags and a sort choice
 * for what the printout shows. Clubs holds the club items, and ClubsSource is a sorted view over
 * that same collection. Setting SelectAll stores the flag and then writes the same check state
 * into every club currently in Clubs. All other options are plain values stored through the base
 * class's GetValue and SetValue.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the clubs and the columns for the club entries printout; the club list is sorted by
    /// ShortName.
    /// </summary>
    public class ClubEntriesViewModel : PrintViewModel
    {
        /// <summary>
        /// Add or remove clubs through this collection. ClubsSource wraps it rather than copying
        /// it, so the sorted view follows those changes.
        /// </summary>
        public ObservableCollection<ClubItemViewModel> Clubs { get; } = new ObservableCollection<ClubItemViewModel>();

        public ClubEntriesViewModel()
        {
            // string.Compare treats null as less than any string, so a null item or a null
            // ShortName sorts first. For example, the names "SCB", null and "ASC" display as null,
            // "ASC", "SCB".
            ClubsSource = new ListCollectionView(Clubs)
            {
                CustomSort = Comparer<ClubItemViewModel>.Create((x, y) => string.Compare(x?.ShortName, y?.ShortName))
            };
        }

        /// <summary>
        /// This is assigned once, in the constructor, and always wraps Clubs.
        /// </summary>
        public ListCollectionView ClubsSource { get; }

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                // Changing SelectAll overwrites any checks the user set on individual clubs, in
                // either direction.
                SelectAllClubs(value);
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
        public bool PrintHeat
        {
            get => GetValue(() => PrintHeat);
            set => SetValue(() => PrintHeat, value);
        }
        public bool PrintReservePosition
        {
            get => GetValue(() => PrintReservePosition);
            set => SetValue(() => PrintReservePosition, value);
        }
        public bool PrintWithdrawnCompetitors
        {
            get => GetValue(() => PrintWithdrawnCompetitors);
            set => SetValue(() => PrintWithdrawnCompetitors, value);
        }
        public bool PrintEntries
        {
            get => GetValue(() => PrintEntries);
            set => SetValue(() => PrintEntries, value);
        }
        public bool PrintOnlyAcceptedEntries
        {
            get => GetValue(() => PrintOnlyAcceptedEntries);
            set => SetValue(() => PrintOnlyAcceptedEntries, value);
        }
        public bool PrintRelays
        {
            get => GetValue(() => PrintRelays);
            set => SetValue(() => PrintRelays, value);
        }
        public EntriesSortType EntriesSort
        {
            get => GetValue(() => EntriesSort);
            set => SetValue(() => EntriesSort, value);
        }

        /// <summary>
        /// Same values as the sort of the printed club entries.
        /// </summary>
        public enum EntriesSortType
        {
            /// <summary>
            /// Numbering starts at 1, so 0, the default value of the enum type, names none of these
            /// members.
            /// </summary>
            ByGender = 1,
            ByName,
            ByBirthYear
        }

        private void SelectAllClubs(bool isChecked)
        {
            // Only clubs present at the moment SelectAll is set are changed. Clubs added later
            // keep their own IsChecked.
            Clubs.ForEach(x => x.IsChecked = isChecked);
        }
    }
}
