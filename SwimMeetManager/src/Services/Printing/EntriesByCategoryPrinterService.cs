/*
 * Builds the printer for entries grouped by category. It combines the checked events and checked
 * categories from the view model with the competition's page setting and several print flags. The
 * data context is resolved from Repository when the service is created rather than passed in.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing
{
	public class EntriesByCategoryPrinterService : PrinterServiceBase
    {
        public EntriesByCategoryPrinterService(EntriesByCategoryViewModel settings)
        {
	        Settings = settings;
			context = Repository.Resolve<DataContext>();
        }

		public override string DefaultPdfName => "Přihlášky podle kategorií.pdf";
		private EntriesByCategoryViewModel Settings { get; }
		private readonly DataContext context;

		protected override PdfPrintBase GetPrinter()
        {
	        var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
	        // Events print in session order, then by their order within the session.
	        var events = context.Events.GetItemsById(eventsId).OrderBy(x => x.Session.Order).ThenBy(x => x.Order).ToList();
	        var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);
	        var categoryIds = Settings.Categories
							.Where(x => x.IsChecked)
							.Select(x => x.Id)
							.ToList();

			// When no category is checked, null is passed instead of an empty list.
			return new PdfEntriesByCategory(events, pageSetting, Settings.SeparatePages, Settings.PrintBirthYear, 
								Settings.PrintCategory, Settings.PrintEntryTime, Settings.PrintHeat, Settings.PrintAccepted,
								categoryIds.Count > 0 ? categoryIds : null);
        }
    }
}
