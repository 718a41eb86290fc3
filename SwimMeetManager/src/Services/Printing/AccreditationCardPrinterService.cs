/*
 * Builds a PDF of accreditation cards for the accepted competitors of the clubs checked in the
 * settings. Clubs are ordered by short name and competitors by full name within each club, so the
 * cards come out grouped by club.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class AccreditationCardPrinterService(AccreditationCardViewModel settings, DataContext context) : PrinterServiceBase
{
    public override string DefaultPdfName => "Akreditační karty.pdf";

    public AccreditationCardViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        var competitors = new List<Competitor>();
        var clubs = context.Clubs.GetItemsById(Settings.Clubs.Where(x => x.IsChecked).Select(x => x.Id).ToList()).OrderBy(x => x.ShortName).ToList();

        foreach (var club in clubs)
        {
            // Competitors who are not accepted get no card.
            var clubCompetitors = club.GetCompetitors().Where(x => x.IsAccepted()).OrderBy(x => x.FullName);
            competitors.AddRange(clubCompetitors);
        }

        return new PdfAccreditationCard(GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate), competitors);
    }
}
