/*
 * Builds the participant-letter PDF printer. It takes the clubs ticked in the view model in
 * short-name order and, for each club, adds its accepted competitors sorted by full name. The
 * combined list and the selected page template go to the letter printer.
 */
using System.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ParticipantLetterPrinterService(ParticipantLettersViewModel settings, DataContext context) : PrinterServiceBase
{
    public override string DefaultPdfName => "Účastnické listy.pdf";

    public ParticipantLettersViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        // Competitors stay grouped by club, with clubs in short-name order and names sorted within
        // each club.
        var competitors = new List<Competitor>();

        var clubs = context.Clubs.GetItemsById(Settings.Clubs
            .Where(x => x.IsChecked)
            .Select(x => x.Id)
            .ToList()).OrderBy(x => x.ShortName);

        foreach (var club in clubs.ToList())
        {
            var clubCompetitors = club.GetCompetitors()
                .Where(x => x.IsAccepted())
                .OrderBy(x => x.FullName);

            competitors.AddRange(clubCompetitors);
        }

        return new PdfParticipantLetter(GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate), competitors);
    }
}
