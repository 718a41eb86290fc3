/*
 * Builds the late entries printer from the checked events, loaded from the data context resolved
 * through Repository. The events are sorted by session order, then by their order within the
 * session. They go to PdfLateEntries, returned from the GetPrinter override, with the template's
 * page setting and the separate-pages, birth-year, entry-time and heat flags.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using DataModel.Extensions;

namespace SwimMeetManager.Services.Printing
{
    public class LateEntriesPrinterService : PrinterServiceBase
    {
	    public LateEntriesPrinterService(LateEntriesViewModel settings)
	    {
		    Settings = settings;
		    context = Repository.Resolve<DataContext>();
	    }

	    public override string DefaultPdfName => "Pozdní přihlášky.pdf";
	    public LateEntriesViewModel Settings { get; }
	    private readonly DataContext context;

	    protected override PdfPrintBase GetPrinter()
        {
			var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
			var events = context.Events.GetItemsById(eventsId).OrderBy(x => x.Session.Order).ThenBy(x => x.Order).ToList();
			var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

			return new PdfLateEntries(events, pageSetting, Settings.SeparatePages, Settings.PrintBirthYear, Settings.PrintEntryTime, Settings.PrintHeat);
        }
    }
}
