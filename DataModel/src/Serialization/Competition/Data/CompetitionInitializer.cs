/*
 * Loads a competition from a zip archive into the current data context and the shared application
 * settings. InitializeCompetition first reads the instruction entry and deserializes every part it
 * lists. It then applies the parts in a fixed order, so that each kind is loaded after the kinds
 * it refers to, and items whose required references come back null are skipped. Distances and
 * strokes are merged into the settings catalogue rather than the context, and existing ones are
 * kept. Parent links between events and between entries are resolved only after all of their items
 * have been added.
 */
using DataModel.Extensions;
using SwimMeetManager.Core;
using System;
using System.Linq;

namespace DataModel.Serialization.Competition.Data
{
    public class CompetitionInitializer
    {
        private readonly DataContext context;
        private readonly Settings settings;

        /// <summary>
        /// Competition is taken from the context once here, and every Init step writes into that
        /// same object.
        /// </summary>
        public CompetitionInitializer(DataContext context, Settings settings, CompetitionMapper mapper)
        {
            this.context = context;
            this.settings = settings;
            Competition = this.context.Competition;
            Mapper = mapper;
        }

        public CompetitionInfo Competition { get; }

        public CompetitionMapper Mapper { get; }

        /// <summary>
        /// Every entry is deserialized before anything is applied, so a failure while reading
        /// leaves the context unchanged by this call. The apply order below must keep referenced
        /// lists ahead of the lists that use them.
        /// </summary>
        public void InitializeCompetition(ZipReader zip)
        {
            Instructions ins = zip.GetInstructions();
            CompetitionData data = zip.DeserializeEntry<CompetitionData>(ins.CompetitionFile);
            CategoryList categories = zip.DeserializeEntry<CategoryList>(ins.CategoriesFile);
            DistanceList distances = zip.DeserializeEntry<DistanceList>(ins.DistancesFile);
            StrokeList strokes = zip.DeserializeEntry<StrokeList>(ins.StrokesFile);
            SessionList sessions = zip.DeserializeEntry<SessionList>(ins.SessionsFile);
            EventList events = zip.DeserializeEntry<EventList>(ins.EventsFile);
            HeatList heats = zip.DeserializeEntry<HeatList>(ins.HeatsFile);
            ClubList clubs = zip.DeserializeEntry<ClubList>(ins.ClubsFile);
            CompetitorList competitors = zip.DeserializeEntry<CompetitorList>(ins.CompetitorsFile);
            EntryList entries = zip.DeserializeEntry<EntryList>(ins.EntriesFile);
            RelayList relays = zip.DeserializeEntry<RelayList>(ins.RelaysFile);
            IndividualPointsList iPoints = zip.DeserializeEntry<IndividualPointsList>(ins.IndividualPointsFile);
            ClubPointsList cPoints = zip.DeserializeEntry<ClubPointsList>(ins.ClubPointsFile);
            PositionPointsList posPoints = zip.DeserializeEntry<PositionPointsList>(ins.PositionPointsFile);
            ImageFileList images = zip.DeserializeEntry<ImageFileList>(ins.PrintImagesFile);
            PrintSettingsData printSettings = zip.DeserializeEntry<PrintSettingsData>(ins.PrintSettingsFile);
            RefereeList referees = zip.DeserializeEntry<RefereeList>(ins.RefereesFile);

            InitCompetitionData(data);
            InitCategories(categories);
            InitDistances(distances);
            InitStrokes(strokes);
            InitSessions(sessions);
            InitEvents(events);
            InitHeats(heats);
            InitClubs(clubs);
            InitCompetitors(competitors);
            InitEntries(entries);
            InitRelays(relays);
            InitIndividualPoints(iPoints);
            InitClubPoints(cPoints);
            InitPositionPoints(posPoints);
            InitImages(images, zip, context.Images);
            InitPrintSettings(printSettings, Competition.PrintSettings);
            InitReferees(referees);

            // Runs last, because a parent entry may come after its child in either entry list.
            InitParentEntriesReferences();
        }

