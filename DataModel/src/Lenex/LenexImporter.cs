/*
 * Reads a Lenex swim-meet file, as plain XML or as an .lxf zip archive, and copies its meet data
 * into the shared DataContext. Two entry points clear ResultMessages, run validation, and then
 * fill the context from the first meet only. ImportEntriesAsync matches entries against events
 * that are already in the context. ImportResultsAsync first rebuilds the competition settings,
 * sessions, events, heats and age categories, and only then reads clubs, athletes, results and
 * relays, because each of those looks up objects created by the earlier steps. Problems found
 * while parsing go into ResultMessages as log items instead of stopping the import.
 */
using DataModel.Extensions;
using DataModel.Localizations;
using SwimMeetManager.Core;
using RalteVik.Lenex;
using RalteVik.Lenex.Model;
using System.Diagnostics;
using System.Xml.Linq;

namespace DataModel.Lenex
{
    using RalteVik = global::RalteVik;
    using StrokeType = global::RalteVik.Lenex.Model.StrokeType;

    public class LenexImporter
    {
        /// <summary>
        /// Result statuses that are kept on imported results as a disqualification; ParseResult and
        /// ParseRelayResults clear any status not listed here before building the entry.
        /// </summary>
        private static readonly ResultStatus[] DisqualificationReasons = [
                ResultStatus.Disqualified,
                ResultStatus.FalseStart,
                ResultStatus.DidNotFinish,
                ResultStatus.Disqualified,
                ResultStatus.DisqualifiedOtherStroke,
                ResultStatus.UnderwaterPull,
                ResultStatus.EightLengthsBrought,
            ];
        /// <summary>
        /// The same list instance is returned by both import methods and cleared at the start of
        /// the next import, so a caller that keeps the returned reference sees it emptied and
        /// refilled.
        /// </summary>
        public List<LogItem> ResultMessages { get; } = [];

        private readonly ILocalizationManager localizationManager;
        private readonly Settings settings;
        private readonly DataContext context;
        private CompetitionInfo Competition => context.Competition;

        /// <summary>
        /// One shared placeholder heat with number -1, assigned to every imported result whose heat
        /// id is not found in context.Heats; it is not added to context.Heats here.
        /// </summary>
        private readonly Heat fictiveHeat = new("Fiktivní rozplavba", -1, "");

        public LenexImporter(Settings settings, DataContext context, ILocalizationManager localizationManager)
        {
            this.localizationManager = localizationManager;
            this.settings = settings;
            this.context = context;
        }


        /// <summary>
        /// Adds the file's entries to events that already exist in the context, so events must be
        /// set up before this is called; returns ResultMessages.
        /// </summary>
        public async Task<List<LogItem>> ImportEntriesAsync(string file)
        {
            // The file is loaded before the messages are cleared, so a file that fails to load
            // throws out of this method and leaves the previous messages untouched.
            var lenex = await GetLenexAsync(file);
            ResultMessages.Clear();

            var validationMessages = await ValidateAsync(lenex);
            // Validator findings are only informational here; the import goes on whatever they
            // report.
            ResultMessages.AddRange(validationMessages.Select(x => LogItem.Info(x)));

            // only 1 meet in file
            if (lenex.Meets.Count > 0)
            {
                // Later meets in the same file are ignored.
                var meet = lenex.Meets.First();
                LoadEntries(meet);
            }
            else
            {
                ResultMessages.Add(LogItem.Error("Soubor neobsahuje žádný závod."));
            }

            return ResultMessages;
        }


        /// <summary>
        /// Builds the whole competition from a results file; unlike ImportEntriesAsync it adds no
        /// message when the file has no meet.
        /// </summary>
        public async Task<List<LogItem>> ImportResultsAsync(string file)
        {
            var lenex = await GetLenexAsync(file);
            ResultMessages.Clear();

            var validationMessages = await ValidateAsync(lenex);
            ResultMessages.AddRange(validationMessages.Select(x => LogItem.Info(x)));

            // only 1 meet in file
            if (lenex.Meets.Count > 0)
            {
                var meet = lenex.Meets.First();
                LoadResults(meet);
            }

            return ResultMessages;
        }


        /// <summary>
        /// Loading and parsing block on file I/O, so they run on a thread-pool thread.
        /// </summary>
        private async Task<RalteVik.Lenex.Model.Lenex> GetLenexAsync(string filePath)
        {
            return await Task.Run(() => GetLenex(filePath));
        }

