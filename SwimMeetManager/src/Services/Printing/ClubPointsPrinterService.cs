/*
 * Builds the club points PDF printer. The ticked club-points rows are resolved to
 * PointsClubSettings from the data context and bundled with the page title and display flags into
 * a ClubPointsPrintSettings. That bundle and the page setup from the selected template are passed
 * to PdfClubPoints.
 */
using System.Linq;
using DataModel;
using DataModel.Pdf;
using DataModel.Print;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ClubPointsPrinterService(ClubPointsViewModel settings, DataContext context) : PrinterServiceBase
{
    private readonly DataContext context = context;

    public override string DefaultPdfName { get => "Bodové výkony klubů.pdf"; }
    public ClubPointsViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        // TryFind may yield null for an id that is no longer in the context.
        // OfType<PointsClubSettings> drops those nulls, so a stale selection is silently skipped
        // instead of reaching the PDF. For example, three ticked rows with one missing id give a
        // list of two.
        var printSettings = new ClubPointsPrintSettings(Settings.ClubPoints
                                                            .Where(x => x.IsChecked)
                                                            .Select(x => context.ClubPointsSettings.TryFind(x.Id))
                                                            .OfType<PointsClubSettings>()
                                                            .ToList(),
                                                        Settings.PageTitle,
                                                        Settings.SeparatePages,
                                                        Settings.PrintClubName,
                                                        Settings.PrintFinaPoints,
                                                        Settings.PrintPositionPoints,
                                                        Settings.PrintEntryCount,
                                                        Settings.PrintCompetitorsCount,
                                                        Settings.PrintAverageAge);
        // The page setup merges the competition's print settings with the template chosen in the
        // dialog.
        var pageSetting = GetPageSetting(context.Competition.PrintSettings,
                                         Settings.SelectedPrintTemplate);

        return new PdfClubPoints(printSettings, pageSetting);
    }
}
