/*
 * Builds the per-club results PDF printer. It first tells the shared ClubResultsManager which
 * final-position mode to use. It then asks the manager for each checked club's results, with clubs
 * in short-name order. The results, page setup, display flags, position mode and split distance go
 * to PdfClubResults.
 */
using System.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ClubResultsPrinterService(ClubResultsViewModel settings,
                                       DataContext context,
                                       ClubResultsManager clubResultsManager) : PrinterServiceBase
{
    private readonly DataContext context = context;

    private readonly ClubResultsManager clubResultsManager = clubResultsManager;

    public override string DefaultPdfName { get => "Výsledky klubů.pdf"; }
    public ClubResultsViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        // When position printing is off, No is both stored on the manager and passed to the PDF,
        // so the computed results and the printed columns agree.
        var positionType = Settings.PrintPosition ? (FinalPosition)Settings.PositionType : FinalPosition.No;
        // This call must come before the club query below runs. The query is lazy and only runs at
        // ToList, so each GetResults call already sees the position mode set here.
        clubResultsManager.SetPositions(positionType);

        // Each checked club becomes one ClubResults entry in short-name order. With no clubs
        // ticked the PDF gets an empty list.
        var clubResults = context.Clubs
            .GetItemsById(Settings.Clubs
                              .Where(x => x.IsChecked)
                              .Select(x => x.Id)
                              .ToList())
            .OrderBy(x => x.ShortName)
            .Select(c => GetClubResults(c))
            .ToList();

        var pageSetting = GetPageSetting(context.Competition.PrintSettings,
                                         Settings.SelectedPrintTemplate);

        // positionType is passed again here so the PDF's position column matches the mode the
        // manager used to compute the results.
        return new PdfClubResults(clubResults,
                                  pageSetting,
                                  Settings.SeparatePages,
                                  Settings.PrintBirthYear,
                                  Settings.PrintEntryTime,
                                  Settings.PrintPercentage,
                                  Settings.PrintFinaPoints,
                                  Settings.PrintMastersPoints,
                                  Settings.PrintRelays,
                                  Settings.PrintSplits,
                                  positionType,
                                  Settings.SplitsDistance);
    }

    /// <summary>
    /// A thin wrapper over the manager. The results depend on the position mode set earlier in
    /// GetPrinter.
    /// </summary>
    private ClubResults GetClubResults(Club c)
    {
        return clubResultsManager.GetResults(c);
    }
}
