/*
 * Holds the checkbox options for printing an event's results: whether events go on separate pages
 * and which details appear, such as birth year, three kinds of points, delay, heat,
 * disqualification, splits and split positions, categories, result class and records. Each flag is
 * stored and change-notified through GetValue and SetValue, keyed by the property named in its
 * lambda.
 */
using System.Linq.Expressions;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class PrintResultsViewModel : PropertyChangedNotification
    {
        public bool SeparatePages
        {
            get => GetValue<bool>(() => SeparatePages);
            set => SetValue(() => SeparatePages, value);
        }
        public bool PrintBirthYear
        {
            get => GetValue<bool>(() => PrintBirthYear);
            set => SetValue(() => PrintBirthYear, value);
        }
        /// <summary>
        /// FINA, masters and position points are separate flags, so any combination of point
        /// columns can be printed.
        /// </summary>
        public bool PrintFinaPoints
        {
            get => GetValue<bool>(() => PrintFinaPoints);
            set => SetValue(() => PrintFinaPoints, value);
        }
        public bool PrintMastersPoints
        {
            get => GetValue<bool>(() => PrintMastersPoints);
            set => SetValue(() => PrintMastersPoints, value);
        }
        public bool PrintPositionPoints
        {
            get => GetValue<bool>(() => PrintPositionPoints);
            set => SetValue(() => PrintPositionPoints, value);
        }
        public bool PrintDelay
        {
            get => GetValue<bool>(() => PrintDelay);
            set => SetValue(() => PrintDelay, value);
        }
        public bool PrintHeat
        {
            get => GetValue<bool>(() => PrintHeat);
            set => SetValue(() => PrintHeat, value);
        }
        public bool PrintDisqualification
        {
            get => GetValue<bool>(() => PrintDisqualification);
            set => SetValue(() => PrintDisqualification, value);
        }
        /// <summary>
        /// PrintSplits and PrintSplitPosition are independent here; nothing in this class makes one
        /// depend on the other.
        /// </summary>
        public bool PrintSplits
        {
            get => GetValue<bool>(() => PrintSplits);
            set => SetValue(() => PrintSplits, value);
        }
        public bool PrintCategories
        {
            get => GetValue<bool>(() => PrintCategories);
            set => SetValue(() => PrintCategories, value);
        }
        public bool PrintResultClass
        {
            get => GetValue<bool>(() => PrintResultClass);
            set => SetValue(() => PrintResultClass, value);
        }
        public bool PrintRecords
        {
            get => GetValue<bool>(() => PrintRecords);
            set => SetValue(() => PrintRecords, value);
        }
        public bool PrintSplitPosition
        {
            get => GetValue<bool>(() => PrintSplitPosition);
            set => SetValue(() => PrintSplitPosition, value);
        }
        /// <summary>
        /// The constructor sets nothing, so every flag starts with whatever GetValue returns before
        /// it is first set.
        /// </summary>
        public PrintResultsViewModel()
        {
        }
    }
}
