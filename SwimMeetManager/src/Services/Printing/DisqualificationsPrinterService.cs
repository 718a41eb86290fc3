/*
 * Builds the disqualifications PDF printer from the event selection in the view model. Checked
 * event ids are loaded from the injected data context and ordered by session order, then by event
 * order. They go to PdfDisqualifications, returned from the GetPrinter override, together with the
 * template's page setting and the separate-pages and birth-year flags.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
namespace SwimMeetManager.Services.Printing
{
    public class DisqualificationsPrinterService : PrinterServiceBase
    {
	    private readonly DataContext context;
	    public DisqualificationsPrinterService(DisqualificationsViewModel settings, DataContext context)
	    {
		    Settings = settings;
		    this.context = context;
	    }

	    public override string DefaultPdfName => "Diskvalifikace.pdf";
	    public DisqualificationsViewModel Settings { get; }
	    protected override PdfPrintBase GetPrinter()
	    {
		    var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
			var events = context.Events.GetItemsById(eventsId).OrderBy(x => x.Session.Order).ThenBy(x => x.Order).ToList();
			var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

			return new PdfDisqualifications(events, pageSetting, Settings.SeparatePages, Settings.PrintBirthYear);
	    }
    }
}
