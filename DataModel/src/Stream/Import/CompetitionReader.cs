/*
 * Imports a whole competition from a semicolon-delimited text export into the shared data context.
 * LoadCompetition reads fixed header lines into Competition, then passes each remaining non-blank
 * line to LoadResult. LoadResult finds or creates the session, event, heat, club and competitors
 * the row refers to, and adds an individual or relay entry with its final time, lane and splits.
 * Every lookup goes through the context collections, so later rows that repeat a day, event
 * number, heat, club or swimmer reuse objects created by earlier rows, and row order decides which
 * row creates them. A row that throws is skipped without stopping the import.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataModel.Extensions;
using DataModel.Localizations;

namespace DataModel.Stream.Import
{
    public class CompetitionReader : ImportReader
    {
        public CompetitionReader(
            Settings settings,
            ILocalizationManager localizationManager,
            DataContext context) : base(settings, localizationManager, context)
        {
        }

        public void LoadCompetition(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Soubor {filePath} se napodařilo nalést.");
            }

            var bytes = File.ReadAllBytes(filePath);
            // The bytes are decoded with the context's default encoding rather than a detected
            // one, so names come through intact only if the export uses that encoding.
            var text = context.DefaultEncoding.GetString(bytes);
            // Splitting on CRLF, CR or LF accepts any line-ending convention; CRLF is tried first,
            // so a Windows line break yields one split, not two.
            var lines = Regex.Split(text, "\r\n|\r|\n");

            // This cursor is passed by reference to the header reads so they move it, and the
            // result loop starts wherever the header ends.
            var index = 0;

            Competition.OnlineId = GetNextLine(lines, ref index);
            Competition.Title = GetNextLine(lines, ref index);
            // The export carries a single date, so the start, end and entry deadline are all set
            // to it.
            Competition.DateSince = ParseDate(GetNextLine(lines, ref index), "dd.MM.yyyy");
            Competition.DateTo = Competition.DateSince;
            Competition.DateDeadline = Competition.DateSince;
            Competition.City = GetNextLine(lines, ref index);
            int.TryParse(GetNextLine(lines, ref index), out var poolLength);
            // Only an exact 50 gives a long-course pool; any other number, or text that fails to
            // parse and leaves 0, falls back to 25.
            Competition.PoolLength = poolLength == 50 ? 50 : 25;
            // This header line is parsed and its value discarded; the call still moves the cursor
            // past it.
            ParseDate(GetNextLine(lines, ref index), "dd.MM.yyyy");
            var timingText = GetNextLine(lines, ref index);
            
            Competition.TimeAccuracy = 2;
            
            // Only the letter R, in either case, selects manual timing; an empty or any other
            // value means automatic.
            Competition.Timing = 
                timingText.Equals("R", StringComparison.OrdinalIgnoreCase)
                    ? Timing.Manual
                    : Timing.Automatic;

            for (var lineCount = lines.Length; index < lineCount; index++)
            {
                var line = lines[index];
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                // An exception from a row is swallowed, so a malformed line skips only that row,
                // though sessions, events, heats, clubs or competitors it created before failing
                // stay in the context.
                try
                {
                    LoadResult(line);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Columns are read strictly by position through index++, so adding or removing one read
        /// shifts every later column.
        /// </summary>
        private void LoadResult(string line)
        {
            var row = new Row(line, ColumnSeparator);
            // 22 is exactly the number of columns read below: twelve fields from event number to
            // lane, the session date, five split times and four relay-member columns.
            if (row.Columns.Count < 22)
            {
                return;
            }

            var index = 0;

            // An unparsable event number becomes 0 and the row goes on; rows numbered 999 are
            // dropped.
            _ = int.TryParse(row[index++], out var eventNumber);
            if (eventNumber == 999)
            {
                return;
            }
            
            if (!ParseEvent(row[index++], out var distance, out var stroke))
            {
                return;
            }

            int.TryParse(row[index++], out var lap);

            var lastName = row[index++].Capitalize();
            var firstName = row[index++];
            int.TryParse(row[index++], out var birthYear);
            var gender = ParseGender(row[index++]);
            var clubShortName = row[index++];
            var timeText = row[index++];
            var timePeriod = new TimePeriod(timeText);

            int.TryParse(row[index++], out var modeNumber);
            var competitorRegistrationId = row[index++];
            bool isRelay = false;
            // A numeric value is the heat number. A non-numeric one is a relay letter mapped to a
            // heat by its place in the alphabet, e.g. 'c' gives 'C' - 'A' + 1 = 3. An empty value
            // leaves serieNumber at 0.
            if (!int.TryParse(competitorRegistrationId, out var serieNumber) && !string.IsNullOrEmpty(competitorRegistrationId)) 
            {
                isRelay = true;
                serieNumber = char.ToUpper(competitorRegistrationId[0]) - 'A' + 1;
            }

            int.TryParse(row[index++], out var lineNumber);
            if (lineNumber < Competition.FirstLine)
            {
                Competition.Lines += Competition.FirstLine - lineNumber;
                Competition.FirstLine = lineNumber;
            }

            if (lineNumber > Competition.Lines + Competition.FirstLine - 1)
            {
                Competition.Lines = lineNumber - Competition.FirstLine + 1;
            }

            var sessionDate = ParseDate(row[index++], "dd.MM.yyyy");
            var s50 = new TimePeriod(row[index++]);
            var s100 = new TimePeriod(row[index++]);
            var s200 = new TimePeriod(row[index++]);
            var s400 = new TimePeriod(row[index++]);
            var s800 = new TimePeriod(row[index++]);

            // Each relay-member column holds a space-separated last name, first name and birth
            // year; a column with fewer than three parts leaves its row of the array null.
            var relayNumberSplits = new string[4, 3];

            for (var i = 0; i < 4; i++)
            {
                var relaySplit = row[index++].Split(' ');
                if (relaySplit.Length >= 3)
                {
                    relayNumberSplits[i, 0] = relaySplit[0];
                    relayNumberSplits[i, 1] = relaySplit[1];
                    relayNumberSplits[i, 2] = relaySplit[2];
                }
            }

            // Sessions are matched by calendar day only. A new one gets Count + 1 as its id and a
            // name built from it, e.g. with two sessions already present it becomes 3. Den.
            var session = context.Sessions.FirstOrDefault(s =>
                s.Date.Year == sessionDate.Year && s.Date.Month == sessionDate.Month && s.Date.Day == sessionDate.Day);
            if (session == null)
            {
                var sessionId = context.Sessions.Count + 1;
                session = new Session(
                    sessionId,
                    sessionId + ". Den",
                    sessionDate,
                    new Time(),
                    new Time(),
                    new Time(),
                    string.Empty);
                context.Sessions.Add(session);
            }

            // Event numbers are matched within the session, so the same number on another day
            // makes a separate event. A created event is named from distance, stroke and gender
            // and marked finished.
            var @event = context.Events.FirstOrDefault(e => e.Session.Id == session.Id && e.EventNumber == eventNumber);
            if (@event == null)
            {
                @event = new Event(
                    $"{distance.Name} {stroke.Name} {gender.GetName(true)}",
                    eventNumber,
                    [],
                    Seeding.Normal,
                    EventType.Heat,
                    null,
                    distance,
                    stroke,
                    gender,
                    LimitType.NoLimit,
                    0);
                @event.Session = session;
                context.Events.Add(@event);
                @event.EventStatus = EventStatus.Finished;
            }

            // The heat is resolved before branching, so individual and relay entries both use it.
            var heat = GetHeat(@event, serieNumber);

            // Clubs are matched by short name ignoring case; an unknown one is created with the
            // short name also used as its full name.
            var club = context.Clubs.FirstOrDefault(c => c.ShortName.Equals(clubShortName, StringComparison.OrdinalIgnoreCase));
            if (club == null)
            {
                club = new Club(
                    clubShortName,
                    clubShortName,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);
                context.Clubs.Add(club);
            }
            
            // Individual versus relay handling is decided by the event's own relay flag.
            if (!@event.IsRelay)
            {
                var competitor = GetCompetitor(club, firstName, lastName, birthYear, gender, string.Empty);
                
                // GetEntry returns null when this swimmer already has an entry in the event, so a
                // repeated row for the same swimmer and event is ignored.
                var entry = GetEntry(@event, competitor);
                if (entry == null)
                {
                    return;
                }

                // The time 99:99,99 marks a disqualification; that value is still stored as the
                // final time below.
                if (timePeriod.Time == new TimePeriod("99:99,99").Time)
                {
                    entry.DisqualificationRule = "DSQ";
                    entry.DisqualificationReason = "DSQ";
                }
                
                entry.FinalTime = timePeriod;
                entry.LineNumber = lineNumber;
                entry.Heat = heat;
                SetSplits(entry, s50, s100, s200, s400, s800);
                context.IndividualEntries.Add(entry);
            }
            else
            {
                // One competitor per relay leg, capped at four because the row has four member
                // columns: SectionCount 4 or more takes all four members, fewer sections take that
                // many.
                var competitors = new Competitor[@event.Distance.SectionCount < 4 ? @event.Distance.SectionCount : 4];
                for (var i = 0; i < competitors.Length; i++)
                {
                    if (!int.TryParse(relayNumberSplits[i, 2], out var competitorBirthYear))
                    {
                        // A missing or non-numeric birth year falls back to 1900, so the member
                        // can still be matched or created.
                        competitorBirthYear = 1900;
                    }
                    // Relay columns list the last name first, so parts 1 and 0 go to the
                    // first-name and last-name arguments; members take the event's gender.
                    var competitor = GetCompetitor(
                        club,
                        relayNumberSplits[i, 1],
                        relayNumberSplits[i, 0],
                        competitorBirthYear,
                        gender,
                        string.Empty);
                    competitors[i] = competitor;
                }
                
                // For relays the row's last-name column holds the team name.
                var relay = new EntryRelay(
                    new TimePeriod(),
                    @event,
                    false,
                    lastName,
                    club,
                    competitors);
                
                if (timePeriod.Time == new TimePeriod("99:99,99").Time)
                {
                    relay.DisqualificationRule = "DSQ";
                    relay.DisqualificationReason = "DSQ";
                }
                
                relay.FinalTime = timePeriod;
                relay.LineNumber = lineNumber;
                relay.Heat = heat;
                SetSplits(relay, s50, s100, s200, s400, s800);
                context.RelayEntries.Add(relay);
            }
        }

        /// <summary>
        /// Adds only intermediate splits: a split point must be shorter than the race and its time
        /// positive. For a 200 m race with all five times, only the 50 and 100 splits are added,
        /// since 200 is the finish and 400 and 800 exceed it.
        /// </summary>
        private void SetSplits(EntryBase entry, TimePeriod s50, TimePeriod s100, TimePeriod s200, TimePeriod s400, TimePeriod s800)
        {
            var distance = entry.Event.Distance;
            
            if (distance.Length > 50 && s50.Time > 0)
            {
                entry.SplitTimes.Add(new Split(50, s50));
            }
            
            if (distance.Length > 100 && s100.Time > 0)
            {
                entry.SplitTimes.Add(new Split(100, s100));
            }
            
            if (distance.Length > 200 && s200.Time > 0)
            {
                entry.SplitTimes.Add(new Split(200, s200));
            }
            
            if (distance.Length > 400 && s400.Time > 0)
            {
                entry.SplitTimes.Add(new Split(400, s400));
            }
            
            if (distance.Length > 800 && s800.Time > 0)
            {
                entry.SplitTimes.Add(new Split(800, s800));
            }
        }

        /// <summary>
        /// Matches by first and last name ignoring case, birth year and gender. Club and
        /// registration id are not part of the match, so a swimmer listed under another club reuses
        /// the first record and keeps its original club.
        /// </summary>
        private Competitor GetCompetitor(Club club, string firstName, string lastName, int birthYear, Gender gender, string registrationId)
        {
            var competitor = context.Competitors.FirstOrDefault(c =>
                c.FirstName.Equals(firstName, StringComparison.OrdinalIgnoreCase) &&
                c.LastName.Equals(lastName, StringComparison.OrdinalIgnoreCase) &&
                c.BirthYear == birthYear && c.Gender == gender);
            if (competitor == null)
            {
                competitor = new Competitor(firstName, lastName, string.Empty, gender, birthYear, registrationId);
                competitor.Club = club;
                context.Competitors.Add(competitor);
            }

            return competitor;
        }

        /// <summary>
        /// Any entry of this competitor in the event, found by event id, yields null rather than
        /// the entry, so callers read null as already entered. Otherwise a new entry is built but
        /// not added to the context; the caller adds it.
        /// </summary>
        private EntryIndividual GetEntry(Event evt, Competitor competitor)
        {
            var existing = competitor.GetEntries().FirstOrDefault(e => e.Event.Id == evt.Id);
            if (existing != null)
            {
                return null;
            }
            
            return new EntryIndividual(new TimePeriod(), evt, false, competitor);
        }

        /// <summary>
        /// Heats are keyed by event id and heat number; a new heat takes its number text and name
        /// from the localization manager for the event type and is linked to the event before being
        /// added.
        /// </summary>
        private Heat GetHeat(Event evt, int heatNumber)
        {
            var heat = context.Heats.FirstOrDefault(h => h.Event.Id == evt.Id && h.HeatNumber == heatNumber);
            if (heat == null)
            {
                var heatNumberText = localizationManager.GetHeatNumberText(evt.EventType, heatNumber);
                heat = new Heat(localizationManager.GetHeatName(evt.EventType, heatNumberText), heatNumber, heatNumberText);
                heat.Event = evt;
                context.Heats.Add(heat);
            }

            return heat;
        }

        /// <summary>
        /// The last character is the stroke code and everything before it, with spaces removed, is
        /// the distance: for 100 V the distance text is 100 and the stroke text V. The first
        /// distance whose name starts with that text and the first stroke whose short code contains
        /// the letter win, so list order in Settings settles ties. An empty name makes Substring
        /// throw, which drops the row.
        /// </summary>
        private bool ParseEvent(string eventName, out Distance distance, out Stroke stroke)
        {
            var distanceName = eventName.Substring(0, eventName.Length - 1).Replace(" ", "");
            var strokeName = Convert.ToString(eventName.LastOrDefault());

            distance = Settings.Distances.FirstOrDefault(d => d.Name.StartsWith(distanceName, StringComparison.OrdinalIgnoreCase));
            stroke = Settings.Strokes.FirstOrDefault(s => s.CstvShortName.ToUpperInvariant().Contains(strokeName.ToUpperInvariant()));
            
            // Succeeds when either lookup matches, so one of the two outputs may still be null.
            return distance != null || stroke != null;
        }
    }
}