        /// <summary>
        /// A missing competition header throws, while most other parts below are optional and are
        /// skipped when null.
        /// </summary>
        private void InitCompetitionData(CompetitionData data)
        {
            if (data is null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            Competition.Title = data.Title;
            Competition.Address = data.Address;
            Competition.City = data.City;
            Competition.Club = data.Club;
            Competition.CompetitionType = data.CompetitionType;
            Competition.DateDeadline = data.EntriesDeadline;
            Competition.DateSince = data.DateFrom;
            Competition.DateTo = data.DateTo;
            Competition.FeeClub = data.FeeClub;
            Competition.FeeCompetitor = data.FeeCompetitor;
            Competition.FeeFinals = data.FeeFinals;
            Competition.FeeIndividual = data.FeeIndividual;
            Competition.FeeOnlyAccepted = data.FeeOnlyAccepted;
            Competition.FeeRelay = data.FeeRelay;
            Competition.FirstLine = data.FirstLane;
            Competition.Lines = data.Lanes;
            Competition.LineOffset = data.LaneOffset;
            Competition.OnlineId = data.OnlineId;
            Competition.ResultLoadType = data.ResultLoadType;
            Competition.Timing = data.Timing;
            Competition.SplitLength = data.SplitLength;
            Competition.PoolLength = data.PoolLength;
            Competition.TimeAccuracy = data.TimeAccuracy;
            Competition.ContactPerson = data.ContactPerson;
            Competition.Phone = data.Phone;
            Competition.Email = data.Email;
        }

        private void InitCategories(CategoryList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (CategoryData data in list)
            {
                Category c = Mapper.MapCategory(data);
                context.Categories.Add(c);
            }
        }

        /// <summary>
        /// Only distances whose name is not yet in the settings catalogue are added, so a known
        /// name keeps its existing definition, and events still find it by that name.
        /// </summary>
        private void InitDistances(DistanceList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (DistanceData data in list.Where(x => settings.Distances.TryFindByName(x.Name) is null))
            {
                Distance d = Mapper.MapDistance(data);
                settings.Distances.Add(d);
            }
        }

        private void InitStrokes(StrokeList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (StrokeData data in list)
            {
                // Matched by short name, the key that events use for strokes, so an existing
                // stroke is never replaced.
                if (settings.Strokes.TryFindByShortName(data.ShortName) is null)
                {
                    Stroke s = Mapper.MapStroke(data);
                    settings.Strokes.Add(s);
                }
            }
        }

        private void InitSessions(SessionList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (SessionData data in list)
            {
                Session s = Mapper.MapSession(data);
                context.Sessions.Add(s);
            }
        }

        private void InitEvents(EventList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (EventData data in list)
            {
                Event e = Mapper.MapEvent(data);
                // An event is added only if its distance, stroke and session all resolved;
                // otherwise it is dropped.
                context.Events.AddIf(e, e.Distance != null && e.Stroke != null && e.Session != null);
            }

            // A second pass over all loaded events is needed because a parent may come later in
            // the list than its child. A parent id that matches no loaded event is reset to 0; for
            // example, EventParentId 5 with no event 5 becomes 0, and EventParent stays unset.
            foreach (Event e in context.Events)
            {
                Event parent = e.EventParentId > 0 ? context.Events.TryFind(e.EventParentId) : null;

                if (parent != null)
                {
                    e.EventParent = parent;
                }
                else
                {
                    e.EventParentId = 0;
                }
            }
        }

        private void InitHeats(HeatList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (HeatData data in list)
            {
                Heat heat = Mapper.MapHeat(data);
                // A heat needs a resolved event, which is why events are loaded first.
                context.Heats.AddIf(heat, heat.Event != null);
            }
        }

        private void InitClubs(ClubList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (ClubData data in list)
            {
                Club c = Mapper.MapClub(data);
                context.Clubs.Add(c);
            }
        }

        private void InitCompetitors(CompetitorList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (CompetitorData data in list)
            {
                Competitor c = Mapper.MapCompetitor(data);
                // A competitor needs a resolved club, so clubs are loaded before competitors.
                context.Competitors.AddIf(c, c.Club != null);
            }
        }

        private void InitEntries(EntryList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (EntryData data in list)
            {
                EntryIndividual e = Mapper.MapEntry(data);
                // An individual entry is kept only when both its competitor and its event
                // resolved.
                context.IndividualEntries.AddIf(e, e.Competitor != null && e.Event != null);
            }
        }

        private void InitRelays(RelayList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (RelayData data in list)
            {
                EntryRelay r = Mapper.MapRelay(data);
                // A relay is kept only when both its club and its event resolved.
                context.RelayEntries.AddIf(r, r.Club != null && r.Event != null);
            }
        }

        private void InitIndividualPoints(IndividualPointsList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (IndividualPointsData data in list)
            {
                PointsIndividualSettings p = Mapper.MapIndividualPoints(data);
                context.IndividualPointsSettings.Add(p);
            }
        }

        private void InitClubPoints(ClubPointsList list)
        {
            if (list is null)
            {
                return;
            }

            foreach (ClubPointsData data in list)
            {
                PointsClubSettings p = Mapper.MapClubPoints(data);
                context.ClubPointsSettings.Add(p);
            }
        }

        private void InitPositionPoints(PositionPointsList list)
        {
            if (list is null)
            {
                return;
            }

            // Existing position points are replaced only when the file brings at least one pair.
            // An empty list leaves the current table as it is; for example, 8 stored pairs and 0
            // in the file keep the 8.
            if (context.PositionPoints.Any() && list.Any())
            {
                context.PositionPoints.Clear();
            }

            foreach (PositionPointsData data in list)
            {
                PointsPair p = Mapper.MapPositionPoints(data);
                context.PositionPoints.Add(p);
            }
        }

        /// <summary>
        /// Each record names an archive entry. Records whose entry gives no data are skipped, and
        /// the rest become in-memory images added to the given list.
        /// </summary>
        public void InitImages(ImageFileList list, ZipReader zip, IdentityList<MemoryImage> images)
        {
            foreach (ImageFileData data in list)
            {
                byte[] imgData = zip.GetEntryData(data.Name);
                if (imgData != null)
                {
                    MemoryImage img = Mapper.MapMemoryImage(data, imgData);
                    images.AddItem(img);
                }
            }
        }

        public void InitPrintSettings(PrintSettingsData data, PrintSettings ps)
        {
            // The templates are rebuilt from scratch. The default and diploma templates are added
            // whenever they are present, each other standard template only when its UseDefault
            // flag is false, and custom templates come last.
            ps.Templates.Clear();
            Add(data.Default, "Výchozí");
            Add(data.Diploms, "Diplomy", isDiploma: true);
            if (!data.UseDefaultClubEntries)
            {
                Add(data.ClubEntries, "Přihlášky klubů");
            }
            if (!data.UseDefaultClubPoints)
            {
                Add(data.ClubPoints, "Bodování klubů");
            }
            if (!data.UseDefaultClubResults)
            {
                Add(data.ClubResults, "Výsledky klubů");
            }
            if (!data.UseDefaultEventEntries)
            {
                Add(data.EventEntries, "Přihlášky do disciplín");
            }
            if (!data.UseDefaultIndividualPoints)
            {
                Add(data.IndividualPoints, "Bodování jednotlivců");
            }
            if (!data.UseDefaultResults)
            {
                Add(data.Results, "Výsledky disciplín");
            }
            if (!data.UseDefaultSeeding)
            {
                Add(data.Seeding, "Rozlosvání");
            }
            if (data.Templates != null)
            {
                // Custom templates pass their own stored name and diploma flag, so these stay
                // unchanged.
                foreach (var t in data.Templates)
                {
                    Add(t, t.Name, t.IsDiploma);
                }
            }

            void Add(PageSettingsData source, string name, bool isDiploma = false)
            {
                PageSetting s = CreateTemplate(source, name, isDiploma);
                if (s != null)
                {
                    ps.Templates.Add(s);
                }
            }

            // Writes the given name and diploma flag into the source record before mapping, so the
            // fixed names above replace any name the file held. A null source gives no template.
            PageSetting CreateTemplate(PageSettingsData source, string name, bool isDiploma)
            {
                if (source is null)
                {
                    return null;
                }

                PageSetting p = new PageSetting();
                source.Name = name;
                source.IsDiploma = isDiploma;
                Mapper.MapPageSettings(source, p);
                return p;
            }
        }

        private void InitReferees(RefereeList list)
        {
            if (list is null)
            {
                return;
            }

            // Follows the same rule as position points: the current referees are cleared only when
            // the file brings some.
            if (context.Referees.Any() && list.Any())
            {
                context.Referees.Clear();
            }

            foreach (RefereeData data in list)
            {
                Referee r = Mapper.MapReferee(data);
                context.Referees.AddItem(r);
            }
        }

        private void InitParentEntriesReferences()
        {
            // Parent ids are resolved within the same list, individual entries against individual
            // entries and relays against relays. An id that is not found leaves ParentEntry null.
            foreach (EntryBase e in context.IndividualEntries.Where(x => x.ParentEntryId > 0))
            {
                e.ParentEntry = context.IndividualEntries.TryFind(e.ParentEntryId);
            }

            foreach (EntryBase e in context.RelayEntries.Where(x => x.ParentEntryId > 0))
            {
                e.ParentEntry = context.RelayEntries.TryFind(e.ParentEntryId);
            }
        }
    }
}
