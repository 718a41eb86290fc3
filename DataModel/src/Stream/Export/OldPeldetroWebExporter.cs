/*
 * Writes comma-separated text files of entries, results and the session schedule from a
 * DataContext, encoding each whole file with the context's DefaultEncoding. The entry and result
 * exports first call SetPositionsByFinalTime on every event, so the Position that GetPeldetroLine
 * reads from each entry comes from that pass. ExportSchedule builds one row per numbered event in
 * each session without touching entries. Each export starts with an empty line and overwrites the
 * target file.
 */
namespace DataModel.Stream.Export
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using DataModel.Extensions;
    using StreamBase = global::DataModel.Stream.StreamBase;

    public class OldPeldetroWebExporter : StreamBase
    {
        /// <summary>
        /// Supplied by the caller; all exports read competitors, entries, events and sessions from
        /// it.
        /// </summary>
        private readonly DataContext context;

        private CompetitionInfo Competition => this.context.Competition;

        public OldPeldetroWebExporter(DataContext context, Settings settings)
            : base(settings)
        {
            this.context = context;
        }

        public void ExportPeldetroEntries(string filePath)
        {
            // Entries use the seeding format, so this only forwards to ExportPeldetroSeeding.
            this.ExportPeldetroSeeding(filePath);
        }
        
        public void ExportPeldetroSeeding(string filePath)
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendLine();

            // Nastavit pozice pro plavce
            foreach (var evt in this.context.Events)
            {
                // This writes positions onto the entries in the context, so it must run before any
                // line is built.
                evt.SetPositionsByFinalTime(evt.GetResults(this.Competition.CompetitionType));
            }

            foreach (var competitor in this.context.Competitors)
            {
                // Withdrawn entries are skipped. Each line gets the competitor id and a quoted
                // "distance stroke" label appended after the shared columns.
                var entries = competitor.GetEntries().Where(x => !x.Withdrawn);
                foreach (var entry in entries)
                {
                    builder.Append(GetPeldetroLine(entry));
                    builder.AppendLine("," + competitor.Id + ",\"" + entry.Event.Distance.Name + " " + entry.Event.Stroke.CstvShortName + "\"");
                }
            }

            // Relays are taken per event in sorted order. Their lines carry the relay entry's own
            // id where individual lines carry the competitor id.
            foreach (var evt in this.context.Events.GetEventsSorted().Where(e => e.IsRelay))
            {
                var entries = evt.GetEntries().Where(x => !x.Withdrawn);
                foreach (var entry in entries)
                {
                    builder.Append(GetPeldetroLine(entry));
                    builder.AppendLine("," + entry.Id + ",\"" + entry.Event.Distance.Name + " " + entry.Event.Stroke.CstvShortName + "\"");
                }
            }

            // GetBytes returns no byte order mark, so the file holds only the encoded text.
            byte[] enc = this.context.DefaultEncoding.GetBytes(builder.ToString());
            File.WriteAllBytes(filePath, enc);
        }

        public void ExportPeldetroResults(string filePath)
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendLine();

            // Nastavit pozice pro plavce
            foreach (var evt in this.context.Events)
            {
                evt.SetPositionsByFinalTime(evt.GetResults(this.Competition.CompetitionType));
            }

            // Individual rows include only entries that have finished, while the relay rows below
            // include whatever GetResults returns for each relay event.
            foreach (var entry in this.context.IndividualEntries.Where(en => en.HasFinished))
            {
                builder.AppendLine(GetPeldetroLine(entry));
            }

            foreach (var evt in this.context.Events.GetEventsSorted().Where(e => e.IsRelay))
            {
                var entries = evt.GetResults(this.Competition.CompetitionType);
                foreach (var entry in entries)
                {
                    builder.AppendLine(GetPeldetroLine(entry));
                }
            }

            byte[] enc = this.context.DefaultEncoding.GetBytes(builder.ToString());
            File.WriteAllBytes(filePath ?? string.Empty, enc);
        }

        /// <summary>
        /// Exportuje rozpis do souboru
        /// </summary>
        /// <param name="filePath"></param>
        public void ExportSchedule(string filePath)
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendLine();

            // Strips every non-digit, so a time such as 8:30 becomes 830, which the D4 format
            // below pads to 0830.
            Regex timeRemoval = new Regex(@"(?:[^0-9])", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

            foreach (var session in this.context.Sessions)
            {
                // i numbers the events within a session from 1. Events numbered 0 or below are
                // left out and use no number.
                int i = 1;
                foreach (var evt in this.context.Events.Where(e => e.Session.Id == session.Id && e.EventNumber > 0))
                {
                    // Without categories, the birth range defaults to 1900 through the current
                    // year. Otherwise it spans the earliest BornSince and the latest BornTo of all
                    // categories.
                    int bornFrom = 1900;
                    int bornTo = DateTime.Today.Year;
                    // Female events get 5 and all others 1, the same coding GetPeldetroLine uses.
                    int genderCategory = evt.Gender == Gender.Female ? 5 : 1;

                    string evtType = evt.EventType == EventType.Final ? "Finále" : evt.EventType == EventType.Semifinal ? "Semifinále" : string.Empty;

                    // If the stripped text is not a number, TryParse leaves 0 and the field is
                    // written as 0000.
                    int.TryParse(timeRemoval.Replace(evt.Session.WarmUpBegin.TimeValue, string.Empty), out int warmUpBeginNormalized);
                    int.TryParse(timeRemoval.Replace(evt.Session.SessionBegin.TimeValue, string.Empty), out int sessionBeginNormalized);

                    if (evt.Categories != null && evt.Categories.Length > 0)
                    {
                        bornFrom = evt.Categories.Min(cat => cat.BornSince);
                        bornTo = evt.Categories.Max(cat => cat.BornTo);
                    }

                    builder.Append("0");
                    builder.Append(',');
                    builder.Append(this.Competition.OnlineId);
                    builder.Append(',');
                    builder.Append(evt.EventNumber);
                    builder.Append(',');
                    builder.Append("\"" + evt.Distance.Name + " " + evt.Stroke.CstvShortName + "\"");
                    builder.Append(',');
                    builder.Append("\"" + evt.Distance.Name + "\"");
                    builder.Append(',');
                    builder.Append("\"" + evt.Stroke.Name + "\"");
                    builder.Append(',');
                    // Commas in the category text become semicolons, so this quoted field holds no
                    // commas.
                    builder.Append("\"" + evt.CategoriesShortText.Replace(',', ';') + "\"");
                    builder.Append(',');
                    builder.Append("\"" + evt.CategoriesNames + "\"");
                    builder.Append(',');
                    builder.Append("\"" + bornFrom.ToString() + "\"");
                    builder.Append(',');
                    builder.Append("\"" + bornTo.ToString() + "\"");
                    builder.Append(',');
                    builder.Append("\"" + genderCategory.ToString() + "\"");
                    builder.Append(',');
                    // Only a heats-type limit is written, as an integer; other limit types give 0.
                    builder.Append(evt.EventLimit.LimitType == LimitType.HeatsLimit ? (int)evt.EventLimit.LimitValue : 0);
                    builder.Append(',');
                    builder.Append("\"" + (evt.EventType == EventType.Final ? "A" : " ") + "\"");
                    builder.Append(',');
                    builder.Append("\"" + (evt.EventType == EventType.Semifinal ? "A" : " ") + "\"");
                    builder.Append(',');
                    builder.Append("\"" + evtType + "\"");
                    builder.Append(',');
                    // The month is written without a leading zero, while the day keeps one.
                    builder.Append("\"" + evt.Session.Date.ToString("yyyy-M-dd") + "\"");
                    builder.Append(',');
                    builder.Append("\"" + string.Format("{0:D4}", warmUpBeginNormalized) + "\"");
                    builder.Append(',');
                    builder.Append("\"" + string.Format("{0:D4}", sessionBeginNormalized) + "\"");
                    builder.Append(',');
                    builder.Append(i++);
                    builder.Append(',');
                    builder.Append(session.SessionNumber);
                    builder.Append(',');
                    builder.Append("\"" + session.Name + "\"");
                    builder.Append(',');
                    builder.AppendLine("\"\"");
                }
            }

            byte[] enc = this.context.DefaultEncoding.GetBytes(builder.ToString());
            File.WriteAllBytes(filePath ?? string.Empty, enc);
        }

        private string GetPeldetroLine(EntryBase entry)
        {
            long competitorId = entry.Id;
            string clubShortName = string.Empty;
            string lastName = string.Empty;
            string firstName = string.Empty;
            // These defaults cover entries that are neither individual nor relay: the entry's own
            // id, category 1 and empty names.
            int categoryId = 1;
            string birthYear = string.Empty;
            string position = entry.Position.ToString();

            if (entry is EntryIndividual)
            {
                var individualEntry = entry as EntryIndividual;
                competitorId = individualEntry.Competitor.Id;
                clubShortName = individualEntry.Competitor.Club.ShortName;
                lastName = individualEntry.Competitor.LastName.ToUpper();
                firstName = individualEntry.Competitor.FirstName;
                categoryId = individualEntry.Competitor.Gender == Gender.Female ? 5 : 1;
                birthYear = individualEntry.Competitor.BirthYear.ToString();
            }
            else if (entry is EntryRelay)
            {
                var relayEntry = entry as EntryRelay;
                clubShortName = relayEntry.Club.ShortName;
                // Relay names go into the last-name column, cut to their first 25 characters.
                lastName = relayEntry.Name.Start(25);
                categoryId = relayEntry.Gender == Gender.Female ? 5 : 1;
            }

            // Decimal commas are turned into dots; a zero entry time is written as a fixed zero
            // time text.
            string time = entry.EntryTime.Time == 0m ? "00:00.00" : entry.EntryTime.ToString().Replace(',', '.');
            // Unaccepted entries get N instead of a heat number, and Heat is read only when the
            // entry is accepted.
            string heat = entry.IsAccepted ? entry.Heat.HeatNumberText : "N";
            string resultTime = entry.IsDisqualified ? "Diskval." : entry.FinalTime.ToString(this.Competition.TimeAccuracy).Replace(',', '.');
            int pointsAccs = entry.IsDisqualified ? 0 : entry.Points;
            // For disqualified entries the numeric time column carries a fixed value and the
            // result column the text Diskval. Otherwise the numeric column is the raw final time
            // in invariant culture.
            string metersAccess = entry.IsDisqualified ? "6039.99" : entry.FinalTime.Time.ToString(System.Globalization.CultureInfo.InvariantCulture);
            int finishedAccs = entry.IsDisqualified || !entry.HasFinished ? 0 : 1;
            // This is 1 for any event type other than Heat.
            int reached = entry.Event.EventType != EventType.Heat ? 1 : 0;

            // Without a final time, an entry that is not disqualified shows its entry time as the
            // result (empty if that is zero too) and 0 in the numeric time column.
            if (entry.FinalTime.Time == 0m && !entry.IsDisqualified)
            {
                resultTime = entry.EntryTime.Time == 0m ? string.Empty : time;
                metersAccess = entry.FinalTime.Time.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Column order: fixed 0, competition online id, competitor or entry id, club, names,
            // category, birth year, event number, event, entry time, heat, lane, result time,
            // points, position, finished flag, reached flag, numeric time.
            var row = new CsvRow();
            row.Add(0);
            row.Add(this.Competition.OnlineId);
            row.Add(competitorId);
            row.AddText(clubShortName);
            row.AddText(lastName);
            row.AddText(firstName);
            row.AddText(categoryId);
            row.AddText(birthYear);
            row.Add(entry.Event.EventNumber);
            row.AddText(entry.Event);
            row.AddText(time);
            row.AddText(heat);
            row.AddText(entry.LineNumber);
            row.AddText(resultTime);
            row.Add(pointsAccs);
            row.Add(position);
            row.Add(finishedAccs);
            row.Add(reached);
            row.Add(metersAccess);

            // The row ends without a line break, so callers can append more columns or the line
            // break themselves.
            return row.GetLine(',');
        }
    }
}
