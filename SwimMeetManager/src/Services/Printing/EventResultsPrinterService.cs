/*
 * Builds the event results printer from the checked events, loaded in session order and then event
 * order. ResultsManager turns each event into a Results object, and the view model's print flags
 * are copied into EventPrintResultsSettings before everything goes to PdfResults. The EditResults
 * print setting type switches the printer into its edit mode. It also lets the grouping chosen in
 * the dialog replace each event's own results grouping.
 */
using System.Collections.Generic;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing
{
	public class EventResultsPrinterService : PrinterServiceBase
	{
		public EventResultsPrinterService(EventResultsViewModel settings)
		{
			Settings = settings;
			context = Repository.Resolve<DataContext>();
			resultsManager = Repository.Resolve<ResultsManager>();
		}

		public override string DefaultPdfName => "Výsledky.pdf";
		private EventResultsViewModel Settings { get; }
		private readonly DataContext context;
		private readonly ResultsManager resultsManager;

		protected override PdfPrintBase GetPrinter()
		{
			var isEditResults = Settings.Settings == PrintSettingType.EditResults;
			var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
			var events = context.Events.GetItemsById(eventsId).OrderBy(x => x.Session.Order).ThenBy(x => x.Order)
				.ToList();
			var results = GetResultsList(events);
			var resultsSettings = GetResultsSettings(Settings);
			var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

			return new PdfResults(results, pageSetting, resultsSettings, isEditResults);

		}

		/// <summary>
		/// Returns one Results per event, in the order of the given events.
		/// </summary>
		private List<Results> GetResultsList(IEnumerable<Event> events)
		{
			var results = new List<Results>();
			foreach (var evt in events)
			{
				// ber results grouping z nastaveni eventu
				var group = evt.ResultsGrouping;
				// pokud je isEditResults, vezmu grouping z nastaveni tisku
				var isEdit = Settings.Settings == PrintSettingType.EditResults;
				var all = Settings.ResultsGrouping == ResultsGrouping.AllEvents;
				// The event's grouping is replaced only in EditResults mode and only when the
				// dialog grouping is not AllEvents, which keeps each event's own grouping. The
				// enum is cast to ResultsGroup by its underlying value.
				if (isEdit && !all)
					group = (ResultsGroup)Settings.ResultsGrouping;
				var result = resultsManager.GetResults(evt, group);

				results.Add(result);
			}
			return results;
		}

		/// <summary>
		/// Copies the flags one to one, except that PrintDisqualificationReason maps to
		/// PrintDisqualification and PrintCategory maps to PrintCategories.
		/// </summary>
		public EventPrintResultsSettings GetResultsSettings(EventResultsViewModel settings)
        {
	        return new EventPrintResultsSettings
	        {
		        SeparatePages = settings.SeparatePages,
		        PrintBirthYear = settings.PrintBirthYear,
		        PrintFinaPoints = settings.PrintFinaPoints,
		        PrintMastersPoints = settings.PrintMastersPoints,
		        PrintResultClass = settings.PrintResultClass,
		        PrintPositionPoints = settings.PrintPositionPoints,
		        PrintDelay = settings.PrintDelay,
		        PrintHeat = settings.PrintHeat,
		        PrintDisqualification = settings.PrintDisqualificationReason,
		        PrintSplits = settings.PrintSplits,
		        PrintCategories = settings.PrintCategory,
		        PrintRecords = settings.PrintRecords,
		        PrintSplitPosition = settings.PrintSplitPosition,
		        SplitsDistance = settings.SplitsDistance
	        };
        }
	}
}
