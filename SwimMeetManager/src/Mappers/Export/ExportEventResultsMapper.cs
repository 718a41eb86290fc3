using DataModel;
using SwimMeetManager.Views.Wpf.ViewModels.Export;

namespace SwimMeetManager.Mappers.Export;

public class ExportEventResultsMapper
{
    /// <summary>
    /// Every column on; the dialog's choices then replace them.
    /// </summary>
    public EventPrintResultsSettings GetDefaultModel() => new(true);

    /// <summary>
    /// Records and the splits distance have no option in the dialog and keep the model's values.
    /// </summary>
    public EventPrintResultsSettings MapToModel(EventPrintResultsSettings model, ExportEventResultsViewModel viewModel)
    {
        model.SeparatePages = !viewModel.OneBookmark;
        model.PrintBirthYear = viewModel.ExportBirthYear;
        model.PrintFinaPoints = viewModel.ExportFinaPoints;
        model.PrintMastersPoints = viewModel.ExportMastersPoints;
        model.PrintResultClass = viewModel.ExportResultClass;
        model.PrintPositionPoints = viewModel.ExportPositionPoints;
        model.PrintDelay = viewModel.ExportDelay;
        model.PrintHeat = viewModel.ExportHeatLane;
        model.PrintCategories = viewModel.ExportCategory;
        model.PrintDisqualification = viewModel.ExportDisqualification;
        model.PrintSplits = viewModel.ExportSplits;
        model.PrintSplitPosition = viewModel.ExportSplitPosition;
        return model;
    }
}
