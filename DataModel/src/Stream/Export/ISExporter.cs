/*
 * Builds a semicolon-separated results text for the competition held in the shared DataContext,
 * then either saves it to a file or uploads it through IExportResultsClient with the stored
 * competition id and token. ExportResults and ExportToIS both call ExportResultsInternal. That
 * method writes a header block and then one line per result of each finished event, computing tied
 * positions and optionally filtering by club. GetResultLine turns one entry into a row, adding
 * split columns through SetSplits and, for qualifying relays, a second line for the first swimmer.
 * TestConnection and ExportToIS report outcomes through IDialogService instead of throwing.
 */
using System.Text;
using SwimMeetManager.Core.Services;

namespace DataModel.Stream.Export
{
    using global::DataModel;
    using global::DataModel.Extensions;
    using global::DataModel.Services;
    using global::SwimMeetManager.Core;
    using global::RalteVik.RestApi;

    public class ISExporter
    {
        /// <summary>
        /// Used for every row this class builds, including the extra relay line.
        /// </summary>
        protected static readonly char ColumnSeparator = ';';
        /// <summary>
        /// Resolved from the Repository when the instance is created. Competition and the event
        /// list are read from it on each export, so later changes to the context show up in the
        /// next export.
        /// </summary>
        private readonly DataContext context = Repository.Resolve<DataContext>();
        private readonly IExportResultsClient exportResultsClient;
        private readonly IDialogService dialogService;
        private readonly IServiceLogger serviceLogger;
        private readonly string competitionId;
        private readonly string token;

        public CompetitionInfo Competition => this.context.Competition;

        /// <summary>
        /// The id and token are kept for every upload and last-update query this instance makes.
        /// The client, dialog and logger services are resolved once here.
        /// </summary>
        public ISExporter(string competitionId, string token)
        {
            this.exportResultsClient = Repository.Resolve<IExportResultsClient>();
            this.dialogService = Repository.Resolve<IDialogService>();
            this.serviceLogger = Repository.Resolve<IServiceLogger>();
            this.competitionId = competitionId;
            this.token = token;
        }

        /// <summary>
        /// Exportuje výsledky a aktualizuje informaci o datu nahrání na aISu
        /// </summary>
        /// <param name="filePath">Cesta k uložení vygenerovaného souboru</param>
        /// <param name="clubs">filtr pro výpis - kluby</param>
        /// <param name="encoding">Kódová stránka</param>
        public void ExportResults(string filePath, List<Club> clubs, Encoding encoding)
        {
            // Only null or empty is rejected here; other path problems surface from
            // File.WriteAllText.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("'filePath' cannot be null or empty", nameof(filePath));
            }

            // clubs may be null, which exports the results of every club.
            string resultsToExport = ExportResultsInternal(clubs);
            File.WriteAllText(filePath, resultsToExport, encoding);
        }

        /// <summary>
        /// Zjišťuje datum posledního nahrání z ISonline
        /// </summary>
        /// <returns></returns>
        public async Task TestConnection()
        {
            try
            {
                // A result without a value means no upload is recorded, which is reported as
                // information, not as an error.
                var result = await this.exportResultsClient.GetLastUpdate(competitionId, token);
                if (result.HasValue)
                {
                    this.dialogService.ShowInfo($"Datum nahrání výsledků k závodu: {result.Value:dd.MM.yyyy HH:mm:ss}");
                }
                else
                {
                    this.dialogService.ShowInfo($"K závodu zatím nebyly nahrány výsledky.");
                }
            }
            catch (ExportResultsException ex)
            {
                // Client export errors show only their message; any other exception goes to the
                // dialog with a generic text. Neither is rethrown.
                this.dialogService.ShowError($"{ex.Message}");
            }
            catch (Exception ex)
            {
                this.dialogService.ShowError(ex, "Došlo k neočekávané chybě");
            }
        }