        /// <summary>
        /// Files ending in .lxf (in any letter case) are read as zip archives whose first entry
        /// holds the XML; any other extension is loaded directly as XML.
        /// </summary>
        private RalteVik.Lenex.Model.Lenex GetLenex(string filePath)
        {
            XDocument document;

            var extension = Path.GetExtension(filePath);
            if (extension is not null && extension.Equals(".lxf", StringComparison.OrdinalIgnoreCase))
            {
                using var reader = new ZipReader(filePath);
                if (reader.EntriesCount == 0)
                {
                    // An archive with no entries is reported as an exception, which reaches the
                    // caller of the import method.
                    throw new Exception($"Soubor {filePath} je prázdný.");
                }
                using var stream = reader.GetFirstEntryStream();
                document = XDocument.Load(stream);
            }
            else
            {
                document = XDocument.Load(filePath);
            }

            // Turns the raw XML document into the Lenex object model used by the rest of this
            // class.
            var processor = new LenexReader();
            return processor.Load(document);
        }


        /// <summary>
        /// Runs the Lenex validator on a thread-pool thread and returns its messages as plain
        /// strings.
        /// </summary>
        private async Task<List<string>> ValidateAsync(RalteVik.Lenex.Model.Lenex lenex)
        {
            var validator = new Validator();
            return await Task.Run(() => validator.Validate(lenex));
        }


        // Validate loaded data and create entries for competitors
        private void LoadEntries(Meet meet)
        {
            // Events are read from the context, not from the file; the Lenex events are kept only
            // so that GetEvent can turn a Lenex event id into an event number.
            var events = context.Events.GetEventsSorted().ToList();
            var lenexEvents = meet.Sessions.SelectMany(x => x.Events).ToList();
            // Relays are kept per club and processed after all clubs, so a relay can name athletes
            // from any club in the file.
            var relays = new Dictionary<Club, List<Relay>>();
            // Keyed by Lenex athlete id, falling back to the new competitor's own Id; relay
            // positions are resolved through this map.
            var competitors = new Dictionary<long, Competitor>();

            foreach (var lenexClub in meet.Clubs)
            {
                #region club & competitors

                var name = lenexClub.Name;
                var nation = lenexClub.Nation;
                var shortName = lenexClub.ShortName;
                var code = lenexClub.Code;
                // A club without a name is skipped together with all its athletes and relays.
                if (string.IsNullOrEmpty(name))
                {
                    ResultMessages.Add(LogItem.Warning("Není vyplněn název klubu."));
                    continue;
                }

                // The && binds tighter than ||, so the code replaces an empty short name, or a
                // short name longer than 6 characters when a code exists. For example, short name
                // "ABCDEFGH" with code "ABC" becomes "ABC".
                if (string.IsNullOrEmpty(shortName) || shortName.Length > 6 && !String.IsNullOrEmpty(code))
                {
                    shortName = code;
                }
                // Each fallback runs only if the earlier ones left the short name empty: the code
                // comes first, then the nation.
                if (string.IsNullOrEmpty(shortName))
                {
                    shortName = nation;
                }
                if (string.IsNullOrEmpty(shortName))
                {
                    // Last resort, so that a club is never created with an empty short name.
                    shortName = new Random().Next().ToString();
                }
                // Without a contact the address is an empty string; with one, missing parts leave
                // gaps around the commas and spaces.
                var address = lenexClub.Contact == null ? "" : $"{lenexClub.Contact.Street}, {lenexClub.Contact.Zip} {lenexClub.Contact.City}, {lenexClub.Contact.Country}";
                var club = new Club(shortName, name, address, lenexClub.Contact?.Mobile, lenexClub.Contact?.Email, lenexClub.Contact?.Internet);
                if (!string.IsNullOrEmpty(nation))
                {
                    club.Country = nation;
                }

                context.Clubs.Add(club);

                // Only clubs that have relays are added to the relay map here.
                if (lenexClub.Relays.Any())
                {
                    relays.Add(club, lenexClub.Relays);
                }

                foreach (var lenexCompetitor in lenexClub.Athletes)
                {
                    var firstName = lenexCompetitor.FirstName;
                    var lastName = lenexCompetitor.LastName;
                    // A missing birth date counts as today, so the competitor gets the current
                    // year as birth year.
                    var birthDate = lenexCompetitor.BirthDate ?? DateTime.Today;
                    var license = lenexCompetitor.License;
                    // Every gender value other than Male maps to Female.
                    var gender = lenexCompetitor.Gender == GenderCompetitorType.Male ? Gender.Male : Gender.Female;

                    if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
                    {
                        ResultMessages.Add(LogItem.Warning("Závodník nemá vyplněno jméno"));
                        continue;
                    }

                    var competitor = new Competitor(firstName, lastName, string.Empty, gender, birthDate.Year, license);
                    competitor.Club = club;
                    context.Competitors.Add(competitor);
                    // Dictionary.Add throws on a duplicate key; nothing in this method catches it,
                    // so a repeated athlete id ends the whole import with an exception.
                    competitors.Add(lenexCompetitor.AthleteId ?? competitor.Id, competitor);

                    foreach (var lenexEntry in lenexCompetitor.Entries)
                    {
                        var lenexEventId = lenexEntry.EventId;
                        // The entry time is converted before the event id is checked, so an entry
                        // time that cannot be parsed throws even for entries that would be
                        // skipped.
                        TimePeriod entryTime = SwimTimeToTimePeriod(lenexEntry.EntryTime);

                        if (!lenexEventId.HasValue)
                        {
                            ResultMessages.Add(LogItem.Info("Přihláška nemá vyplněno ID disciplíny"));
                            continue;
                        }
                        // Finds the local event that has the same event number as the Lenex event
                        // with this id.
                        var eventItem = GetEvent(events, lenexEvents, lenexEventId.Value);
                        if (eventItem == null)
                        {
                            ResultMessages.Add(LogItem.Warning($"Nenalezena disciplína s ID {lenexEventId} pro přihlášku závodníka {competitor.FullName}."));
                        }

                        // The property pattern also rejects a null event, so a missing event only
                        // logs the warning above. Only individual events of type Heat get entries,
                        // and only when CanEntry accepts the competitor for one of the event's
                        // categories.
                        if (eventItem is { IsRelay: false, EventType: EventType.Heat } && competitor.CanEntry(eventItem.Categories))
                        {
                            // The flag passed to the constructor is true only for the Entry
                            // status; Withdrawn is recorded separately on the next line.
                            var entry = new EntryIndividual(entryTime, eventItem, lenexEntry.Status == EntryStatusType.Entry, competitor);
                            entry.Withdrawn = lenexEntry.Status == EntryStatusType.Withdrawn;
                            context.IndividualEntries.Add(entry);
                        }
                    }
                }

                #endregion
            }

            #region relays

            // Runs after every club is read, so the competitors map is complete when relay
            // positions are resolved.
            foreach (var item in relays)
            {
                Club club = item.Key;

                foreach (var lenexRelay in item.Value)
                {
                    var entries = ParseRelayEntries(lenexRelay, club, events, lenexEvents, competitors);
                    entries.ForEach(r =>
                    {
                        context.RelayEntries.Add(r);
                    });
                }
            }

            #endregion
        }

