namespace SwimMeetManager.Views.Wpf.Services
{
    /// <summary>
    /// Prints one report built from a printing view model: to a printer, as a PDF that is shown,
    /// or as a PDF saved where the user chooses.
    /// </summary>
    public interface IPrinterService
    {
        void Print(string printer);

        void Save();

        void SaveAs();
    }
}