        /// <summary>
        /// Generuje soubor a odešle jej na aISonline
        /// </summary>
        /// <param name="clubs">filtr pro výpis - kluby</param>
        /// <param name="encoding">kódová stránka souboru</param>
        /// <returns></returns>
        public async Task<bool> ExportToIS(List<Club> clubs, Encoding encoding)
        {
            try
            {
                // The text is built inside the try block, so a failure while building it lands in
                // the same catch blocks and yields false.
                string resultsText = this.ExportResultsInternal(clubs);
                await this.exportResultsClient.ExportResults(resultsText, this.competitionId, this.token, encoding);

                return true;
            }
            catch (ExportResultsException ex)
            {
                this.dialogService.ShowError($"{ex.Message}");
            }
            catch (Exception ex)
            {
                // Unexpected failures are logged before the error is shown; ExportResultsException
                // is shown without logging.
                await this.serviceLogger.LogErrorAsync(ex);
                this.dialogService.ShowError(ex, "Došlo k neočekávané chybě");
            }

            return false;
        }

        private string ExportResultsInternal(List<Club> clubs)
        {
            var builder = new StringBuilder();
            // The header block is eight lines: online id, title, start date, city, pool length,
            // export time, timing code and a fixed marker. It is followed by 11 blank lines before
            // the result rows.
            builder.AppendLine(this.Competition.OnlineId);
            builder.AppendLine(this.Competition.Title);
            builder.AppendLine(this.Competition.DateSince.ToString("dd.MM.yyyy"));
            builder.AppendLine(this.Competition.City);
            builder.AppendLine(this.Competition.PoolLength.ToString());
            // This is the local time at the moment the text is built, so two exports of the same
            // data differ in this line.
            builder.AppendLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
            builder.AppendLine(GetTimingShortName(this.Competition.Timing));
            builder.AppendLine("PLM50");
            WriteEmptyRows(builder, 11);

            // Only events marked Finished are exported, in the order GetEventsSorted gives.
            var events = this.context.Events.GetEventsSorted().Where(x => x.EventStatus == EventStatus.Finished).ToList();

            // Positions are derived here, not read from the entries. Equal final times share the
            // position of the first of them, and the next time skips ahead. Example with final
            // times 60, 61, 61, 62: the first gets 1 because time starts at 0, the second gets 2,
            // the third keeps 2 because its time matches, and the fourth gets 4 from
            // entryPosition.
            int competitorPosition = 1;
            int entryPosition = 1;
            decimal time = 0;
            foreach (var evt in events)
            {
                var entries = evt.GetResults(this.Competition.CompetitionType);
                foreach (var entry in entries)
                {
                    var pos = competitorPosition;
                    if (time != entry.FinalTime.Time)
                    {
                        pos = entryPosition;
                        competitorPosition = entryPosition;
                    }

                    // The club filter decides only which lines are written. Positions are still
                    // counted over every entry, so a filtered export keeps the overall ranking
                    // numbers.
                    if (clubs == null || clubs.Contains(entry.Club))
                    {
                        builder.AppendLine(this.GetResultLine(entry, pos));
                    }

                    entryPosition++;
                    time = entry.FinalTime.Time;
                }

                // The counters and the previous time are reset so each event is ranked from 1.
                time = 0;
                entryPosition = 1;
                competitorPosition = 1;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Return string name for timing
        /// </summary>
        /// <param name="timing"></param>
        /// <returns></returns>
        private string GetTimingShortName(Timing timing)
        {
            // Timing values other than the three handled here give an empty timing line in the
            // header.
            var result = string.Empty;

            switch (timing)
            {
                case Timing.Manual:
                    result = "R";
                    break;
                case Timing.Automatic:
                    result = "C";
                    break;
                case Timing.Semiautomatic:
                    result = "P";
                    break;
            }

            return result;
        }

        private string GetResultLine(EntryBase entry, int position)
        {
            const string EmptyName = " ";
            string line = string.Empty;


            var @event = entry.Event;
            var relayEntry = entry as EntryRelay;

            string lastName = string.Empty;
            string firstName = string.Empty;
            string birthYear = string.Empty;
            string gender = string.Empty;
            string clubShortName = string.Empty;
            string clubCountry = string.Empty;

            // Points count only for finished entries. Heat and lane fall back to "0" when the
            // entry is not accepted, and Heat is read only for accepted entries.
            int points = entry.HasFinished ? entry.Points : 0;
            string heat = entry.IsAccepted ? entry.Heat.HeatNumberText : "0";
            string lineNumber = entry.IsAccepted ? entry.LineNumber.ToString() : "0";
            string time = entry.FinalTime.ToString(this.Competition.TimeAccuracy);
            string registrationId = string.Empty;

            string relayCompetitor1 = EmptyName;
            string relayCompetitor2 = EmptyName;
            string relayCompetitor3 = EmptyName;
            string relayCompetitor4 = EmptyName;

            // Disqualification overrides the values above: zero points, the fixed time text and
            // position 0, whatever tie position was passed in.
            if (entry.IsDisqualified)
            {
                points = 0;
                time = "99:99,99";
                position = 0;
            }

            // Entries that are neither individual nor relay keep empty strings for the personal
            // and club fields.
            if (entry is EntryIndividual individualEntry)
            {
                lastName = individualEntry.Competitor.LastName.ToUpperInvariant();
                firstName = individualEntry.Competitor.FirstName;
                birthYear = individualEntry.Competitor.BirthYear.ToString();
                gender = individualEntry.Competitor.Gender.GetShortNameInvariant();
                clubShortName = individualEntry.Competitor.Club.ShortName;
                clubCountry = individualEntry.Competitor.Club.Country;
                registrationId = individualEntry.Competitor.RegistrationId;
            }
            else if (relayEntry != null)
            {
                lastName = relayEntry.Name;
                gender = relayEntry.Gender.GetShortNameInvariant();
                clubShortName = relayEntry.Club.ShortName;
                clubCountry = relayEntry.Club.Country;
                // Up to four relay swimmers fill the last four columns; missing ones stay as a
                // single space.
                relayCompetitor1 = GetRelayCompetitorName(relayEntry, 0);
                relayCompetitor2 = GetRelayCompetitorName(relayEntry, 1);
                relayCompetitor3 = GetRelayCompetitorName(relayEntry, 2);
                relayCompetitor4 = GetRelayCompetitorName(relayEntry, 3);
            }

            var row = new CsvRow();

            // Column order: event number, event label, position, registration id, names, birth
            // year, gender, club, country, time, points, heat, lane, date, 29 split columns, then
            // four relay swimmer cells. GetRelayCompetitorResult mirrors this layout.
            row.Add(@event.EventNumber);
            row.AddText(@event.Distance.Name + @event.Stroke.CstvShortName);
            row.Add(position);
            row.AddText(registrationId);
            row.AddText(lastName);
            row.AddText(firstName);
            row.AddText(birthYear);
            row.AddText(gender);
            row.AddText(clubShortName);
            row.AddText(clubCountry);
            row.AddText(time);
            row.Add(points);
            row.Add(heat);
            row.Add(lineNumber);
            row.Add(@event.Session.Date, "dd.MM.yyyy");
            this.SetSplits(entry, row, null);
            row.AddText(relayCompetitor1);
            row.AddText(relayCompetitor2);
            row.AddText(relayCompetitor3);
            row.AddText(relayCompetitor4);

            line = row.GetLine(ColumnSeparator);
            
            // Přidání "sloučeného" štafetového času v 5. vrstvě
            if (relayEntry != null && relayEntry.HasFinished && !relayEntry.IsDisqualified && relayEntry.Gender != Gender.Mix)
            {
                // lengthPart is one leg's length; for example, 400 m over 4 sections gives 100.
                // The split at that distance is the first swimmer's time.
                int lengthPart = @event.Distance.Length / @event.Distance.SectionCount;

                if (relayEntry.SplitTimes[lengthPart] is Split split)
                {
                    if (split.Time.Time > 0 && relayEntry.Competitors.Any())
                    {
                        // The extra line is joined with CR LF inside the returned string, so the
                        // caller's single AppendLine writes both lines.
                        line += "\r\n" + this.GetRelayCompetitorResult(relayEntry, split);
                    }
                }
            }

            return line;
        }

        /// <summary>
        /// Vrací element informací o štafetovém plavci pro 5. vrstvu exportu
        /// </summary>
        /// <param name="relay"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetRelayCompetitorName(EntryRelay relay, int index)
        {
            // Indices past the swimmer count give a single space, matching the EmptyName
            // placeholder.
            if (relay.Competitors.Length > index)
            {
                var competitor = relay.Competitors[index];
                return $"{competitor.LastName.ToUpper()} {competitor.FirstName} {competitor.BirthYear}";
            }

            return " ";
        }

        /// <summary>
        /// Vrací element pro 5. vrstvu pro první plavce ve štafetě s časem, který odpovídá rozdílu časů
        /// </summary>
        /// <param name="relay"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        private string GetRelayCompetitorResult(EntryRelay relay, Split split)
        {
            // The only caller checks Competitors.Any() first, so First does not throw here.
            var firtsCompetitor = relay.Competitors.First();
            int distance = split.Distance;
            string heat = relay.IsAccepted ? relay.Heat.HeatNumberText : "0";
            string lineNumber = relay.IsAccepted ? relay.LineNumber.ToString() : "0";

            var row = new CsvRow();

            // This row uses event number 999 and distance plus stroke code, with stroke code "O"
            // replaced by "Z". The position and points cells hold a single space.
            row.Add(999);
            row.AddText($"{distance} {(relay.Event.Stroke.CstvShortName.Equals("O", StringComparison.OrdinalIgnoreCase) ? "Z" : relay.Event.Stroke.CstvShortName)}");
            row.Add(" ");
            row.AddText(firtsCompetitor.RegistrationId);
            row.AddText(firtsCompetitor.LastName.ToUpper());
            row.AddText(firtsCompetitor.FirstName);
            row.AddText(firtsCompetitor.BirthYear.ToString());
            row.AddText(firtsCompetitor.Gender.GetShortNameInvariant());
            row.AddText(firtsCompetitor.Club.ShortName);
            row.AddText(firtsCompetitor.Club.Country);
            row.AddText(split.Time.ToString(this.Competition.TimeAccuracy));
            row.Add(" ");
            row.Add(heat);
            row.Add(lineNumber);
            row.Add(relay.Event.Session.Date, "dd.MM.yyyy");
            // Passing a quarter of the distance limits splits to the first leg. For 400 m the
            // cutoff is 100, so only the 50 m split is filled.
            this.SetSplits(relay, row, relay.Event.Distance.Length / 4);
            row.AddText(" ");
            row.AddText(" ");
            row.AddText(" ");
            row.AddText(" ");

            return row.GetLine(ColumnSeparator);
        }

        /// <summary>
        /// Metoda nastavuje do dat meziřasy plavce
        /// </summary>
        /// <param name="entry">plavec</param>
        /// <param name="row">data</param>
        /// <param name="firstRelayCompetitorDistance">Poslední vzdálenost, u které je uval čas pro štafety. </param>
        private void SetSplits(EntryBase entry, CsvRow row, int? firstRelayCompetitorDistance)
        {
            // Null means no cutoff, because the loop never reaches 1500.
            firstRelayCompetitorDistance = firstRelayCompetitorDistance ?? 1500;

            for (int i = 50; i < 1500; i += 50) // Takto nastaveno, aby se zobrazilo 30 sloupců a neřešil se nesoulad v CSV souboru u disciplín kratších jak 1500 metrů
            {
                // A split cell is empty when the entry has not finished, is disqualified or has no
                // split recorded at that distance.
                var split = entry.HasFinished && !entry.IsDisqualified && entry.SplitTimes[i] != null ? entry.SplitTimes[i].Time.ToString(this.Competition.TimeAccuracy) : string.Empty;
                row.AddText(i < firstRelayCompetitorDistance.Value ? split : string.Empty);
            }
        }

        /// <summary>
        /// Zaspání prázdných řádků do textové zprávy
        /// </summary>
        /// <param name="sb">INstance stringbuilderu</param>
        /// <param name="rowsCount">Počet prázdných řádk</param>
        private static void WriteEmptyRows(StringBuilder sb, int rowsCount)
        {
            // A rowsCount of zero or less writes nothing.
            if (sb == null)
            {
                throw new ArgumentNullException(nameof(sb));
            }

            for (int i = 0; i < rowsCount; i++)
            {
                sb.AppendLine();
            }
        }
    }

}
