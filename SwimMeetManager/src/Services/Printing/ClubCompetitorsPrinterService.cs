/*
 * Builds the club roster PDF printer from the dialog's choices. The checked club ids are turned
 * into club entities from the data context, sorted by short name, and handed to PdfClubCompetitors
 * with the page setup, the chosen gender and a top offset.
 */
using System.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ClubCompetitorsPrinterService(ClubCompetitorsViewModel settings, DataContext context)
    : PrinterServiceBase
{
    private readonly ClubCompetitorsViewModel settings = settings;
    private readonly DataContext context = context;

    public override string DefaultPdfName { get => "Sestavy družstev.pdf"; }

    protected override PdfPrintBase GetPrinter()
    {
        // Only ticked rows count, so with nothing ticked the PDF receives an empty club list.
        var clubsId = settings.Clubs
            .Where(x => x.IsChecked)
            .Select(x => x.Id)
            .ToList();

        var clubs = context.Clubs
            .GetItemsById(clubsId)
            .OrderBy(x => x.ShortName)
            .ToList();

        // Settings.Gender is cast straight to Gender, so the view model's value must line up with
        // that enum's values.
        return new PdfClubCompetitors(GetPageSetting(context.Competition.PrintSettings,
                                                     settings.SelectedPrintTemplate),
                                      clubs,
                                      (Gender)settings.Gender,
                                      settings.OffsetTop);
    }
}
