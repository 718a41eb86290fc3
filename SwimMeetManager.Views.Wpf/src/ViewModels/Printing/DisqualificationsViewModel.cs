namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the events whose disqualifications are printed, in the same way as the event
    /// entries.
    /// </summary>
    public class DisqualificationsViewModel : EventEntriesViewModel
    {
    }
}
