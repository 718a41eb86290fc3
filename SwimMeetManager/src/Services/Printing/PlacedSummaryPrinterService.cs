/*
 * Builds the PDF printer for places by club, covering every club in the data context in short-name
 * order, not only selected ones.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class PlacedSummaryPrinterService(PlacedSummaryViewModel settings, DataContext context, ClubResultsManager clubResultsManager) : PrinterServiceBase
{
    public override string DefaultPdfName => "Umístění podle klubů.pdf";
    private PlacedSummaryViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        // The view model's position type is cast to FinalPosition and set on the manager before
        // any club's results are read.
        clubResultsManager.SetPositions((FinalPosition)Settings.PositionType);
        var results = context.Clubs
            .OrderBy(x => x.ShortName)
            .Select(clubResultsManager.GetResults)
            .ToList();

        var printSettings = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);
        return new PdfPlacedSummary(results, printSettings, Settings.Title, Settings.PrintFinals, Settings.CountReplays, Settings.SortByPlaces);
    }
}
