/*
 * Converts the in-memory competition model into flat data records for serialization. Each public
 * Map method takes one kind of model object and builds a matching record or list. Scalar values
 * are copied, and object references become numeric ids, with 0 where a reference is absent, or
 * become names. Event records point to distances by Name and to strokes by ShortName. The distance
 * and stroke lists written alongside them hold only the non-system ones that some event uses.
 * Nested pieces such as splits, limits, print texts and image placements go through private
 * helpers, and the only state shared is the context, which is read just for the competition-wide
 * split length.
 */
using DataModel.Extensions;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DataModel.Serialization.Competition.Data
{
    public class CompetitionDataMapper
    {
        /// <summary>
        /// Read only by MapDistances, to get the competition-wide split length.
        /// </summary>
        private readonly DataContext context;

        public CompetitionDataMapper(DataContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Copies the header fields one to one, renaming DateSince, DateDeadline and the Line
        /// fields to DateFrom, EntriesDeadline and the Lane fields.
        /// CompetitionInitializer.InitCompetitionData applies exactly the reverse mapping, so a new
        /// field has to be added on both sides.
        /// </summary>
        public CompetitionData MapCompetition(CompetitionInfo competition)
        {
            return new CompetitionData
            {
                Club = competition.Club,
                CompetitionType = competition.CompetitionType,
                Timing = competition.Timing,
                Address = competition.Address,
                City = competition.City,
                DateFrom = competition.DateSince,
                DateTo = competition.DateTo,
                EntriesDeadline = competition.DateDeadline,
                FeeClub = competition.FeeClub,
                FeeCompetitor = competition.FeeCompetitor,
                FeeFinals = competition.FeeFinals,
                FeeIndividual = competition.FeeIndividual,
                FeeOnlyAccepted = competition.FeeOnlyAccepted,
                FeeRelay = competition.FeeRelay,
                FirstLane = competition.FirstLine,
                LaneOffset = competition.LineOffset,
                Lanes = competition.Lines,
                OnlineId = competition.OnlineId,
                PoolLength = competition.PoolLength,
                ResultLoadType = competition.ResultLoadType,
                SplitLength = competition.SplitLength,
                TimeAccuracy = competition.TimeAccuracy,
                Title = competition.Title,
                ContactPerson = competition.ContactPerson,
                Phone = competition.Phone,
                Email = competition.Email
            };
        }

        /// <summary>
        /// Each category is written with its own Id, because events and points settings refer to
        /// categories only through the id lists built by GetIds.
        /// </summary>
        public CategoryList MapCategories(IEnumerable<Category> categories)
        {
            CategoryList list = new CategoryList();
            foreach (Category c in categories)
            {
                CategoryData d = new CategoryData()
                {
                    Name = c.Name,
                    Id = c.Id,
                    Gender = c.Gender,
                    BornFrom = c.BornSince,
                    BornTo = c.BornTo,
                    PrintByYears = c.PrintByYears,
                    Region = c.Region,
                    ResultsSortType = c.ResultsSortType,
                    ShortName = c.ShortName,
                    TotalAgeFrom = c.TotalAgeFrom,
                    TotalAgeTo = c.TotalAgeTo,
                    RelayCategory = c.RelayCategory
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Builds the list from the events rather than from the whole catalogue. System distances
        /// are filtered out, and Distinct drops repeats, so a distance object shared by several
        /// events is written once. Events refer to distances by Name, which is the key
        /// InitDistances matches on when merging them back into the settings catalogue.
        /// </summary>
        public DistanceList MapDistances(IEnumerable<Event> events, IEnumerable<Distance> applicationDistances)
        {
            DistanceList list = new DistanceList();
            foreach (Distance d in events.Select(x => x.Distance).Where(x => !x.IsSystemObject).Distinct())
            {
                DistanceData data = new DistanceData()
                {
                    Name = d.Name,
                    Length = d.Length,
                    SectionCount = d.SectionCount,
                    SplitLength = d.GetSplitLength(context.Competition.SplitLength),
                    DistanceType = d.CompetitionType,
                    UseDefaultSplitLength = d.UseDefaultSplitLength
                };
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Uses the same selection as MapDistances: only the non-system strokes used by some event,
        /// each once. Events refer to strokes by ShortName, the key InitStrokes matches on.
        /// </summary>
        public StrokeList MapStrokes(IEnumerable<Event> events, IEnumerable<Stroke> applicationStrokes)
        {
            StrokeList list = new StrokeList();
            foreach (Stroke s in events.Select(x => x.Stroke).Where(x => !x.IsSystemObject).Distinct())
            {
                StrokeData data = new StrokeData()
                {
                    Name = s.Name,
                    ShortName = s.ShortName,
                    StrokeType = s.CompetitionType,
                    OneCharShortName = s.CstvShortName
                };
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// The session and warm-up times are written as text in their ToString form, so reading
        /// them back must parse that same format.
        /// </summary>
        public SessionList MapSessions(IEnumerable<Session> sessions)
        {
            SessionList list = new SessionList();
            foreach (Session s in sessions)
            {
                SessionData data = new SessionData()
                {
                    Id = s.Id,
                    SessionNumber = s.SessionNumber,
                    Position = s.Position,
                    Name = s.Name,
                    Date = s.Date,
                    Note = s.Note,
                    SessionBegin = s.SessionBegin.ToString(),
                    WarmUpBegin = s.WarmUpBegin.ToString(),
                    WarmUpEnd = s.WarmUpEnd.ToString(),
                    BlockName = s.BlockName
                };
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Each event refers to its session by Id, its distance by Name, its stroke by ShortName
        /// and its categories by an id list. A missing parent event is written as 0, which
        /// InitEvents treats as having no parent.
        /// </summary>
        public EventList MapEvents(IEnumerable<Event> events)
        {
            EventList list = new EventList();
            foreach (Event e in events)
            {
                EventData data = new EventData()
                {
                    Id = e.Id,
                    EventNumber = e.EventNumber,
                    SessionId = e.Session.Id,
                    Distance = e.Distance.Name,
                    Stroke = e.Stroke.ShortName,
                    Name = e.Name,
                    Gender = e.Gender,
                    EventType = e.EventType,
                    ResultsGrouping = e.ResultsGrouping,
                    SplitLength = e.GetSplitLength(),
                    Seeding = e.Seeding,
                    Position = e.Position,
                    EventStatus = e.EventStatus,
                    CursorStartPosition = e.CursortStartPosition,
                    Duration = e.Duration,
                    EventParent = e.EventParent?.Id ?? 0,
                    FinaHeatsCount = e.FinaHeatsCount,
                    FinalBlockHeatsCount = e.FinalBlockHeatsCount,
                    JackpotEnabled = e.JackpotEnabled,
                    JackpotGap = e.JackpotGap,
                    ReservesLimit = e.ReservesLimit,
                    ReservesPrintLimit = e.ReservesPrintLimit,
                    ReservesPrintLimitSpecified = true,
                    Categories = GetIds(e.Categories),
                    EventLimit = MapEventLimit(e.EventLimit),
                    CategoryLimits = e.EventLimits.Select(MapCategoryLimit).ToList(),
                    PrintSeedingSettings = MapPrintSeedingSettings(e.PrintSettings.PrintSeedingSettings),
                    PrintResultsSettings = MapPrintResultsSettings(e.PrintSettings.PrintResultsSettings)
                };
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// A heat keeps its own Id and the Id of its event; InitHeats skips a heat whose event does
        /// not resolve on load.
        /// </summary>
        public HeatList MapHeats(IEnumerable<Heat> heats)
        {
            HeatList list = new HeatList();
            foreach (Heat e in heats)
            {
                HeatData data = new HeatData()
                {
                    Id = e.Id,
                    EventId = e.Event.Id,
                    Name = e.Name,
                    HeatNumber = e.HeatNumber,
                    HeatNumberText = e.HeatNumberText
                };
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Relay entries refer to their club, event, heat, parent entry and competitors by id. A
        /// relay with no heat or no parent entry gets 0 for that id. Times are stored as text, and
        /// splits go through MapSplit.
        /// </summary>
        public RelayList MapRelays(IEnumerable<EntryRelay> relays)
        {
            RelayList list = new RelayList();
            foreach (EntryRelay x in relays)
            {
                RelayData relay = new RelayData
                {
                    Id = x.Id,
                    Name = x.Name,
                    ClubId = x.Club.Id,
                    EventId = x.Event.Id,
                    HeatId = x.Heat?.Id ?? 0,
                    LaneNumber = x.LineNumber,
                    EntryTime = x.EntryTime.ToString(),
                    FinalTime = x.FinalTime.ToString(),
                    ParentEntryId = x.ParentEntry?.Id ?? 0,
                    Deregistrated = x.Deregistrated,
                    DisqualificationReason = x.DisqualificationReason,
                    DisqualificationRule = x.DisqualificationRule,
                    GoToNextRound = x.GoToNexRound,
                    Note = x.Note,
                    OutOfCompetition = x.OutOfCompetition,
                    Qualified = x.Qualified,
                    ReactionTime = x.ReactionTime,
                    SubPosition = x.SubPosition,
                    Competitors = GetIds(x.Competitors),
                    Splits = x.SplitTimes.Select(y => MapSplit(y)).ToList(),
                    Withdrawn = x.Withdrawn,
                    LateEntry = x.LateEntry
                };
                list.Add(relay);
            }
            return list;
        }

        /// <summary>
        /// The club Id written here is the value that competitors and relays store as ClubId.
        /// </summary>
        public ClubList MapClubs(IEnumerable<Club> clubs)
        {
            ClubList list = new ClubList();
            foreach (Club c in clubs)
            {
                ClubData d = new ClubData()
                {
                    Id = c.Id,
                    Name = c.Name,
                    ShortName = c.ShortName,
                    Region = c.Region,
                    Address = c.Address,
                    EntryFee = c.EntryFee,
                    Contact = c.Contact,
                    Country = c.Country,
                    Email = c.Email,
                    Phone = c.Phone,
                    WebId = c.WebId,
                    WebUrl = c.WebUrl,
                    PriorityEntries = c.PriorityEntries
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// A competitor points to its club only by ClubId, so the clubs must be written with
        /// matching ids.
        /// </summary>
        public CompetitorList MapCompetitors(IEnumerable<Competitor> competitors)
        {
            CompetitorList list = new CompetitorList();
            foreach (Competitor x in competitors)
            {
                CompetitorData c = new CompetitorData
                {
                    Id = x.Id,
                    ClubId = x.Club.Id,
                    Gender = x.Gender,
                    BirthYear = x.BirthYear,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    RegistrationId = x.RegistrationId,
                    Withdrawn = x.Withdrawn
                };
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// Uses the same id scheme as relays: HeatId and ParentEntryId are 0 when absent.
        /// InitParentEntriesReferences resolves only ids above 0, so 0 means no parent.
        /// </summary>
        public EntryList MapEntries(IEnumerable<EntryIndividual> entries)
        {
            EntryList list = new EntryList();
            foreach (EntryIndividual x in entries)
            {
                EntryData e = new EntryData
                {
                    Id = x.Id,
                    EventId = x.Event.Id,
                    CompetitorId = x.Competitor.Id,
                    HeatId = x.Heat?.Id ?? 0,
                    LaneNumber = x.LineNumber,
                    EntryTime = x.EntryTime.ToString(),
                    FinalTime = x.FinalTime.ToString(),
                    Note = x.Note,
                    DisqualificationRule = x.DisqualificationRule,
                    DisqualificationReason = x.DisqualificationReason,
                    SubPosition = x.SubPosition,
                    ParentEntryId = x.ParentEntry?.Id ?? 0,
                    Deregistrated = x.Deregistrated,
                    Qualified = x.Qualified,
                    OutOfCompetition = x.OutOfCompetition,
                    GoToNextRound = x.GoToNexRound,
                    ReactionTime = x.ReactionTime,
                    Splits = x.SplitTimes.Select(y => MapSplit(y)).ToList(),
                    Withdrawn = x.Withdrawn,
                    LateEntry = x.LateEntry
                };
                list.Add(e);
            }
            return list;
        }

        /// <summary>
        /// Events and categories are reduced to id lists, and the model's IndividualPointsType and
        /// IndividualScorePoints land in ScoreType and IndividualScoreType.
        /// </summary>
        public IndividualPointsList MapIndividualPoints(IEnumerable<PointsIndividualSettings> points)
        {
            IndividualPointsList list = new IndividualPointsList();
            foreach (PointsIndividualSettings p in points)
            {
                IndividualPointsData d = new IndividualPointsData
                {
                    Name = p.Name,
                    Gender = p.Gender,
                    AllEvents = p.AllEvents,
                    CompetitorsLimit = p.CompetitorsLimit,
                    EventsNumber = p.EventsNumber,
                    ScoreType = p.IndividualPointsType,
                    IndividualScoreType = p.IndividualScorePoints,
                    Events = GetIds(p.Events),
                    Categories = GetIds(p.Categories)
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Uses the same id-list reduction as the individual points settings, with limits for clubs
        /// and for competitors per event.
        /// </summary>
        public ClubPointsList MapClubPoints(IEnumerable<PointsClubSettings> points)
        {
            ClubPointsList list = new ClubPointsList();
            foreach (PointsClubSettings p in points)
            {
                ClubPointsData d = new ClubPointsData
                {
                    Name = p.Name,
                    Gender = p.Gender,
                    AllEvents = p.AllEvents,
                    ClubsLimit = p.ClubsLimit,
                    EventCompetitorsLimit = p.EventCompetitorsLimit,
                    PointsType = p.PointsType,
                    Events = GetIds(p.Events),
                    Categories = GetIds(p.Categories)
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Writes one record per placing, with separate point values for individual and relay
        /// results.
        /// </summary>
        public PositionPointsList MapPositionPoints(IEnumerable<PointsPair> points)
        {
            PositionPointsList list = new PositionPointsList();
            foreach (PointsPair p in points)
            {
                PositionPointsData d = new PositionPointsData
                {
                    Position = p.Position,
                    Individual = p.IndividualPoints,
                    Relay = p.RelayPoints
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Only the image id and an archive path are written here. The path comes from
        /// GetImageName, and InitImages reads the image bytes back by that same Name.
        /// </summary>
        public ImageFileList MapPrintImages(IEnumerable<MemoryImage> images)
        {
            ImageFileList list = new ImageFileList();
            foreach (MemoryImage i in images)
            {
                ImageFileData d = new ImageFileData
                {
                    Id = i.Id,
                    Name = GetImageName(i.Id)
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Every template goes through MapPageSettings and keeps its own name and diploma flag.
        /// </summary>
        public PrintSettingsData MapPrintSettings(PrintSettings printSettings)
        {
            return new PrintSettingsData
            {
                Templates = printSettings.Templates.Select(x => MapPageSettings(x)).ToList()
            };
        }

        /// <summary>
        /// Referees keep their own Id, and Club is copied as it is rather than turned into an id.
        /// </summary>
        public RefereeList MapReferees(IEnumerable<Referee> referees)
        {
            RefereeList list = new RefereeList();
            foreach (Referee r in referees)
            {
                RefereeData d = new RefereeData
                {
                    Id = r.Id,
                    Name = r.Name,
                    Function = r.Function,
                    Qualification = r.Qualification,
                    Club = r.Club
                };
                list.Add(d);
            }
            return list;
        }

        /// <summary>
        /// Converts the image and text lists of each page area (main, logo, foot) item by item.
        /// </summary>
        public PageSettingsData MapPageSettings(PageSetting page)
        {
            return new PageSettingsData
            {
                Name = page.Name,
                IsDiploma = page.IsDiploma,
                PaperSize = page.PaperSize,
                LogoHeight = page.LogoHeight,
                FootHeight = page.FootHeight,
                MainImages = page.MainImages.Select(MapPrintImage).ToList(),
                LogoImages = page.LogoImages.Select(MapPrintImage).ToList(),
                FootImages = page.FootImages.Select(MapPrintImage).ToList(),
                MainTexts = page.MainTexts.Select(MapPrintText).ToList(),
                FootTexts = page.FootTexts.Select(MapPrintText).ToList(),
                LogoTexts = page.LogoTexts.Select(MapPrintText).ToList()
            };
        }

        /// <summary>
        /// Position, size and opacity are copied unchanged; ImageId ties this placement to an entry
        /// of the list written by MapPrintImages.
        /// </summary>
        private PrintImageData MapPrintImage(PrintImage image)
        {
            return new PrintImageData
            {
                ImageId = image.Id,
                Left = image.Left,
                Top = image.Top,
                Width = image.Width,
                Height = image.Height,
                Opacity = image.Opacity
            };
        }

        private PrintTextData MapPrintText(PrintText text)
        {
            return new PrintTextData
            {
                Align = text.Align,
                Height = text.Height,
                Width = text.Width,
                Top = text.Top,
                Left = text.Left,
                Category = text.Category,
                FontStyle = text.FontStyle,
                FontColor = text.FontColor,
                Text = text.Text,
                FontFamily = text.FontFamily,
                DateTimeFormat = text.DateTimeFormat,
                FontSize = text.FontSize,
                FontWeight = text.FontWeight
            };
        }

        /// <summary>
        /// Called for every event, so the event limit has to be set; only its type, value and
        /// final-A flag are kept.
        /// </summary>
        private EventLimitData MapEventLimit(EventLimit eventLimit)
        {
            return new EventLimitData
            {
                LimitType = eventLimit.LimitType,
                LimitValue = eventLimit.LimitValue,
                OnlyFinalA = eventLimit.OnlyFinalA
            };
        }

        /// <summary>
        /// Lifts the three values of the nested Limit up next to KeepTogether and HeatLast, and
        /// turns a missing category into CategoryId 0.
        /// </summary>
        private CategoryLimitData MapCategoryLimit(CategoryLimit limit)
        {
            return new CategoryLimitData
            {
                CategoryId = limit.Category?.Id ?? 0,
                LimitValue = limit.Limit.LimitValue,
                OnlyFinalA = limit.Limit.OnlyFinalA,
                LimitType = limit.Limit.LimitType,
                KeepTogether = limit.KeepTogether,
                HeatLast = limit.HeatLast
            };
        }

        /// <summary>
        /// PrintReserves and PrintClubFullName are kept only in the one-column layout. With
        /// OneColumn false, both are written as false whatever the settings hold; for example,
        /// PrintReserves true with OneColumn false is written as false.
        /// </summary>
        private PrintSeedingSettingsData MapPrintSeedingSettings(EventPrintSeedingSettings settings)
        {
            return new PrintSeedingSettingsData
            {
                PrintCategory = settings.PrintCategory,
                PrintBirthYear = settings.PrintBirthYear,
                SeparatePages = settings.SeparatePages,
                PrintRecords = settings.PrintRecords,
                PrintEntryTime = settings.PrintEntryTime,
                OneColumn = settings.OneColumn,
                PrintReserves = settings.OneColumn ? settings.PrintReserves : false,
                PrintClubFullName = settings.OneColumn ? settings.PrintClubFullName : false
            };
        }

        /// <summary>
        /// The results print flags are copied one to one with no dependencies between them.
        /// </summary>
        private PrintResultsSettingsData MapPrintResultsSettings(EventPrintResultsSettings settings)
        {
            return new PrintResultsSettingsData
            {
                SeparatePages = settings.SeparatePages,
                PrintRecords = settings.PrintRecords,
                PrintBirthYear = settings.PrintBirthYear,
                PrintSplits = settings.PrintSplits,
                PrintCategories = settings.PrintCategories,
                PrintHeat = settings.PrintHeat,
                PrintDelay = settings.PrintDelay,
                PrintSplitPosition = settings.PrintSplitPosition,
                PrintPositionPoints = settings.PrintPositionPoints,
                PrintDisqualification = settings.PrintDisqualification,
                PrintResultClass = settings.PrintResultClass,
                PrintFinaPoints = settings.PrintFinaPoints,
                PrintMastersPoints = settings.PrintMastersPoints
            };
        }

        /// <summary>
        /// Builds the archive path of an image from its id; for example, id 12 gives
        /// Images/Image_12.bmp. Distinct ids are needed so that two images do not share a path.
        /// </summary>
        private string GetImageName(long id)
        {
            return $"Images/Image_{id}.bmp";
        }

        /// <summary>
        /// The split distance is kept as it is, and the time is stored as text through ToString.
        /// </summary>
        private SplitData MapSplit(Split split)
        {
            return new SplitData
            {
                Distance = split.Distance,
                Time = split.Time.ToString()
            };
        }

        /// <summary>
        /// Accepts any items that expose an Id, so categories, events and competitors share this
        /// helper. An empty input gives an empty list, not null.
        /// </summary>
        private IdList GetIds(IEnumerable<IIdentity> items)
        {
            IdList ids = new IdList();
            ids.AddRange(items.Select(x => x.Id));
            return ids;
        }
    }
}
