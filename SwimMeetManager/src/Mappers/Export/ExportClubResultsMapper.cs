/*
 * Copies the club results export dialog's choices onto the given configuration and returns that
 * same object.
 */
using DataModel;
using DataModel.Data;
using SwimMeetManager.Views.Wpf.ViewModels.Export;

namespace SwimMeetManager.Mappers.Export;

public class ExportClubResultsMapper
{
    /// <summary>
    /// The gender column has no option in the dialog and keeps the configuration's value.
    /// </summary>
    public ExportClubResultsConfiguration MapToModel(ExportClubResultsConfiguration model, ExportClubResultsViewModel viewModel)
    {
        // The dialog's bookmark option controls separate pages.
        model.SeparatePages = viewModel.SeparateBookmarks;
        model.ShowBirthYear = viewModel.ExportBirthYear;
        model.ShowEntryTime = viewModel.ExportEntryTime;
        model.ShowHeatLane = viewModel.ExportHeatLane;
        model.ShowFinaPoints = viewModel.ExportFinaPoints;
        model.ShowMastersPoints = viewModel.ExportMastersPoints;
        model.ShowPosition = viewModel.ExportPosition;
        model.ShowImprovement = viewModel.ExportTimeIncrease;
        // The position type is cast by underlying number into FinalPosition.
        model.FinalPosition = (FinalPosition)viewModel.PositionType;
        model.ExportRelays = viewModel.ExportRelays;
        return model;
    }
}
