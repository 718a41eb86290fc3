/*
 * Prints the entries of the given clubs. Each club gets a table titled with its names that lists
 * its competitors with their individual entries, followed by its relay entries with each relay's
 * members. Competitors, individual entries and relay entries are copied from Context into new
 * lists when the object is constructed. The print flags fixed at that point decide which columns
 * appear, which rows are written and how heat information is shown. Print builds one table per
 * club through FillClubTable and adds it only when that club produced at least one row, optionally
 * starting a new page between clubs.
 */
using DataModel.Comparers;
using DataModel.Extensions;
using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Pdf
{
    public class PdfClubEntries : PdfPrintBase
    {
        /// <summary>
        /// Numbering starts at 1. FillClubTable treats ByName, and any value it does not recognise,
        /// as a sort by name.
        /// </summary>
        public enum EntriesSortType
        {
            ByGender = 1,
            ByName,
            ByBirthYear
        }

        public List<Club> Clubs { get; }

        public List<Competitor> Competitors { get; }

        public List<EntryIndividual> IndividualEntries { get; }

        public List<EntryRelay> RelayEntries { get; }

        public bool SeparatePages { get; }

        public bool PrintYear { get; }

        public bool PrintEntries { get; }

        public bool PrintEntryTime { get; }

        public bool PrintHeat { get; }

        public bool PrintReservePosition { get; }

        public bool PrintWithdrawnCompetitors { get; }

        public EntriesSortType EntriesSort { get; }

        public bool PrintOnlyAcceptedEntries { get; }

        public bool PrintRelays { get; }

        public PdfClubEntries(List<Club> clubs, PageSetting pageSetting, bool separatePages, bool printYear, bool printEntries, bool printEntryTime, bool printHeat, bool printReservePosition, bool printWithdrawnCompetitors, EntriesSortType entriesSort, bool printOnlyAcceptedEntries, bool printRelays) : base(PaperSizeType.A4, pageSetting)
        {
            Clubs = clubs;
            // The spread syntax builds new lists, so adding items to the Context collections after
            // construction does not change what is printed.
            Competitors = [.. Context.Competitors];
            IndividualEntries = [.. Context.IndividualEntries];
            RelayEntries = [.. Context.RelayEntries];
            SeparatePages = separatePages;
            PrintYear = printYear;
            PrintEntries = printEntries;
            PrintEntryTime = printEntryTime;
            PrintHeat = printHeat;
            PrintReservePosition = printReservePosition;
            PrintWithdrawnCompetitors = printWithdrawnCompetitors;
            EntriesSort = entriesSort;
            PrintOnlyAcceptedEntries = printOnlyAcceptedEntries;
            PrintRelays = printRelays;
        }

        protected override void Print(Document document, PdfWriter writer)
        {
            for (int i = 0; i < Clubs.Count; i++)
            {
                Club club = Clubs[i];
                // A fresh table is built for every club, because each one carries its own title
                // and rows.
                PdfTable table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
                bool printed = FillClubTable(club, table);

                // Clubs with no printable rows are skipped entirely, so no empty table and no page
                // break are produced for them.
                if (printed)
                {
                    document.Add(table);
                    // The last club in the list never triggers a new page, which avoids a trailing
                    // empty page.
                    bool isLast = i + 1 >= Clubs.Count;

                    if (SeparatePages && !isLast)
                    {
                        document.NewPage();
                    }
                }
            }
        }

        /// <summary>
        /// Sorts by ascending birth year. Competitors born in the same year fall back to the name
        /// order.
        /// </summary>
        private int CompareByBirthYear(Competitor c1, Competitor c2)
        {
            // sort by birth year
            int ret = c1.BirthYear.CompareTo(c2.BirthYear);
            if (ret != 0)
            {
                return ret;
            }

            // sort by name
            return CompareByName(c1, c2);
        }

        private int CompareByGender(Competitor c1, Competitor c2)
        {
            // sort by gender
            int ret = c2.Gender.CompareTo(c1.Gender);
            if (ret != 0)
            {
                return ret;
            }

            // sort by name
            return CompareByName(c1, c2);
        }

        private int CompareByName(Competitor c1, Competitor c2)
        {
            // Last and first name are joined with no separator and compared ignoring case under
            // the invariant culture.
            return string.Compare(c1.LastName + c1.FirstName, c2.LastName + c2.FirstName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Try to fill the entry information about the club.
        /// Returns true if print was Success, false if not possibly because not entries present.
        /// </summary>
        private bool FillClubTable(Club club, PdfTable table)
        {
            bool printSuccess = false;

            // Keeps the club's competitors, matched by club Id, and drops withdrawn ones unless
            // PrintWithdrawnCompetitors is set.
            List<Competitor> competitors = [.. Competitors.Where(c => (PrintWithdrawnCompetitors || !c.Withdrawn) && c.Club.Id == club.Id)];
            if (EntriesSort == EntriesSortType.ByBirthYear)
            {
                competitors.Sort(CompareByBirthYear);
            }
            else if (EntriesSort == EntriesSortType.ByGender)
            {
                competitors.Sort(CompareByGender);
            }
            else
            {
                competitors.Sort(CompareByName);
            }

            string title = Localization.EntriesTitle;
            // When the short name equals the full name, the name is shown only once instead of
            // being repeated in parentheses.
            string caption1 = string.Format(club.ShortName == club.Name ? title + " - {0}" : title + " - {0} ({1})", club.ShortName, club.Name);

            table.SetTitle(caption1);
            table.SetHeader(false);

            foreach (Competitor competitor in competitors)
            {
                // Entries are matched by competitor Id and ordered by event number. When
                // PrintOnlyAcceptedEntries is set, unaccepted entries are left out.
                List<EntryIndividual> entries = [.. IndividualEntries.Where(en => en.Competitor.Id == competitor.Id && (!PrintOnlyAcceptedEntries || en.IsAccepted))];
                entries.Sort(new EntryComparer(EntryComparer.SortType.ByEventNumber));
                // Competitors without any matching entry produce no rows and do not count as
                // printed.
                if (entries.Count > 0)
                {
                    // The name and birth year appear only on a competitor's first entry row. Later
                    // rows leave those cells empty so the entries read as one group.
                    bool printEntriesName = true;
                    printSuccess = true;
                    foreach (EntryIndividual entry in entries)
                    {
                        string name = printEntriesName ? entry.EntryName : string.Empty;
                        string year = printEntriesName ? entry.Competitor.BirthYear.ToString() : string.Empty;
                        string swimEvent = string.Format("{0}) {1}", entry.Event.EventNumber, LocalizationManager.GetEventShortNameLocalized(entry.Event));
                        string entryTime = entry.EntryTime.ToString();
                        string heat = GetHeatText(entry);
                        string ooc = entry.OutOfCompetition ? Localization.EntriesOutOfCompetition : string.Empty;

                        PdfRow row1 = new()
                        {
                            new PdfTextCell(name, BaseFonts.TextBoldFont),
                            new PdfTextCell(year, BaseFonts.TextBoldFont),
                            new PdfTextCell(swimEvent),
                            new PdfTextCell(entryTime),
                            new PdfTextCell(heat),
                            new PdfTextCell(ooc),
                        };

                        table.AddRowMayNotBreak(row1);
                        printEntriesName = false;

                        // Without PrintEntries only the first row is written, so the table becomes
                        // one line per competitor.
                        if (!PrintEntries)
                        {
                            break;
                        }
                    }

                    // The blank row separates competitors only when their entries are listed. A
                    // one-line-per-competitor list stays compact.
                    if (PrintEntries)
                    {
                        table.AddBlankRow();
                    }
                }
            }

            // Relays are matched by club Id, ordered by event order and then by relay name, and
            // filtered by acceptance in the same way as individual entries.
            List<EntryRelay> relays = RelayEntries.Where(r => r.Club.Id == club.Id && (!PrintOnlyAcceptedEntries || r.IsAccepted)).OrderBy(r => r.Event.Order).ThenBy(r => r.Name).ToList();
            foreach (EntryRelay relay in relays)
            {
                // Relays are printed only when both PrintEntries and PrintRelays are set.
                // Otherwise the loop exits before writing anything.
                if (!PrintEntries)
                {
                    break;
                }

                if (!PrintRelays)
                {
                    break;
                }

                string swimEvent = string.Format("{0}) {1}", relay.Event.EventNumber, LocalizationManager.GetEventShortNameLocalized(relay.Event));
                string entryTime = relay.EntryTime.ToString();
                string heat = GetHeatText(relay);
                string ooc = relay.OutOfCompetition ? Localization.EntriesOutOfCompetition : string.Empty;

                PdfRow rowRelay =
                [
                    new PdfHeaderCell(relay.Name).SetColspan(2),
                    new PdfTextCell(swimEvent),
                    new PdfTextCell(entryTime),
                    new PdfTextCell(heat),
                    new PdfTextCell(ooc),
                ];

                table.AddRowMayNotBreak(rowRelay);
                printSuccess = true;

                // Each relay member gets a smaller, indented row under the relay line. Filler
                // cells keep the row the same length as the relay row.
                foreach (Competitor competitor in relay.Competitors)
                {
                    PdfRow rowCompetitor =
                    [
                        new PdfSmallCell(competitor.FullName).SetPaddingLeft(10f),
                        new PdfSmallCell(competitor.BirthYear),
                        new PdfSmallCell(" "),
                        new PdfSmallCell(" "),
                        new PdfSmallCell(" "),
                        new PdfSmallCell(" "),
                    ];
                    table.AddRowMayNotBreak(rowCompetitor);
                }

                table.AddBlankRow();
            }

            // True as soon as any individual entry row or any relay row has been added to the
            // table.
            return printSuccess;
        }

        private void SetTableHeader(PdfTable table)
        {
            table.AddCell(new PdfHeaderCell(Localization.EntriesName));
            table.AddCellIf(new PdfHeaderCell(Localization.EntriesBirthYear), PrintYear);
            table.AddCell(new PdfHeaderCell(Localization.EntriesEventName));
            table.AddCellIf(new PdfHeaderCell(Localization.EntriesTime), PrintEntryTime);
            table.AddCell(new PdfHeaderCell(Localization.EntriesHeatLane));
            table.AddCell(new PdfHeaderCell(string.Empty));
            PdfPRow row = table.Rows.Last();
            table.SplitLate = true;
            SetHeaderRowBorders(row);
        }

        /// <summary>
        /// Withdrawn entries always show X. Otherwise an accepted entry shows heat and lane when
        /// PrintHeat is set (heat 2, lane 4 gives 2/4), or A when it is not. An unaccepted entry
        /// shows N, followed by its reserve position when PrintReservePosition is set (for example
        /// N3).
        /// </summary>
        private string GetHeatText(EntryBase entry)
        {
            if (entry.Withdrawn)
            {
                return "X";
            }

            if (PrintHeat)
            {
                return entry.IsAccepted ? string.Format("{0}/{1}", entry.Heat.HeatNumberText, entry.LineNumber) : string.Format("N{0}", PrintReservePosition ? entry.GetReservePosition().ToString() : string.Empty);
            }
            return entry.IsAccepted ? "A" : string.Format("N{0}", PrintReservePosition ? entry.GetReservePosition().ToString() : string.Empty);
        }

        private List<PdfColumn> GetTableColumns()
        {
            // The widths depend on PrintEntries: a full entry list gives the name most of the
            // width, while a names-only list widens the birth-year column. Each column's boolean
            // ties it to the matching print flag.
            return
            [
                new(Localization.EntriesName, PrintEntries ? 3F : 1F),
                new(Localization.EntriesBirthYear, PrintEntries ? 0.8F : 2F, PrintYear),
                new(Localization.EntriesEventName, 1.6F, PrintEntries),
                new(Localization.EntriesTime, 1.6F, PrintEntryTime && PrintEntries),
                new(Localization.EntriesHeatLane, 0.8F, PrintEntries),
                new(string.Empty, 0.5F, PrintEntries)
            ];
        }
    }
}
