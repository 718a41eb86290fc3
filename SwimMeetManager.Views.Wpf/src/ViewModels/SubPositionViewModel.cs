/*
 * Edits the helper position that orders competitors with equal result times, where 0 means they
 * share the same place. IsValid is forced to true, so this dialog reports valid whatever
 * SubPosition holds.
 */
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class SubPositionViewModel : ViewModelBase
    {
        [Required]
        public int SubPosition
        {
            get => GetValue(() => SubPosition);
            set => SetValue(() => SubPosition, value);
        }

        public override bool IsValid => true;

        public string Description => "Pomocná pozice určuje pořadí závodníků se stejným výsledným časem.\r\nDefaultně ja nastavena na 0, v tom případě jsou závodníci se stejným časem na stejné výsledné pozici";

    }
}
