/*
 * Holds the fields for editing one meet session: its number, name, date, warm-up start and end,
 * and session start, each time split into separate hour and minute integers, plus a note and a
 * block name. Hours and Minutes list the values offered for those time fields. Validation comes
 * from the data-annotation attributes on each property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Controls;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class SessionViewModel : ViewModelBase
    {
        /// <summary>
        /// Both lists are plain List objects, filled once in the constructor, so later changes
        /// would not notify bindings.
        /// </summary>
        public List<int> Hours { get; } = new List<int>();
        public List<int> Minutes { get; } = new List<int>();

        public SessionViewModel()
        {
            Hours.AddRange(Enumerable.Range(0, 24));
            // Only multiples of five are offered, giving twelve values from 0 to 55. The minute
            // properties still accept any value from 0 to 59, so a value such as 7 set elsewhere
            // passes validation.
            Minutes.AddRange(Enumerable.Range(0, 60).Where(x => x % 5 == 0));
        }

        public int SessionNumber
        {
            get => GetValue(() => SessionNumber);
            set => SetValue(() => SessionNumber, value);
        }
        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }
        [Required(ErrorMessage = "Pole je povinné")]
        public DateTime Date
        {
            get => GetValue(() => Date);
            set => SetValue(() => Date, value);
        }
        /// <summary>
        /// Range bounds are inclusive. Each time field is checked only against its own range, and
        /// nothing here compares warm-up start, warm-up end and session start with one another.
        /// </summary>
        [Range(0, 23, ErrorMessage = "Hodiny musí být v rozmezí 0 - 23")]
        public int WarmupFromHours
        {
            get => GetValue(() => WarmupFromHours);
            set => SetValue(() => WarmupFromHours, value);
        }
        [Range(0, 59, ErrorMessage = "Minuty musí být v rozmezí 0 - 59")]
        public int WarmupFromMinutes
        {
            get => GetValue(() => WarmupFromMinutes);
            set => SetValue(() => WarmupFromMinutes, value);
        }
        [Range(0, 23, ErrorMessage = "Hodiny musí být v rozmezí 0 - 23")]
        public int WarmupToHours
        {
            get => GetValue(() => WarmupToHours);
            set => SetValue(() => WarmupToHours, value);
        }
        [Range(0, 59, ErrorMessage = "Minuty musí být v rozmezí 0 - 59")]
        public int WarmupToMinutes
        {
            get => GetValue(() => WarmupToMinutes);
            set => SetValue(() => WarmupToMinutes, value);
        }
        [Range(0, 23, ErrorMessage = "Hodiny musí být v rozmezí 0 - 23")]
        public int SessionStartHours
        {
            get => GetValue(() => SessionStartHours);
            set => SetValue(() => SessionStartHours, value);
        }
        [Range(0, 59, ErrorMessage = "Minuty musí být v rozmezí 0 - 59")]
        public int SessionStartMinutes
        {
            get => GetValue(() => SessionStartMinutes);
            set => SetValue(() => SessionStartMinutes, value);
        }
        public string Note
        {
            get => GetValue(() => Note);
            set => SetValue(() => Note, value);
        }
        public string BlockName
        {
            get => GetValue(() => BlockName);
            set => SetValue(() => BlockName, value);
        }
    }
}