        // Validate loaded data and create results for competitors
        private void LoadResults(Meet meet)
        {

            int readSessions = 0;
            int readEvents = 0;
            int readClubs = 0;
            int readEntries = 0;
            int readRelays = 0;

            Stopwatch stopwatch = Stopwatch.StartNew();

            // Competition-level settings come straight from the meet; only a long-course (Lcm)
            // meet gives a 50 m pool, and every other course type gives 25.
            Competition.City = meet.City;
            Competition.PoolLength = meet.Course == CourseType.Lcm ? 50 : 25;
            Competition.DateDeadline = meet.Deadline ?? DateTime.Today;
            Competition.Title = meet.Name;
            Competition.Club = meet.Organizer;
            // Time accuracy is fixed at 2 for every imported result file.
            Competition.TimeAccuracy = 2;
            if (meet.Contact != null)
            {
                Competition.ContactPerson = meet.Contact.Name;
                Competition.Phone = meet.Contact.Mobile ?? meet.Contact.Phone;
                Competition.Email = meet.Contact.Email;
            }

            // Lane count is derived from the pool's lane range. For example, LaneMin 0 and LaneMax
            // 9 give 10 lanes starting at 0; with no pool info the defaults give 8 lanes starting
            // at 1.
            var firstLane = meet.Pool?.LaneMin ?? 1;
            var lastLane = meet.Pool?.LaneMax ?? 8;
            Competition.Lines = lastLane - firstLane + 1;
            Competition.FirstLine = firstLane;

            stopwatch.Stop();


            #region sessions & events

            stopwatch = Stopwatch.StartNew();

            // Sessions must be parsed first because they create the events, heats and categories
            // that the clubs and athletes are matched against.
            foreach (var sessionElement in meet.Sessions)
            {
                readSessions = ParseSession(sessionElement, readSessions, ref readEvents);
            }

            stopwatch.Stop();

            #endregion



            // Read only after the sessions loop, so this list contains the events just created.
            List<Event> events = context.Events.GetEventsSorted().ToList();
            var relays = new Dictionary<Club, List<Relay>>();
            var competitors = new Dictionary<long, Competitor>();

            #region club & competitors
            stopwatch = Stopwatch.StartNew();

            foreach (var clubElement in meet.Clubs)
            {
                readClubs++;

                // Each club adds its athletes to the shared competitors map, which the relay step
                // below relies on.
                readEntries += ParseClub(clubElement, events, relays, competitors, ref readRelays);
            }

            #endregion


            #region athletes

            // Relay results are resolved only after all clubs are read, so relay legs can name
            // athletes of any club.
            foreach (KeyValuePair<Club, List<Relay>> item in relays)
            {
                Club club = item.Key;

                foreach (var lenexRelay in item.Value)
                {
                    var entries = ParseRelayResults(lenexRelay, club, events, competitors);
                    entries.ForEach(r =>
                    {
                        context.RelayEntries.Add(r);
                    });
                }
            }

            #endregion

            // Competition dates span the earliest and latest session date; with no sessions, the
            // previous dates are kept.
            Session[] sessions = context.Sessions.ToArray();

            if (sessions.Length > 0)
            {
                Competition.DateSince = sessions.Min(s => s.Date).Date;
                Competition.DateTo = sessions.Max(s => s.Date).Date;
            }

            stopwatch.Stop();
        }

