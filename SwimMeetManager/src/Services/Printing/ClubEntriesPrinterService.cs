/*
 * Builds the club entries PDF printer. The checked clubs are loaded from the data context and
 * sorted by short name. They are passed to PdfClubEntries with the page setup from the selected
 * template and a set of on/off display options copied from the view model. The data context comes
 * from Repository.Resolve in the constructor rather than being injected.
 */
using System.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ClubEntriesPrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    public ClubEntriesPrinterService(ClubEntriesViewModel settings)
    {
        Settings = settings;
        // The context is resolved once here, so GetPrinter always reads from the context that was
        // registered when this service was created.
        context = Repository.Resolve<DataContext>();
    }

    private ClubEntriesViewModel Settings { get; }

    public override string DefaultPdfName { get => "Přihlášky klubů.pdf"; }

    protected override PdfPrintBase GetPrinter()
    {
        var clubsId = Settings.Clubs
            .Where(x => x.IsChecked)
            .Select(x => x.Id)
            .ToList();

        // Sorting by ShortName fixes the order in which clubs appear in the PDF, whatever order
        // they were ticked in.
        var clubs = context.Clubs
            .GetItemsById(clubsId)
            .OrderBy(x => x.ShortName)
            .ToList();

        var pageSetting = GetPageSetting(context.Competition.PrintSettings,
                                         Settings.SelectedPrintTemplate);

        // These arguments are positional and most are bools, so swapping two of them still
        // compiles but prints the wrong columns. Keep the order in step with the PdfClubEntries
        // constructor. EntriesSort is cast to PdfClubEntries.EntriesSortType, so the view model's
        // values must match that enum.
        return new PdfClubEntries(clubs,
                                  pageSetting,
                                  Settings.SeparatePages,
                                  Settings.PrintBirthYear,
                                  Settings.PrintEntries,
                                  Settings.PrintEntryTime,
                                  Settings.PrintHeat,
                                  Settings.PrintReservePosition,
                                  Settings.PrintWithdrawnCompetitors,
                                  (PdfClubEntries.EntriesSortType)Settings.EntriesSort,
                                  Settings.PrintOnlyAcceptedEntries,
                                  Settings.PrintRelays);
    }
}
