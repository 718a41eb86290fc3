/*
 * Builds the seeding start-list printer for the events ticked in the view model. A StartList is
 * made from those events and an optional reserves limit, and the layout flags are derived from the
 * view model. When printing by lane, a referee printer gets the ticked lanes and the left-align
 * option. Otherwise the plain seeding printer is used. Both printers get the selected page
 * template, the title and the history flag.
 */
using DataModel;
using DataModel.Configuration;
using DataModel.Data;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class SeedingPrinterService(SeedingViewModel settings) : PrinterServiceBase
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public override string DefaultPdfName => "Rozlosování.pdf";

    private SeedingViewModel Settings { get; } = settings;
    protected override PdfPrintBase GetPrinter()
    {
        var settingsHistory = Settings.Settings == PrintSettingType.History;
        var title = Settings.Title;
        var events = context.Events.GetItemsById(Settings.Events
            .Where(x => x.IsChecked)
            .Select(x => x.Id)
            .ToList()).OfType<Event>().ToList();

        // When UseEventReservesLimit is true, null is passed instead of the view model's
        // EventReservesLimit value.
        var startList = new StartList(events, Settings.UseEventReservesLimit ? null : Settings.EventReservesLimit);

        var printSettings = GetPrintSettings(Settings);
        var printTemplate = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);
        if (Settings.PrintByLane)
        {
            var lanes = Settings.Lanes.Where(x => x.IsChecked).Select(x => x.Lane).ToList();
            return new PdfSeedingReferee(startList, printTemplate, printSettings, title, settingsHistory, lanes, Settings.AlignLeft);
        }

        return new PdfSeeding(startList, printTemplate, printSettings, title, settingsHistory);
    }

    /// <summary>
    /// Category and full club name are printed only in the one-column layout, and when printing by
    /// lane they are also dropped if left alignment is on. For example, one column, by lane,
    /// AlignLeft true and PrintCategory true gives printCategory false, while AlignLeft false keeps
    /// it true. With two columns both flags are always false.
    /// </summary>
    private EventPrintSeedingSettings GetPrintSettings(SeedingViewModel settings)
    {
        var oneColumn = settings.Columns == SeedingViewModel.ColumnsType.One;
        var printCategory = oneColumn && settings.PrintCategory;
        var printClub = oneColumn && settings.PrintClubFullName;
        if (settings.PrintByLane)
        {
            printCategory = !(oneColumn && settings.AlignLeft) && printCategory;
            printClub = !(oneColumn && settings.AlignLeft) && printClub;
        }

        return new EventPrintSeedingSettings
        {
            OneColumn = oneColumn,
            SeparatePages = settings.SeparatePages,
            PrintBirthYear = settings.PrintBirthYear,
            PrintCategory = printCategory,
            PrintEntryTime = settings.PrintEntryTime,
            PrintRecords = settings.PrintRecords,
            PrintReserves = settings.PrintReserves,
            PrintClubFullName = printClub
        };
    }
}