        /// <summary>
        /// Adds one session and its events to the context. It returns the session count, raised by
        /// one only once the session has been added, and raises eventCount once for each event
        /// added.
        /// </summary>
        private int ParseSession(RalteVik.Lenex.Model.Session sessionElement, int sessionCount, ref int eventCount)
        {
            try
            {
                // Add session
                var date = sessionElement.Date ?? DateTime.Today;
                // Sessions without a number take the next number after the sessions read so far,
                // and that number is also used in the generated name.
                var count = sessionElement.Number ?? (sessionCount + 1);
                var name = sessionElement.Name ?? $"{count}. půlden";

                // Only hours and minutes are kept; a missing time becomes the default Time.
                Time warmupSince = sessionElement.WarmupFrom.HasValue ? new Time(sessionElement.WarmupFrom.Value.Hours, sessionElement.WarmupFrom.Value.Minutes) : default;
                Time warmupTo = sessionElement.WarmupUntil.HasValue ? new Time(sessionElement.WarmupUntil.Value.Hours, sessionElement.WarmupUntil.Value.Minutes) : default;
                Time starttime = sessionElement.DayTime.HasValue ? new Time(sessionElement.DayTime.Value.Hours, sessionElement.DayTime.Value.Minutes) : default;
                var session = new Session(count, name, date, warmupSince, warmupTo, starttime, string.Empty);
                context.Sessions.Add(session);
                sessionCount++;

                foreach (var lenexEvent in sessionElement.Events)
                {
                    try
                    {
                        // The session date is passed on so that age groups can turn ages into
                        // birth years.
                        var eventItem = ParseEvent(lenexEvent, date);
                        // A null means the event's stroke or distance has no match in the
                        // settings, so the event is silently left out.
                        if (eventItem != null)
                        {
                            eventItem.Session = session;
                            context.Events.Add(eventItem);
                            eventCount++;
                        }
                    }
                    catch (Exception)
                    {
                        ResultMessages.Add(LogItem.Warning("Nepodařilo se načíst disciplínu v půldni " + session.Name + "."));
                    }
                }
            }
            catch (Exception)
            {
                // A failure in the session itself, including one before the session is added, is
                // logged and the count is returned unchanged.
                ResultMessages.Add(LogItem.Error($"Nepodařilo se načíst půlden {sessionElement.Number}."));
            }
            return sessionCount;
        }

        /// <summary>
        /// Creates the club, registers its relays (even an empty list) and imports each athlete.
        /// Any exception, including a duplicate athlete id in the competitors map, is logged as a
        /// club error and stops the reading of that club's remaining athletes.
        /// </summary>
        private int ParseClub(RalteVik.Lenex.Model.Club lenexClub, List<Event> events, Dictionary<Club, List<Relay>> relays, Dictionary<long, Competitor> competitors, ref int entriesCount)
        {
            int readClubs = 0;
            try
            {
                var name = lenexClub.Name;
                var shortName = lenexClub.ShortName;
                var code = lenexClub.Code;
                // Clubs without a nation get "CZE" as their country.
                var nation = lenexClub.Nation ?? "CZE";
                // The short name is preferred, then the code, then a random number, so the club
                // code is never empty.
                var clubCode = string.IsNullOrEmpty(shortName) ? string.IsNullOrEmpty(code) ? new Random().Next().ToString() : code : shortName;
                var address = lenexClub.Contact == null ? "" : $"{lenexClub.Contact.Street}, {lenexClub.Contact.Zip} {lenexClub.Contact.City}, {lenexClub.Contact.Country}";
                var club = new Club(clubCode, name, address, lenexClub.Contact?.Mobile, lenexClub.Contact?.Email, lenexClub.Contact?.Internet);
                club.Country = nation;
                context.Clubs.Add(club);
                relays.Add(club, lenexClub.Relays);


                // Add athletes (= competitors)
                foreach (var athlete in lenexClub.Athletes)
                {
                    // Returns null when the athlete could not be imported; in that case it is not
                    // put in the competitors map.
                    var competitor = ParseAthlete(events, ref entriesCount, athlete, club, readClubs);
                    if (competitor != null)
                    {
                        competitors.Add(athlete.AthleteId ?? competitor.Id, competitor);
                    }
                }
            }
            catch (Exception)
            {
                ResultMessages.Add(LogItem.Error("Nepodařilo se načíst klub."));
            }
            return readClubs;
        }

