/*
 * Holds the checkbox options for printing seeding: separate pages, a one-column layout, and which
 * details appear, namely birth year, entry time, category, reserves, records and the club's full
 * name. Each flag raises a property-change notification through SetValue.
 */
using System.Linq.Expressions;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class PrintSeedingViewModel : PropertyChangedNotification
    {
        public bool SeparatePages
        {
            get => GetValue<bool>(() => SeparatePages);
            set => SetValue(() => SeparatePages, value);
        }
        /// <summary>
        /// Layout switch, separate from the per-column flags that follow.
        /// </summary>
        public bool OneColumn
        {
            get => GetValue<bool>(() => OneColumn);
            set => SetValue(() => OneColumn, value);
        }
        public bool PrintBirthYear
        {
            get => GetValue<bool>(() => PrintBirthYear);
            set => SetValue(() => PrintBirthYear, value);
        }
        public bool PrintEntryTime
        {
            get => GetValue<bool>(() => PrintEntryTime);
            set => SetValue(() => PrintEntryTime, value);
        }
        public bool PrintCategory
        {
            get => GetValue<bool>(() => PrintCategory);
            set => SetValue(() => PrintCategory, value);
        }
        public bool PrintReserves
        {
            get => GetValue<bool>(() => PrintReserves);
            set => SetValue(() => PrintReserves, value);
        }
        public bool PrintRecords
        {
            get => GetValue<bool>(() => PrintRecords);
            set => SetValue(() => PrintRecords, value);
        }
        /// <summary>
        /// When this is off, the printout is left to use a shorter club name.
        /// </summary>
        public bool PrintClubFullName
        {
            get => GetValue<bool>(() => PrintClubFullName);
            set => SetValue(() => PrintClubFullName, value);
        }
        /// <summary>
        /// No flag is given a starting value here.
        /// </summary>
        public PrintSeedingViewModel()
        {
        }
    }
}
