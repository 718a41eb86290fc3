/*
 * Prints start cards for the accepted entries of checked events as pages, each page being a list
 * of entries. GetPages sorts either by athlete name within each event or by lane across all
 * events. The separate-pages flag then keeps one page per event or one per event and lane, or
 * merges everything into one list. EntryEventKey gives Distinct and ToLookup their event-and-lane
 * grouping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DataModel;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using DataModel.Comparers;

namespace SwimMeetManager.Services.Printing
{
	public class EventEntryCardsPrinterService : PrinterServiceBase
    {
		public EventEntryCardsPrinterService(EventEntryCardsViewModel settings)
		{
			Settings = settings;
			context = Repository.Resolve<DataContext>();
		}

		public override string DefaultPdfName => "Startovní lístky.pdf";
		private EventEntryCardsViewModel Settings { get; }
        private readonly DataContext context;

		protected override PdfPrintBase GetPrinter()
        {
	        var pages = GetPages();
	        // The page setting ignores the print template and sets the logo and footer heights to
	        // zero; the flag is true only for the one-column layout.
	        return new PdfEntryCards(new PageSetting {LogoHeight = 0, FootHeight = 0}, pages, Settings.Columns == ColumnsType.One, Settings.PrintBounds);
        }
        
        private List<List<EntryBase>> GetPages()
        {
	        var eventSeparation = Settings.SeparatePages;

	        var eventsId = Settings.Events.Where(x => x.IsChecked).Select(x => x.Id);
	        // Events keep the order GetItemsById returns; no session sort is applied here.
	        var events = context.Events.GetItemsById(eventsId).ToList();
	        var pages = new List<List<EntryBase>>();

	        if (Settings.SortBy == EventEntryCardsViewModel.EntryCardSort.AthleteName)
	        {
		        foreach (var evt in events)
		        {
			        var list = evt.GetEntries().Where(en => en.IsAccepted).ToList();
			        list.Sort(new EntryComparer(EntryComparer.SortType.AthleteName));
			        pages.Add(list);
		        }
				// zjednotím vše do jedné strany
				if(!eventSeparation)
				{
					// Flattening keeps the event order, with names sorted within each event's
					// block.
					var unifiedList = pages.SelectMany(p => p).ToList();
					pages = new List<List<EntryBase>> {unifiedList};
				}
	        }
	        else
	        {
		        var list = events.SelectMany(evt => evt.GetEntries()).Where(en => en.IsAccepted).ToList();
		        list.Sort(new EntryComparer(EntryComparer.SortType.ByLine));
		        // zjednotím vše do jedné strany
		        if (!eventSeparation)
		        {
			        pages = new List<List<EntryBase>> { list };
		        }
		        else
		        {
			        // Distinct keeps first-occurrence order, so pages follow the sorted list:
			        // entries for event 3 in lanes 1, 1 and 2 give two pages, of two entries and
			        // one.
			        var laneKeys = list.Select(en => new EntryEventKey(en.Event.Id, en.LineNumber)).Distinct().ToList();
			        var entryLookup = list.ToLookup(en => new EntryEventKey(en.Event.Id, en.LineNumber),
				        en => en);
			        foreach (var key in laneKeys)
			        {
				        pages.Add(entryLookup[key].ToList());
			        }
		        }
	        }
	        return pages;
        }
        private class EntryEventKey
        {
	        public EntryEventKey(long eventId, int lane)
	        {
		        EventId = eventId;
		        Lane = lane;
	        }
	        public long EventId { get; }
	        public int Lane { get; }

            public override int GetHashCode()
	        {
	            // Both equality and hashing rest on this string; event 7 in lane 4 gives "00704".
	            return $"{EventId:D3}{Lane:D2}".GetHashCode();
	        }

	        public override bool Equals(object? obj)
	        {
	            return GetHashCode() == obj?.GetHashCode();
	        }
        }
    }
}
