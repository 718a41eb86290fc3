using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Export;

namespace SwimMeetManager.Mappers.Export;

public class ExportCsvEventResultsMapper(DataContext context)
{
    /// <summary>
    /// The checked events, in the order the dialog lists them.
    /// </summary>
    public List<Event> MapFromViewModel(ExportCsvEventResultsViewModel viewModel)
        => context.Events.GetItemsById(viewModel.Events.Where(x => x.IsChecked).OrderBy(x => x.Order).Select(x => x.Id));
}
