/*
 * Holds a single editable note text for a result, kept in the base class's property store.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class ResultNoteViewModel : ViewModelBase
    {
        public string Note
        {
            get => GetValue(() => Note);
            set => SetValue(() => Note, value);
        }
    }
}
