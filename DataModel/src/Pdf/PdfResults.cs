/*
 * Renders race results to an A4 PDF, one pass over ResultsList in order. For each results item,
 * Print picks the print settings: the shared custom settings when UseCustomSettings is set,
 * otherwise the event's own. It then builds one table per result group. Only the first group's
 * table carries the event title and the optional records block. Each result adds a main row, then
 * relay swimmer rows, a note, and either a disqualification reason or a splits table, followed by
 * a blank row. The column list and every row keep the same order of 14 cells.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using DataModel.Extensions;
using SwimMeetManager.Core.Extensions;
namespace DataModel.Pdf {
    public class PdfResults : PdfPrintBase {
        public List<Results> ResultsList { get; }
        public EventPrintResultsSettings CustomPrintSettings { get; }
        public bool UseCustomSettings { get; }

        public PdfResults(List<Results> resultsList, PageSetting pageSetting, EventPrintResultsSettings customPrintSettings, bool useCustomSettings) : 
            base(PaperSizeType.A4, pageSetting) {
            ResultsList = resultsList;
            CustomPrintSettings = customPrintSettings;
            UseCustomSettings = useCustomSettings;
        }

        /// <summary>
        /// eventCount counts finished events, so isLastTable is true only after the final results
        /// item. With SeparatePages, every event but the last ends with a page break, and no empty
        /// page is left at the end.
        /// </summary>
        protected override void Print(Document document, PdfWriter writer) {
            int eventCount = 0;
            foreach (var results in ResultsList) {
                var settings = (UseCustomSettings ? CustomPrintSettings : results.Event.PrintSettings.PrintResultsSettings);

                var firstGroup = true;
                // A new table is created per group, so each group starts with its own title. The
                // event header goes into only the first group's table.
                foreach (var group in results.Groups) {
                    var groupTable = new PdfTable(GetResultTableColumns(settings, results.Event));
                    if (firstGroup) {
                        SetEventTableHeader(groupTable, results.Event, settings);
                    }

                    SetGroupResultsTable(groupTable, group, settings);
                    document.Add(groupTable);

                    firstGroup = false;
                }

                var isLastTable = ++eventCount >= ResultsList.Count;
                if (settings.SeparatePages && !isLastTable) {
                    document.NewPage();
                }
            }
        }

        /// <summary>
        /// The records table sits in a single cell spanning every column, so it fills the full
        /// table width.
        /// </summary>
        private void SetEventTableHeader(PdfTable groupTable, Event evt, EventPrintResultsSettings settings) {
            groupTable.SetTitle(evt.ToString());
            if (settings.PrintRecords) {
                var recordsTable = GetEventRecordsTable(evt);
                var recordsRow = new PdfRow {
                    new PdfTableCell(recordsTable).SetColspan(groupTable.ColumnsCount),
                };

                groupTable.AddRowMayNotBreak(recordsRow);
            }
        }

        /// <summary>
        /// Rows are added in a fixed order per result. The else-if means a disqualified entry whose
        /// reason is printed never shows splits.
        /// </summary>
        private void SetGroupResultsTable(PdfTable table, ResultGroup group, EventPrintResultsSettings settings) {
            table.SetTitle(group.Name, BaseFonts.TextBoldFont, 0);
            table.SetHeader(false);

            foreach (var result in group.Results) {
                var entry = result.Entry;
                var resultRow = GetResultRow(result);
                table.AddRowMayNotBreak(resultRow);

                if (entry is EntryRelay relay) {
                    foreach (var competitor in relay.Competitors) {
                        var competitorRow = GetRelayCompetitorRow(table, relay, competitor, settings);
                        table.AddRowMayNotBreak(competitorRow);
                    }
                }

                if (!string.IsNullOrEmpty(entry.Note)) {
                    var noteRow = GetNoteRow(table, entry.Note, BaseFonts.SmallBoldFont);
                    table.AddRowMayNotBreak(noteRow);
                }

                if (entry.IsDisqualified && settings.PrintDisqualification &&
                    !string.IsNullOrEmpty(entry.DisqualificationReason)) {

                    var disqualificationRow = GetNoteRow(table, entry.DisqualificationReason, BaseFonts.SmallFont);
                    table.AddRowMayNotBreak(disqualificationRow);
                } else if (settings.PrintSplits && result.GetSplits(settings.SplitsDistance).Count > 1) {
                    var splitsTable = GetSplitsTable(result, settings);
                    // The empty first cell keeps the splits under the name column, leaving the
                    // position column blank.
                    var splitsRow = new PdfRow {
                        new PdfTextCell(string.Empty).SetPadding(0),
                        new PdfTableCell(splitsTable).SetColspan(table.ColumnsCount - 1).SetPadding(0),
                    };

                    table.AddRowMayNotBreak(splitsRow);
                }
                table.AddBlankRow();
            }
        }

        /// <summary>
        /// The empty first cell lines up with the position column, and the note spans the remaining
        /// ColumnsCount - 1 columns. Top padding is removed so the note sits close to the row
        /// above.
        /// </summary>
        private PdfRow GetNoteRow(PdfTable table, string note, Font font) {
            var row = new PdfRow {
                new PdfTextCell(string.Empty).SetPaddingTop(0),
                new PdfTextCell(note, font).SetColspan(table.ColumnsCount - 1).SetPaddingTop(0),
            };
            return row;
        }

        /// <summary>
        /// The 14 cells match, in order, the 14 columns from GetResultTableColumns, so adding or
        /// removing a cell here needs the same change there.
        /// </summary>
        private PdfRow GetResultRow(Result result) {
            var entry = result.Entry;
            var position = result.Entry.OutOfCompetition ? Localization.ResultsOutOfCompetition : result.PositionText;
            // A disqualified entry shows its rule text in the time cell instead of a time.
            var delayOrResult = entry.IsDisqualified ? entry.DisqualificationRule : entry.FinalTime.ToString(Competition.TimeAccuracy);
            // Accepted entries show heat/lane, for example "3/5". All others show "N".
            var heatLane = entry.IsAccepted ? $"{entry.Heat.HeatNumberText}/{entry.LineNumber}" : "N";
            var category = entry.GetCategoriesShortText();
            // "q" wins over "o" when an entry is both going to the next round and deregistered.
            var nextRound = entry.GoToNexRound ? "q" : entry.Deregistrated ? "o" : string.Empty;
            var year = "";
            // The single intermediate time fills the sixth cell, under the unlabeled 55-wide
            // column. With zero or several split times the cell shows "-".
            var splitTime = result.Entry.SplitTimes.Count == 1 ? result.Entry.SplitTimes.First().Time.ToString(Competition.TimeAccuracy) : "-";

            // Only individual entries get a birth year. Relay rows leave it blank, because their
            // swimmers' years go on their own rows.
            if (result.Entry is EntryIndividual entryIndividual) {
                year = entryIndividual.Competitor.BirthYear.ToString();
            }

            var row = new PdfRow {
                new PdfTextCell(position).SetHorizontalAlign(Element.ALIGN_RIGHT),
                new PdfTextCell(entry.EntryName, BaseFonts.TextBoldFont),
                new PdfTextCell(year),
                new PdfTextCell(category),
                new PdfTextCell(entry.Club.ShortName),
                new PdfTextCell(splitTime),
                new PdfTextCell(delayOrResult, BaseFonts.TextBoldFont),
                new PdfTextCell(entry.Points),
                new PdfTextCell(entry.MastersPointsValue),
                new PdfTextCell(entry.ResultClass),
                new PdfTextCell(result.PositionPointsText),
                new PdfTextCell(heatLane),
                new PdfTextCell(result.DelayText, BaseFonts.TextBoldFont).SetHorizontalAlign(Element.ALIGN_RIGHT),
                new PdfTextCell(nextRound).SetHorizontalAlign(Element.ALIGN_RIGHT),
            };
            return row;
        }

        /// <summary>
        /// columnsBefore is how many leading cells come before the split table. With ColumnsCount
        /// 14 and birth year printed, the split table spans 14 - 3 = 11 columns.
        /// </summary>
        private PdfRow GetRelayCompetitorRow(PdfTable table, EntryRelay relay, Competitor competitor, EventPrintResultsSettings settings) {
            var columnsBefore = settings.PrintBirthYear ? 3 : 2;
            // The per-swimmer splits wrap into rows of six cells. When splits are off or the relay
            // is disqualified, the nested table stays empty.
            var splitTable = new PdfTable(6);
            if (settings.PrintSplits && !relay.IsDisqualified) {
                foreach (var split in relay.GetCompetitorSplits(competitor)) {
                    var cell = new PdfTextCell(split.ToString(Competition.TimeAccuracy));
                    splitTable.AddCell(cell);
                }

                // CompleteRow finishes the last partial row of six, so a short final line of
                // splits still renders.
                splitTable.CompleteRow();
            }

            var row = new PdfRow {
                new PdfTextCell(string.Empty),
                new PdfTextCell(competitor.FullName),
                new PdfTextCell(competitor.BirthYear),
            };
            // The extra empty cell is added only when categories are not printed.
            row.AddIf(new PdfTextCell(string.Empty), !settings.PrintCategories);

            row.Add(new PdfTableCell(splitTable).SetColspan(table.ColumnsCount - columnsBefore));
            return row;
        }

        private PdfTable GetSplitsTable(Result result, EventPrintResultsSettings settings) {
            // Each cell is a nested distance/time table, packed 7 per row when positions are
            // printed and 8 otherwise.
            var columns = settings.PrintSplitPosition ? 7 : 8;
            var table = new PdfTable(columns);
            foreach (var split in result.GetSplits(settings.SplitsDistance)) {
                var splitTable = GetSplitTable(split, settings);
                table.AddCell(splitTable);
            }

            table.CompleteRow();
            return table;
        }

        private PdfTable GetSplitTable(SplitResult split, EventPrintResultsSettings settings) {
            var columns = new List<PdfColumn> {
                new PdfColumn("Distance", 30),
                new PdfColumn("Time", 50)
            };

            var splitTable = new PdfTable(columns);
            var distanceText = $"{split.Split.Distance}m:";
            // The split's position is added in parentheses only when positions are printed and
            // SplitsDistance is 0. Otherwise only the time appears.
            var timeText = string.Format((settings.PrintSplitPosition && settings.SplitsDistance == 0) ? "{0} ({1})" : "{0}", split.Split.Time.ToString(Competition.TimeAccuracy), split.PositionText);
            splitTable.AddCell(new PdfTextCell(distanceText, BaseFonts.SmallBoldFont).SetHorizontalAlign(Element.ALIGN_RIGHT).SetPadding(0));
            splitTable.AddCell(new PdfTextCell(timeText, BaseFonts.SmallFont).SetPadding(0).SetPaddingLeft(2));
            return splitTable;
        }

        private List<PdfColumn> GetResultTableColumns(EventPrintResultsSettings settings, Event evt) {
            var splitLength = EventExtensions.GetSplitLength(evt);
            // combine is true when the event is exactly two split lengths long. For example, a
            // length of 100 with a split length of 50 gives 100 / 50 - 1 = 1, so it is true; 200
            // with 50 gives 3, so it is false.
            var combine = ((evt.Distance.Length / splitLength) - 1) == 1;
            var pointsHeader = (Competition.CompetitionType == CompetitionType.Finswimming) ?
                                Localization.ResultsFinSwimmingPoints : Localization.ResultsPoints;

            // The third argument of each column is the print setting that governs it. The sixth
            // column is tied to combine and SplitsDistance 0, matching the single split time in
            // GetResultRow.
            return new List<PdfColumn> {
                new PdfColumn(string.Empty, 30),
                new PdfColumn(Localization.ResultsName, 180),
                new PdfColumn(Localization.ResultsBirthYear, 50, settings.PrintBirthYear),
                new PdfColumn(Localization.ResultsCategory, 60, settings.PrintCategories),
                new PdfColumn(Localization.ResultsTeam, 60),
                new PdfColumn(string.Empty, 55, settings.PrintSplits && combine && settings.SplitsDistance == 0),
                new PdfColumn(Localization.ResultsTime, 60),
                new PdfColumn(pointsHeader, 40, settings.PrintFinaPoints),
                new PdfColumn(Localization.ResultsMasterPoints, 45, settings.PrintMastersPoints),
                new PdfColumn("VT", 45, settings.PrintResultClass),
                new PdfColumn(string.Empty, 35, settings.PrintPositionPoints),
                new PdfColumn(Localization.ResultsHeatLane, 40, settings.PrintHeat),
                new PdfColumn(Localization.ResultsGap, 60, settings.PrintDelay) { Alignment = Element.ALIGN_RIGHT },
                new PdfColumn(string.Empty, 10),
            };
        }
    }
}
