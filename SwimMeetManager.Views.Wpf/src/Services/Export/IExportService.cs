namespace SwimMeetManager.Views.Wpf.Services.Export
{
    /// <summary>
    /// Exports what the given export view model selects; one implementation is registered for
    /// each view model type.
    /// </summary>
    public interface IExportService<T>
    {
        void ExportToFile(T viewModel);
    }
}
