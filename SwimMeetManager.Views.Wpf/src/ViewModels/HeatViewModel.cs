/*
 * Holds the fields of a heat form: the event name and heat number, plus a heat name and short name
 * that must both be filled.
 */
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class HeatViewModel : ViewModelBase
    {
        public string EventName
        {
            get => GetValue(() => EventName);
            set => SetValue(() => EventName, value);
        }

        public int HeatNumber
        {
            get => GetValue(() => HeatNumber);
            set => SetValue(() => HeatNumber, value);
        }

        /// <summary>
        /// Required validation covers only the two heat names; EventName and HeatNumber carry no
        /// checks.
        /// </summary>
        [Required(ErrorMessage = "Pole je povinné")]
        public string HeatName
        {
            get => GetValue(() => HeatName);
            set => SetValue(() => HeatName, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string HeatShortName
        {
            get => GetValue(() => HeatShortName);
            set => SetValue(() => HeatShortName, value);
        }

        public HeatViewModel()
        {
        }
    }
}
