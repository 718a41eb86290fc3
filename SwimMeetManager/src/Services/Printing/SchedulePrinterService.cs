/*
 * Builds the PDF printer for the event schedule, optionally limited to one session, after
 * recalculating event begin times.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class SchedulePrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    public SchedulePrinterService(ScheduleViewModel settings)
    {
        Settings = settings;
        context = Repository.Resolve<DataContext>();
    }

    public override string DefaultPdfName => "Program disciplín.pdf";

    private ScheduleViewModel Settings { get; }
    protected override PdfPrintBase GetPrinter()
    {
        // Begin times are recalculated from the chosen heat delay every time a printer is built,
        // before the schedule is created.
        context.Competition.CalculateEventsBeginTimes(Settings.HeatsDelay);
        var printSettings = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

        Session? session = null;
        // With no session selected, or when TryFind returns null for the id, session stays null
        // and is passed to the schedule as null.
        if (Settings.SelectedSession != null)
            session = context.Sessions.TryFind(Settings.SelectedSession.Id);

        return new PdfSchedule(session, Settings.Title, printSettings, Settings.PrintEventType,
            Settings.PrintEventBegin, Settings.PrintHeatsCount, Settings.PrintSeedingType, Settings.PrintReservesCount);
    }
}
