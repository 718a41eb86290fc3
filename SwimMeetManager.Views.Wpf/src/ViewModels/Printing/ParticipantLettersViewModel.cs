namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the clubs whose competitors get a participant letter, in the same way as the
    /// accreditation cards.
    /// </summary>
    public class ParticipantLettersViewModel : AccreditationCardViewModel
    {
    }
}
