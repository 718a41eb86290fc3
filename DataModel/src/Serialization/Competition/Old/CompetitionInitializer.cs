/*
 * Loads a format V2 competition file, already read into CompetitionData, into an existing
 * DataContext and also adds to the shared Settings. InitCompetition copies the header values onto
 * context.Competition, then runs a fixed sequence of Init steps that build objects through a
 * CompetitionMapper holding the same context and settings. The order matters because later steps
 * look up, by id, objects that earlier steps put into the context or settings. Items whose owner
 * cannot be found are skipped, and parent ids that point nowhere are reset to 0.
 */
using DataModel.Extensions;
using System.Linq;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// Třída pro inicializaci DataContext ze souboru formátu V2
    /// </summary>
    public class CompetitionInitializer
    {
        /// <summary>
        /// Target of the import; every Init step writes into its collections and later steps read
        /// from them.
        /// </summary>
        private readonly DataContext context;
        /// <summary>
        /// Shared distance and stroke catalogue; MapToEvent resolves names against it, so
        /// InitDistances and InitStrokes extend it before events are built.
        /// </summary>
        private readonly Settings settings;

        /// <summary>
        /// Vytvoří instanci třídy
        /// </summary>
        /// <param name="context"></param>
        /// <param name="settings"></param>
        public CompetitionInitializer(DataContext context, Settings settings)
        {
            this.context = context;
            this.settings = settings;
        }

        /// <summary>
        /// Inicializace DataContext objektu daty loaderu
        /// </summary>
        public void InitCompetition(CompetitionData data)
        {

            // The header is written onto the existing Competition object rather than a new one, so
            // values not copied here keep whatever the context already held.
            CompetitionInfo competition = context.Competition;
            competition.Address = data.Address;
            competition.City = data.City;
            competition.Club = data.Club;
            competition.CompetitionType = data.CompetitionTypeValue;
            competition.DateDeadline = data.DateDeadLine;
            competition.DateSince = data.DateSince;
            competition.DateTo = data.DateTo;
            competition.FeeClub = data.FeeClub;
            competition.FeeCompetitor = data.FeeCompetitor;
            competition.FeeFinals = data.FeeFinals;
            competition.FeeIndividual = data.FeeIndividual;
            competition.FeeOnlyAccepted = data.FeeOnlyAccepted;
            competition.FeeRelay = data.FeeRelay;
            competition.FirstLine = data.FirstLane;
            competition.LineOffset = data.LaneOffset;
            competition.Lines = data.Lanes;
            competition.OnlineId = data.OnlineId;
            competition.Timing = data.Timing;
            competition.Title = data.Title;
            competition.ResultLoadType = data.ResultLoadType;
            competition.SplitLength = data.SplitLength;
            competition.PoolLength = data.PoolLength;
            competition.TimeAccuracy = data.TimeAccuracy;

            // One mapper serves all steps; it reads the same context, so its lookups only see what
            // earlier steps have added.
            CompetitionMapper mapper = new CompetitionMapper(context, settings);

            // Order: distances, strokes and categories must exist before events; sessions before
            // events; events before heats; clubs before competitors; competitors, events and heats
            // before entries and relays; events and categories before points settings; images
            // before print images.
            InitReferees(mapper, data);
            InitDistances(mapper, data);
            InitStrokes(mapper, data);
            InitCategories(mapper, data);
            InitPositionPoints(mapper, data);
            InitSessions(mapper, data);
            InitEvents(mapper, data);
            InitHeats(mapper, data);
            InitClubs(mapper, data);
            InitCompetitors(mapper, data);
            InitEntries(mapper, data);
            InitRelays(mapper, data);
            InitClubPointsSettings(mapper, data);
            InitIndividualPointsSettings(mapper, data);
            InitMemoryImages(mapper, data);
            // Print settings are mapped only after InitMemoryImages, because InitPrintImages
            // resolves their image ids against context.Images.
            competition.PrintSettings = mapper.MapToPrintSettings(data.PrintSettings);
            InitPrintImages(competition.PrintSettings, context.Images);
        }

        /// <summary>
        /// Adds every referee with no filtering or duplicate check.
        /// </summary>
        private void InitReferees(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (RefereeData refereeData in data.Referees)
            {
                Referee item = mapper.MapToReferee(refereeData);
                context.Referees.AddItem(item);
            }
        }

        /// <summary>
        /// Adds a distance to Settings only when some event in the file names it and Settings has
        /// none by that name. For example, a file distance used by an event but unknown to Settings
        /// is added, while one already in Settings or used by no event is ignored.
        /// </summary>
        private void InitDistances(CompetitionMapper mapper, CompetitionData data)
        {
            // Flattened once so each distance is checked against every event in every session.
            var competitionDistances = data.Sessions.SelectMany(x => x.Events).ToList();
            foreach (DistanceData item in data.Distances)
            {
                var inCompetition = competitionDistances.Any(x => string.Equals(x.Distance, item.Name));
                var inSettings = settings.Distances.TryFindByName(item.Name) != null;

                if (inCompetition && inSettings == false)
                {
                    Distance distance = mapper.MapToDistance(item);
                    settings.Distances.Add(distance);
                }
            }
        }

        /// <summary>
        /// Same rule as InitDistances, for strokes matched by ShortName: used by an event and
        /// missing from Settings.
        /// </summary>
        private void InitStrokes(CompetitionMapper mapper, CompetitionData data)
        {
            var competitionStrokes = data.Sessions.SelectMany(x => x.Events).ToList();
            foreach (StrokeData item in data.Strokes)
            {
                var inCompetition = competitionStrokes.Any(x => string.Equals(x.Stroke, item.ShortName));
                var inSettings = settings.Strokes.TryFindByShortName(item.ShortName) != null;

                if (inCompetition && inSettings == false)
                {
                    Stroke stroke = mapper.MapToStroke(item);
                    settings.Strokes.Add(stroke);
                }
            }
        }

        /// <summary>
        /// Adds every category; they must exist before events because MapToEvent and the points
        /// settings look categories up by id.
        /// </summary>
        private void InitCategories(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (CategoryData categoryData in data.Categories)
            {
                Category item = mapper.MapToCategory(categoryData);
                context.Categories.Add(item);
            }
        }

        /// <summary>
        /// Sessions are added in ascending Position order, not file order.
        /// </summary>
        private void InitSessions(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (SessionData sessionData in data.Sessions.OrderBy(x => x.Position))
            {
                Session item = mapper.MapToSession(sessionData);
                context.Sessions.Add(item);
            }
        }

        /// <summary>
        /// Builds events in two passes, so an event can name a parent that comes later in the file.
        /// </summary>
        private void InitEvents(CompetitionMapper mapper, CompetitionData data)
        {
            var list = new System.Collections.Generic.List<Event>();
            foreach (SessionData sessionData in data.Sessions)
            {
                // An event whose session was not imported is dropped together with its session's
                // whole event list.
                Session session = context.Sessions.TryFind(sessionData.Id);
                if (session != null)
                {
                    foreach (EventData eventData in sessionData.Events)
                    {
                        Event item = mapper.MapToEvent(eventData);
                        // The session link is set here because MapToEvent does not take one.
                        item.Session = session;
                        list.Add(item);
                    }
                }
            }

            foreach (Event item in list)
            {
                // Parent ids are searched only among the events imported from this file; a value
                // of 0 or less means no parent.
                var parent = item.EventParentId > 0 ? list.Find(item.EventParentId) : null;
                if (parent != null)
                {
                    item.EventParent = parent;
                }
                else
                {
                    // A parent id that matches no imported event is cleared to 0, so no dangling
                    // reference remains.
                    item.EventParentId = 0;
                }
                context.Events.Add(item);
            }
        }

        /// <summary>
        /// Attaches each heat to its event by the event id from the file; heats of events that were
        /// not imported are skipped.
        /// </summary>
        private void InitHeats(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (EventData eventData in data.Sessions.SelectMany(x => x.Events))
            {
                Event ev = context.Events.TryFind(eventData.Id);
                if (ev != null)
                {
                    foreach (HeatData heatData in eventData.Heats)
                    {
                        Heat item = mapper.MapToHeat(heatData);
                        item.Event = ev;
                        context.Heats.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Position points from the file replace the context's existing list, but an empty list in
        /// the file keeps the existing points.
        /// </summary>
        private void InitPositionPoints(CompetitionMapper mapper, CompetitionData data)
        {
            if (data.PositionPoints.Count > 0)
            {
                // Pokud jsou položky obsažené v souboru, dojde k vymazání výchozích položek
                context.PositionPoints.Clear();
            }

            foreach (PositionPointsData positionPointsData in data.PositionPoints)
            {
                PointsPair item = mapper.MapToPointsPair(positionPointsData);
                context.PositionPoints.Add(item);
            }
        }

        /// <summary>
        /// Adds every club; competitors and relays later find them by id.
        /// </summary>
        private void InitClubs(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (ClubData clubData in data.Clubs)
            {
                Club item = mapper.MapToClub(clubData);
                context.Clubs.Add(item);
            }
        }

        /// <summary>
        /// Competitors are stored nested under clubs in the file, so each is linked to the club it
        /// appears under; a club that was not imported drops all its competitors.
        /// </summary>
        private void InitCompetitors(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (ClubData clubData in data.Clubs)
            {
                Club club = context.Clubs.TryFind(clubData.Id);
                if (club != null)
                {
                    foreach (CompetitorData competitorData in clubData.Competitors)
                    {
                        Competitor item = mapper.MapToCompetitor(competitorData);
                        item.Club = club;
                        context.Competitors.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Individual entries are also nested under competitors, and each resolves its event and
        /// optional heat through id dictionaries.
        /// </summary>
        private void InitEntries(CompetitionMapper mapper, CompetitionData data)
        {
            var entries = new System.Collections.Generic.List<EntryIndividual>();
            // Distinct removes repeated references, but ToDictionary throws ArgumentException if
            // two different objects share an Id.
            var competitors = context.Competitors.Distinct().ToDictionary(x => x.Id, x => x);
            var events = context.Events.Distinct().ToDictionary(x => x.Id, x => x);
            var heats = context.Heats.Distinct().ToDictionary(x => x.Id, x => x);
            foreach (CompetitorData competitorData in data.Clubs.SelectMany(x => x.Competitors))
            {
                Competitor competitor = competitors.TryGetValue(competitorData.Id);
                if (competitor != null)
                {
                    foreach (EntryData entryData in competitorData.Entries)
                    {
                        Event e = events.TryGetValue(entryData.EventId);
                        // A HeatId of 0 or less means the entry has no heat yet, so no lookup is
                        // done and null is passed.
                        Heat h = entryData.HeatId > 0 ? heats.TryGetValue(entryData.HeatId) : null;
                        // An entry whose event was not imported is skipped. A missing heat only
                        // leaves Heat null.
                        if (e != null)
                        {
                            EntryIndividual item = mapper.MapToEntry(entryData, e, competitor, h);
                            entries.Add(item);
                        }
                    }
                }
            }

            foreach (EntryIndividual item in entries)
            {
                // Oprava ID nadřazené přihlášky na platnou hodnotu
                FixParentEntry(item, entries.Select(x => x as EntryBase).ToList());

                context.IndividualEntries.Add(item);
            }
        }

        /// <summary>
        /// Relays are stored under events in the file; only events that exist in the context and
        /// are marked IsRelay contribute relays.
        /// </summary>
        private void InitRelays(CompetitionMapper mapper, CompetitionData data)
        {
            var entries = new System.Collections.Generic.List<EntryRelay>();
            var relayEvents = data.Sessions.SelectMany(x => x.Events);
            foreach (EventData eventData in relayEvents)
            {
                Event e = context.Events.TryFind(eventData.Id);

                if (e != null && e.IsRelay)
                {
                    foreach (RelayData relayData in eventData.Relays)
                    {
                        Heat h = relayData.HeatId > 0 ? context.Heats.TryFind(relayData.HeatId) : null;
                        // The club lookup result is passed on even when null, so a relay is kept
                        // without a club rather than dropped.
                        Club club = context.Clubs.TryFind(relayData.ClubId);
                        EntryRelay item = mapper.MapToRelay(relayData, e, h, club);
                        entries.Add(item);
                    }
                }
            }

            foreach (EntryRelay item in entries)
            {
                // Oprava ID nadřazené přihlášky na platnou hodnotu
                FixParentEntry(item, entries.Select(x => x as EntryBase).ToList());

                context.RelayEntries.Add(item);
            }
        }

        /// <summary>
        /// Needs events and categories in the context already, because the mapper resolves their
        /// ids there.
        /// </summary>
        private void InitClubPointsSettings(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (PointsClubSettingsData item in data.PointsClubSettingsCollection)
            {
                PointsClubSettings points = mapper.MapToPointsClubSettings(item);
                context.ClubPointsSettings.Add(points);
            }
        }

        private void InitIndividualPointsSettings(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (PointsIndividualSettingsData item in data.PointsIndividualSettingsCollection)
            {
                PointsIndividualSettings points = mapper.MapToPointsIndividualSettings(item);
                context.IndividualPointsSettings.Add(points);
            }
        }

        /// <summary>
        /// Adds images from the file, skipping any id already present in context.Images, so images
        /// already in the context are kept.
        /// </summary>
        private void InitMemoryImages(CompetitionMapper mapper, CompetitionData data)
        {
            foreach (MemoryImageData item in data.PrintImages)
            {
                if (context.Images.ContainsKey(item.Id) == false)
                {
                    MemoryImage mImage = mapper.MapToMemoryImage(item);
                    context.Images.AddItem(mImage);
                }
            }
        }

        /// <summary>
        /// Replaces the id of every print image in each template with the bitmap from
        /// context.Images, so printing does not need a second lookup.
        /// </summary>
        private void InitPrintImages(PrintSettings printSettings, System.Collections.Generic.List<MemoryImage> images)
        {
            // Plnění obrázků tisku ze seznamu Images
            foreach (PageSetting setting in printSettings.Templates)
            {
                InitPageSetting(setting);
            }


            void InitPageSetting(PageSetting page)
            {
                // Only logo, main and foot images are resolved; texts carry no image reference.
                InitList(page.LogoImages);
                InitList(page.MainImages);
                InitList(page.FootImages);
            }

            void InitList(System.Collections.Generic.List<PrintImage> list)
            {
                // Removals are collected first and applied after the loop, because removing from a
                // List while enumerating it with foreach throws InvalidOperationException.
                var removeImages = new System.Collections.Generic.List<PrintImage>();
                foreach (PrintImage item in list)
                {
                    MemoryImage image = images.Find(item.Id);
                    if (image != null)
                    {
                        // The PrintImage keeps its id and gets the bytes of the matching
                        // MemoryImage.
                        item.Image = image.Image;
                    }
                    else
                    {
                        // Obrázek není v seznamu MemoryImage - odstraní se z print obrázků
                        removeImages.Add(item);
                    }
                }

                foreach (PrintImage item in removeImages)
                {
                    list.Remove(item);
                }
            }
        }

        /// <summary>
        /// Links an entry to its parent by ParentEntryId, searching the given list. Only a positive
        /// id with no parent yet is looked up. A found parent is assigned and an unknown id is
        /// cleared. In every other case, including an entry whose ParentEntry is already set,
        /// ParentEntryId is reset to 0.
        /// </summary>
        private void FixParentEntry(EntryBase entry, System.Collections.Generic.List<EntryBase> entries)
        {
            if (entry.ParentEntryId > 0 && entry.ParentEntry == null)
            {
                EntryBase parent = entries.Find(entry.ParentEntryId);
                if (parent != null)
                {
                    entry.ParentEntry = parent;
                }
                else
                {
                    entry.ParentEntryId = 0;
                }
            }
            else
            {
                entry.ParentEntryId = 0;
            }
        }


    }
}