        /// <summary>
        /// Creates the competitor under the Lenex athlete id and turns each of the athlete's
        /// results into an individual entry. A missing athlete id makes Value throw, so the error
        /// is logged and null is returned.
        /// </summary>
        private Competitor ParseAthlete(List<Event> events, ref int entriesCount, RalteVik.Lenex.Model.Athlete athlete, Club club, int competitorsCount)
        {
            try
            {
                var birthDate = athlete.BirthDate ?? DateTime.Today;
                var gender = athlete.Gender == GenderCompetitorType.Male ? Gender.Male : Gender.Female;
                var competitor = new Competitor((long)athlete.AthleteId.Value, athlete.FirstName, athlete.LastName, string.Empty, gender, birthDate.Year, athlete.License);
                competitor.Club = club;
                // The competitor is added to the context before its results are parsed; a failing
                // result does not remove it, because ParseResult handles its own errors.
                context.Competitors.Add(competitor);
                competitorsCount++;

                foreach (var lenexResult in athlete.Results)
                {
                    EntryIndividual? entry = ParseResult(athlete, lenexResult, competitor, events);
                    // Results for an event the competitor already has an entry in, as reported by
                    // GetEntries, are dropped, so the first result read for each event id is kept.
                    if (entry != null && !competitor.GetEntries().Any(en => en.Event.Id == entry.Event.Id))
                    {
                        context.IndividualEntries.Add(entry);
                        entriesCount++;
                    }
                }
                return competitor;
            }
            catch (Exception)
            {
                ResultMessages.Add(LogItem.Error($"Nepodařilo se načíst závodníka {athlete.FirstName} {athlete.LastName} v klubu {club.Name}."));
            }
            return null;
        }

        /// <summary>
        /// Builds one event with its heats, or returns null when stroke or distance cannot be
        /// mapped. A missing event id, number or gender makes Value throw, and ParseSession catches
        /// that.
        /// </summary>
        private Event ParseEvent(RalteVik.Lenex.Model.Event lenexEvent, DateTime date)
        {
            var eventId = lenexEvent.EventId.Value;
            var eventNumber = lenexEvent.Number.Value;
            var order = lenexEvent.Order ?? 0;
            var prevEventId = lenexEvent.PrevEventId ?? -1;

            // Final and Semifinal rounds keep their type; every other round, including a missing
            // one, becomes Heat.
            var eventType = GetEventType(lenexEvent.Round);
            var gender = lenexEvent.Gender.Value switch
            {
                GenderEventType.Male => Gender.Male,
                GenderEventType.Female => Gender.Female,
                _ => Gender.Mix,
            };
            // A swim style without a relay count counts as an individual event with one leg.
            var relayCount = lenexEvent.SwimStyle?.RelayCount ?? 1;
            var length = lenexEvent.SwimStyle?.Distance ?? 0;
            var stroke = GetStroke(lenexEvent.SwimStyle);
            // The distance is matched on the total length, which is the leg distance multiplied by
            // the number of legs.
            var distance = GetDistance(length, relayCount);

            Event? eventParent = null;
            if (prevEventId >= 0)
            {
                // The parent is looked up among events already added to the context, which
                // ParseSession fills in file order, so it resolves only if the earlier round came
                // before this one in the file.
                eventParent = context.Events.TryFind(prevEventId);
            }

            // This check runs before age groups and heats are read, so a skipped event adds no
            // categories or heats.
            if (stroke == null || distance == null)
            {
                return null;
            }

            var categories = ParseAgeGroups(lenexEvent, date);
            var name = $"{distance!.Name}m {stroke!.Name} {gender.GetName(true)}";
            var eventItem = new Event(eventId, name, eventNumber, categories.ToArray(), Seeding.Normal, eventType, eventParent, distance, stroke, gender, LimitType.NoLimit, decimal.Zero);
            // Imported events are marked Finished, and both Order and Position take the Lenex
            // order, which is 0 when missing.
            eventItem.EventStatus = EventStatus.Finished;
            eventItem.Order = order;
            eventItem.Position = order;

            // Each heat goes into context.Heats under its Lenex heat id (0 when missing);
            // ParseResult and ParseRelayResults later find heats there by the result's heat id.
            foreach (RalteVik.Lenex.Model.Heat heat in lenexEvent.Heats)
            {
                try
                {
                    var heatId = heat.HeatId ?? 0;
                    var heatNumber = heat.Number ?? 0;
                    // Heat labels are produced by the localization manager from the event type and
                    // heat number, not taken from the file.
                    var heatNumberText = localizationManager.GetHeatNumberText(eventItem.EventType, heatNumber);
                    var heatName = localizationManager.GetHeatName(eventItem.EventType, heatNumberText);
                    var heatItem = new DataModel.Heat(heatId, heatName, heatNumber, heatNumberText);
                    heatItem.Event = eventItem;
                    context.Heats.Add(heatItem);
                }
                catch (Exception)
                {
                    ResultMessages.Add(LogItem.Error("Nepodařilo se načíst rozplavbu v disciplíně " + eventItem.Name + "."));
                };
            }
            return eventItem;
        }

