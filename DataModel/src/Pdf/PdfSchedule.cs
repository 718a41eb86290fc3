/*
 * Renders a meet schedule to an A4 PDF. There is one table per session: either the single session
 * passed in, or every session in Context sorted by Order. Each table opens with header rows for
 * the session, its start and warm-up times, and an optional note. It then lists the session's
 * events in Order, one row each. Columns other than the discipline depend on the constructor's
 * Print flags. Cells outside the event description and start time are filled only for events with
 * a positive event number.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace DataModel.Pdf {
    public class PdfSchedule : PdfPrintBase {
        public List<Session> Sessions { get; }
        public string Title { get; }
        public bool PrintEventType { get; }
        public bool PrintEventBegin { get; }
        public bool PrintHeatsCount { get; }
        public bool PrintSeedingType { get; }
        public bool PrintReservesCount { get; }
        
        public PdfSchedule(Session session, string title, PageSetting pageSetting,
                           bool printEventType, bool printEventBegin,
                           bool printHeatsCount, bool printSeedingType,
                           bool printReservesCount) : 
            base(PaperSizeType.A4, pageSetting) {
            // A null session means the whole schedule is printed, in session Order.
            Sessions = session != null ? new List<Session> { session } : 
                Context.Sessions.OrderBy(x => x.Order).ToList();
            Title = title;
            PrintEventType = printEventType;
            PrintEventBegin = printEventBegin;
            PrintHeatsCount = printHeatsCount;
            PrintSeedingType = printSeedingType;
            PrintReservesCount = printReservesCount;
        }

        protected override void Print(Document document, PdfWriter writer) {
            if (!string.IsNullOrEmpty(Title)) {
                document.AddPageTitle(Title);
            }

            foreach (var session in Sessions) {
                // SetSpacingAfter(5) leaves a gap between consecutive session tables.
                var sessionTable = new PdfTable(GetTableColumns()).SetSpacingAfter(5);
                FillSessionTable(session, sessionTable);
                document.Add(sessionTable);
            }
        }

        private void FillSessionTable(Session session, PdfTable table) {
            SetTableHeader(session, table);
            // Events are matched by session Id, not by reference, and sorted by Order.
            var sessionEvents = Context.Events.Where(e => e.Session.Id == session.Id).OrderBy(x => x.Order).ToList();
            foreach (var evt in sessionEvents) {
                var eventHeatsCount = Context.Heats.Count(h => h.Event.Id == evt.Id);
                // Final events are set in bold, with the same font for every cell of the row.
                var textFont = evt.EventType == EventType.Final ? BaseFonts.TextBoldFont : BaseFonts.TextFont;
                var eventDescription = evt.ToString();
                var categories = string.Empty;
                var type = string.Empty;
                var beginTime = evt.BeginTime.ToString("HH:mm");
                var heatsCount = string.Empty;
                var seedingType = string.Empty;
                var reservesCount = string.Empty;

                // Events with an event number of 0 or below get only their description and start
                // time. Their other cells stay empty.
                if (evt.EventNumber > 0) {
                    // Heats, and events whose limit value is 0, show the number of heats stored in
                    // Context. Other events show the limit value cast to int, which truncates it,
                    // so 8.0 becomes 8.
                    var eventHeatCount = evt.EventType == EventType.Heat || evt.EventLimit.LimitValue == 0 ?
                                        eventHeatsCount : (int)evt.EventLimit.LimitValue;
                    categories = evt.CategoriesShortText;
                    type = evt.EventType.GetName(Localization);
                    heatsCount = eventHeatCount.ToString();
                    seedingType = evt.Seeding.GetName(Localization);
                    reservesCount = evt.GetReserves().Count.ToString();
                }

                var eventRow = new PdfRow
                {
                    new PdfTextCell(eventDescription, textFont),
                    new PdfTextCell(categories, textFont),
                    new PdfTextCell(type, textFont),
                    new PdfTextCell(beginTime, textFont),
                    new PdfTextCell(heatsCount, textFont),
                    new PdfTextCell(seedingType, textFont),
                    new PdfTextCell(reservesCount, textFont),
                };
                
                table.AddRow(eventRow);
            }
        }

        private void SetTableHeader(Session session, PdfTable table) {
            // Starts at 3 header rows and becomes 4 when a session note is added. The count is
            // passed to SetHeaderRows at the end.
            var rowsBreak = 3;
            
            var sessionBetween = new PdfHeaderCell(session).SetColspan(table.ColumnsCount);
            table.AddCell(sessionBetween);
            table.SplitLate = true;

            var startText = $"{Localization.ScheduleSessionStart}{session.SessionBegin}";
            var warmupText = $"{Localization.ScheduleWarmUp}{session.WarmUpBegin} - {session.WarmUpEnd}";

            // The start text takes half the columns, rounded down, and the warm-up text takes the
            // rest, so the row is always full. For example, 7 columns give 3 and 4.
            var sessionStart = new PdfTextCell(startText).SetColspan(table.ColumnsCount / 2);
            var sessionWarmup = new PdfTextCell(warmupText).SetColspan(table.ColumnsCount - sessionStart.Colspan).SetHorizontalAlign(Element.ALIGN_RIGHT);
            table.AddCell(sessionStart);
            table.AddCell(sessionWarmup);
            table.SplitLate = true;

            if (!string.IsNullOrEmpty(session.Note)) {
                var note = new PdfTextCell(session.Note).SetColspan(table.ColumnsCount);
                table.AddCell(note);
                table.SplitLate = true;
                rowsBreak++;
            }

            table.SetHeader(false);
            table.SplitLate = true;
            
            table.SetHeaderRows(rowsBreak);
        }

        /// <summary>
        /// The widths are relative (2.2, 0.7, ...) rather than absolute. The discipline and
        /// category columns carry no print flag.
        /// </summary>
        private List<PdfColumn> GetTableColumns() {
            return new List<PdfColumn> {
                new PdfColumn(Localization.ScheduleDiscipline, 2.2f),
                new PdfColumn(Localization.ScheduleCategory, 0.7f),
                new PdfColumn(Localization.ScheduleEventType, 1f, PrintEventType),
                new PdfColumn(Localization.ScheduleEventStartTime, 0.7f, PrintEventBegin),
                new PdfColumn(Localization.ScheduleHeatsCount, 0.7f, PrintHeatsCount),
                new PdfColumn(Localization.ScheduleSeedingType, 0.8f, PrintSeedingType),
                new PdfColumn(Localization.ScheduleReservesCount, 0.7f, PrintReservesCount),
            };
        }
    }
}
