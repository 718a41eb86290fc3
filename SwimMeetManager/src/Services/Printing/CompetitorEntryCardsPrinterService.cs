/*
 * Builds the printer for entry cards from the entries ticked in the dialog. Each ticked row is
 * looked up by id in the relay or the individual entry collection, depending on the dialog's relay
 * flag. The rows are taken in their Order value and rows whose entry no longer exists are dropped.
 * The whole selection goes to PdfEntryCards as one group on a page without logo or footer space.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class CompetitorEntryCardsPrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    public override string DefaultPdfName { get => "Startovní lístky.pdf"; }

    public CompetitorEntryCardsPrinterService(CompetitorEntryCardsViewModel settings)
    {
        Settings = settings;
        context = Repository.Resolve<DataContext>();
    }

    private CompetitorEntryCardsViewModel Settings { get; }

    protected override PdfPrintBase GetPrinter()
    {
        var entries = GetSelectedEntries();
        // The page setup is built here instead of coming from a print template, and the logo and
        // footer heights are zeroed so the cards use the full page.
        var pageSetting = new PageSetting
        {
            LogoHeight = 0,
            FootHeight = 0,
        };
        // PdfEntryCards takes a list of groups. All selected entries are wrapped in a single
        // group.
        var list = new List<List<EntryBase>> { entries };

        // Only the one-column layout sets the split flag. Any other ColumnsType value leaves it
        // false.
        bool isSplit = Settings.Columns == ColumnsType.One;
        return new PdfEntryCards(pageSetting, list, isSplit, Settings.PrintBounds);
    }

    private List<EntryBase> GetSelectedEntries()
    {
        var entries = new List<EntryBase>();
        // Rows are sorted by Order before filtering, so cards print in that order regardless of
        // how the list is shown.
        foreach (var item in Settings.Entries.OrderBy(x => x.Order).Where(x => x.IsChecked))
        {
            // The cast to EntryBase? gives both branches of the conditional one common type. A
            // null result means the id was not found, and that row is skipped below.
            var entry = Settings.IsRelay
                      ? context.RelayEntries.TryFind(item.EntryId)
                      : (EntryBase?)context.IndividualEntries.TryFind(item.EntryId);

            if (entry != null)
            {
                entries.Add(entry);
            }
        }

        return entries;
    }
}
