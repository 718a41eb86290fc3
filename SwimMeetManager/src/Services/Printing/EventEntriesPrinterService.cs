/*
 * Builds the event entries printer from the checked events in the view model, loaded from the data
 * context resolved through Repository. The events are sorted by session order, then by event
 * order. They go to PdfEventEntries with the selected template's page setting and the
 * separate-pages, birth-year, category, entry-time, heat and accepted flags.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing
{
	public class EventEntriesPrinterService : PrinterServiceBase
	{
		public EventEntriesPrinterService(EventEntriesViewModel settings)
		{
			Settings = settings;
			context = Repository.Resolve<DataContext>();
		}

		public override string DefaultPdfName => "Přihlášky.pdf";
		private EventEntriesViewModel Settings { get; }
		private readonly DataContext context;

		protected override PdfPrintBase GetPrinter()
		{
			var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
			var events = context.Events.GetItemsById(eventsId).OrderBy(x => x.Session.Order).ThenBy(x => x.Order).ToList();
			var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

			return new PdfEventEntries(events, pageSetting, Settings.SeparatePages, Settings.PrintBirthYear, Settings.PrintCategory, Settings.PrintEntryTime, Settings.PrintHeat, Settings.PrintAccepted);
		}
    }
}