        /// <summary>
        /// Turns the event's age groups into categories. It reuses a category found by id, then one
        /// matching on name, birth-year range and gender, and only then creates a new one, so
        /// several events can share one category.
        /// </summary>
        private List<Category> ParseAgeGroups(RalteVik.Lenex.Model.Event lenexEvent, DateTime date)
        {
            var categories = new List<Category>();

            foreach (var lenexAgeGroup in lenexEvent.AgeGroups)
            {
                try
                {
                    var year = date.Year;
                    var id = lenexAgeGroup.AgeGroupId ?? null;
                    var upperAge = lenexAgeGroup.AgeMax ?? 0;
                    var lowerAge = lenexAgeGroup.AgeMin ?? 0;
                    // Ages are converted into birth years relative to the session year. For
                    // example, with session year Y, AgeMin 10 and AgeMax 12 give BornSince Y-12
                    // and BornTo Y-10.
                    var bornSince = year - upperAge;
                    var bornTo = year - lowerAge;

                    // empty or -1 means no age limit for edge std, options
                    if (upperAge <= 0)
                    {
                        // An upper age of zero or less means no limit and becomes 100 years; a
                        // lower age of zero or less means born up to the session year.
                        upperAge = 100;
                        bornSince = year - 100;
                    }
                    if (lowerAge <= 0)
                    {
                        lowerAge = 0;
                        bornTo = year;
                    }

                    var categoryGender = lenexAgeGroup.Gender switch
                    {
                        GenderEventType.Male => Gender.Male,
                        GenderEventType.Female => Gender.Female,
                        _ => Gender.Mix,
                    };

                    Category? category = null;

                    // The id lookup is tried only for positive ids.
                    if (id != null && id > 0)
                    {
                        category = context.Categories.TryFind(id.Value);
                    }

                    if (category == null)
                    {
                        category = context.Categories.FirstOrDefault(x => x.Name == lenexAgeGroup.Name
                            && x.BornSince == bornSince && x.BornTo == bornTo && x.Gender == categoryGender);
                    }

                    if (category == null)
                    {
                        // Without a Lenex name, the short and long names are built from gender and
                        // age range, such as the gender short name followed by "10-12".
                        var shortName = lenexAgeGroup.Name ?? $"{categoryGender.GetShortName()}{lowerAge}-{upperAge}";
                        var name = lenexAgeGroup.Name ?? $"{categoryGender.GetName()} {lowerAge}-{upperAge} let";

                        // A missing id becomes 0 on the new category.
                        category = new Category(id ?? 0, shortName, name, categoryGender, bornSince, bornTo, false, RelayCategoryType.Default);
                        context.Categories.Add(category);
                    }
                    categories.Add(category);
                }
                catch (Exception)
                {
                    ResultMessages.Add(LogItem.Error($"Nepodařilo se načít věkovou kategorii v disciplíně s číslem {lenexEvent.Number}."));
                }
            }
            return categories;
        }

        /// <summary>
        /// Builds an individual entry from one Lenex result, or returns null when the event is not
        /// found or parsing fails. Failures are logged under the competitor's name.
        /// </summary>
        private EntryIndividual ParseResult(RalteVik.Lenex.Model.Athlete athlete, RalteVik.Lenex.Model.Result result, Competitor competitor, List<Event> events)
        {
            try
            {
                var entryId = result.ResultId ?? -1;
                TimePeriod timeFinal = SwimTimeToTimePeriod(result.SwimTime);
                // The entry time is the final time unless the athlete has a Lenex entry for the
                // same event, checked below.
                TimePeriod timeEntry = timeFinal;
                var heatId = result.HeatId ?? -1;
                var laneNumber = result.Lane ?? -1;
                var status = result.Status;
                var comment = result.Comment;
                var reactionTime = result.ReactionTime;
                // A missing event id makes Value throw; the catch below logs it.
                var eventItem = events.Find(result.EventId.Value);
                var heat = context.Heats.TryFind(heatId);


                if (eventItem == null)
                {
                    return null;
                }

                // Results with an unknown heat get the shared placeholder heat.
                if (heat == null)
                {
                    heat = fictiveHeat;
                }

                var lenexEntry = athlete.Entries.FirstOrDefault(e => e.EventId == result.EventId);
                if (lenexEntry != null)
                {
                    timeEntry = SwimTimeToTimePeriod(lenexEntry.EntryTime);
                }

                // is result in final and has semifinal?
                if (eventItem.EventType == EventType.Heat && eventItem.EventParent != null)
                {
                    // For a heat-type event with a parent round: when the result's heat belongs to
                    // the parent event, the result is stored under the parent event.
                    if (heat.Event?.Id == eventItem.EventParent.Id)
                    {
                        eventItem = eventItem.EventParent;
                    }
                }

                // Statuses outside DisqualificationReasons are reset to null, so they produce no
                // disqualification rule or reason.
                if (status != null && !DisqualificationReasons.Contains(status.Value))
                {
                    status = default;
                }

                // The disqualification rule takes the status description and the reason takes the
                // Lenex comment, both only when a kept status is present.
                EntryIndividual entry = new(timeEntry, eventItem, false, competitor)
                {
                    Heat = heat,
                    LineNumber = laneNumber,
                    FinalTime = timeFinal,
                    DisqualificationRule = status == null ? null : ExtensionMethods.GetDescription(status.Value),
                    DisqualificationReason = status == null ? null : comment,
                    ReactionTime = reactionTime?.ToString()
                };
                // This reads result.Status and not the filtered status, because Withdrawn is not
                // in DisqualificationReasons and was cleared above.
                if (result.Status == ResultStatus.Withdrawn)
                {
                    entry.Withdraw();
                }

                // Splits are converted separately so that one bad split is logged and skipped
                // without losing the whole result.
                var splitTimes = ParseSplits(entry, result.Splits);
                splitTimes.ForEach(s => entry.SplitTimes.Add(s));

                return entry;
            }
            catch (Exception)
            {
                ResultMessages.Add(LogItem.Error("Nepodařilo se načíst přihlášku závodníka " + competitor.FullName + "."));
                return null;
            }
        }

