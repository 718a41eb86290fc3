namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The warnings found while importing entries, as a message with its list; Save continues the
    /// import.
    /// </summary>
    public class ImportEntriesWarningsViewModel : ErrorsViewModel
    {
    }
}
