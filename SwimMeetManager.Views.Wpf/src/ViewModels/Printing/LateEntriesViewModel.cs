namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Chooses the events whose late entries are printed, with the same options as the event
    /// entries.
    /// </summary>
    public class LateEntriesViewModel : EventEntriesViewModel
    {
    }
}