        /// <summary>
        /// Converts each Lenex split into a distance and time pair; a missing distance becomes 0,
        /// and a split that fails is logged with the entry and skipped.
        /// </summary>
        private List<Split> ParseSplits(EntryBase entry, List<RalteVik.Lenex.Model.Split> lenexSplits)
        {
            var splits = new List<Split>();

            foreach (var lenexSplit in lenexSplits)
            {
                try
                {
                    var length = lenexSplit.Distance ?? 0;
                    TimePeriod time = SwimTimeToTimePeriod(lenexSplit.SwimTime);
                    splits.Add(new Split(length, time));
                }
                catch (Exception)
                {
                    ResultMessages.Add(LogItem.Error($"Nepodařilo se načíst mezičas přihlášky {entry}."));
                }
            }

            return splits;
        }

        /// <summary>
        /// A null swim time falls back to the default SwimTime. The first three characters of its
        /// string form are dropped and the rest is parsed with TimePeriod.ParseExact, which throws
        /// if the remainder does not match.
        /// </summary>
        private TimePeriod SwimTimeToTimePeriod(SwimTime? swimTime)
        {
            return TimePeriod.ParseExact((swimTime ?? default)!.ToString()[3..]);
        }

        /// <summary>
        /// Builds one relay entry per relay result, following the same event, heat and status rules
        /// as ParseResult. Results whose event is not found are skipped without a message.
        /// </summary>
        private List<EntryRelay> ParseRelayResults(RalteVik.Lenex.Model.Relay lenexRelay, Club club, List<Event> events, Dictionary<long, Competitor> competitors)
        {
            var entries = new List<EntryRelay>();
            // Relays without a name use the club's short name.
            var name = lenexRelay.Name ?? club.ShortName;

            foreach (var lenexResult in lenexRelay.Results)
            {
                try
                {
                    TimePeriod timeFinal = SwimTimeToTimePeriod(lenexResult.SwimTime);
                    var heatId = lenexResult.HeatId ?? -1;
                    // A missing lane becomes 0 here, while individual results use -1.
                    var lineNumber = lenexResult.Lane ?? 0;
                    var status = lenexResult.Status;
                    var eventItem = events.Find(lenexResult.EventId.Value);
                    var heat = context.Heats.TryFind(heatId);

                    if (eventItem == null)
                    {
                        continue;
                    }

                    if (heat == null)
                    {
                        heat = fictiveHeat;
                    }

                    if (status != null && !DisqualificationReasons.Contains(status.Value))
                    {
                        status = default;
                    }

                    var relayCompetitors = FindRelayCompetitors(lenexResult.RelayPositions, competitors);
                    // Relay results carry no entry time, so the entry time is set to zero and only
                    // the final time is filled; the status description is used for both the rule
                    // and the reason.
                    EntryRelay entry = new(new TimePeriod(0), eventItem, false, name, club, relayCompetitors.ToArray())
                    {
                        Heat = heat,
                        LineNumber = lineNumber,
                        FinalTime = timeFinal,
                        DisqualificationReason = status == null ? null : ExtensionMethods.GetDescription(status.Value),
                        DisqualificationRule = status == null ? null : ExtensionMethods.GetDescription(status.Value),
                    };

                    var splitTimes = ParseSplits(entry, lenexResult.Splits);
                    splitTimes.ForEach(s => entry.SplitTimes.Add(s));
                    entries.Add(entry);
                }
                catch (Exception)
                {
                    ResultMessages.Add(LogItem.Error("Nepodařilo se načíst štafetu klubu " + club.Name + "."));
                }
            }
            return entries;
        }

        /// <summary>
        /// Builds relay entries for an entry file. The event is matched through the Lenex event
        /// number, and a relay entry whose event is not found is logged as an error and skipped.
        /// </summary>
        private List<EntryRelay> ParseRelayEntries(RalteVik.Lenex.Model.Relay lenexRelay, Club club, List<Event> events, List<RalteVik.Lenex.Model.Event> lenexEvents, Dictionary<long, Competitor> competitors)
        {
            var entries = new List<EntryRelay>();
            var name = lenexRelay.Name ?? club.ShortName;

            foreach (var lenexEntry in lenexRelay.Entries)
            {
                try
                {
                    TimePeriod entryTime = SwimTimeToTimePeriod(lenexEntry.EntryTime);
                    // A missing event id makes Value throw, and the catch below logs a relay error
                    // for the club.
                    Event eventItem = GetEvent(events, lenexEvents, lenexEntry.EventId.Value);

                    if (eventItem == null)
                    {
                        ResultMessages.Add(new LogItem($"Nenalezena disciplína s ID {lenexEntry.EventId.Value} pro štafetu {lenexRelay.Name}", Severity.Error));
                        continue;
                    }

                    var relayCompetitors = FindRelayCompetitors(lenexEntry.RelayPositions, competitors);
                    // As with individual entries, the flag is true only for the Entry status, and
                    // Withdrawn is set separately.
                    EntryRelay entry = new(entryTime, eventItem, lenexEntry.Status == EntryStatusType.Entry, name, club, relayCompetitors.ToArray())
                    {
                        Withdrawn = lenexEntry.Status == EntryStatusType.Withdrawn
                    };
                    entries.Add(entry);
                }
                catch (Exception)
                {
                    ResultMessages.Add(LogItem.Error("Nepodařilo se načíst štafetu klubu " + club.Name + "."));
                }
            }
            return entries;
        }

        /// <summary>
        /// Resolves relay positions to competitors in list order. Positions whose athlete id is
        /// missing (looked up as 0) or not in the map are dropped, so a relay can end up with fewer
        /// swimmers than legs.
        /// </summary>
        private List<Competitor> FindRelayCompetitors(List<RelayPosition> replayPositions, Dictionary<long, Competitor> competitors)
        {
            var findCompetitors = new List<Competitor>();
            foreach (var relayPosition in replayPositions)
            {
                if (competitors.TryGetValue(relayPosition.Athleteid ?? 0, out var competitor))
                {
                    findCompetitors.Add(competitor);
                }
            }
            return findCompetitors;
        }

        private EventType GetEventType(RoundType? roundType) =>
            roundType switch
            {
                RoundType.Final => EventType.Final,
                RoundType.Semifinal => EventType.Semifinal,
                _ => EventType.Heat,
            };

        private Stroke GetStroke(SwimStyle swimStyle)
        {
            // A missing swim style counts as Other. Named strokes map to fixed short names in the
            // settings; Other uses the swim style's own code, and any stroke value not listed
            // gives null, which makes ParseEvent skip the event.
            return (swimStyle?.Stroke ?? StrokeType.Other) switch
            {
                StrokeType.Butterfly => settings.Strokes.TryFindByShortName("M"),
                StrokeType.Backstroke => settings.Strokes.TryFindByShortName("Z"),
                StrokeType.Breaststroke => settings.Strokes.TryFindByShortName("P"),
                StrokeType.FreestyleSwim => settings.Strokes.TryFindByShortName("VZ"),
                StrokeType.IndividualMedley => settings.Strokes.TryFindByShortName("PZ"),
                StrokeType.MedleyRelay => settings.Strokes.TryFindByShortName("RP/PP"),
                StrokeType.BreastLeg => settings.Strokes.TryFindByShortName("RP"),
                StrokeType.FreestyleLeg => settings.Strokes.TryFindByShortName("PP"),
                StrokeType.Other => settings.Strokes.TryFindByShortName(swimStyle?.Code),
                _ => null,
            };
        }
        /// <summary>
        /// Matches on both total length and number of sections. For example, a 4x100 relay looks
        /// for length 400 with 4 sections, and an individual 100 looks for length 100 with 1
        /// section.
        /// </summary>
        private Distance GetDistance(int length, int relayCount)
        {
            length *= relayCount;
            return settings.Distances.FirstOrDefault(d => d.Length == length && d.SectionCount == relayCount);
        }

        /// <summary>
        /// Maps a Lenex event id to a local event through the event number. It returns null when
        /// either the Lenex event or a local event with that number is missing.
        /// </summary>
        private Event GetEvent(List<Event> events, List<RalteVik.Lenex.Model.Event> lenexEvents, int lenexEventId)
        {
            var lenexEvent = lenexEvents.FirstOrDefault(e => e.EventId == lenexEventId);
            Event eventResult = null;
            if (lenexEvent != null)
            {
                eventResult = events.FirstOrDefault(e => e.EventNumber == lenexEvent.Number);
            }

            return eventResult;
        }
    }
}
