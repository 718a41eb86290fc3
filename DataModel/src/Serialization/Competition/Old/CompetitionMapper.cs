/*
 * Turns the V2 data objects into domain objects, one method per type. Most methods only copy
 * fields into constructors or initializers. The ones that resolve references look the ids up in
 * the DataContext (categories, events, competitors) or names in Settings (distances, strokes).
 * Because of these lookups, results depend on what the caller has already added; a reference not
 * found yet becomes null or is filtered out, never an error. MapToPrintSettings rebuilds the
 * positional page list of the file as named templates plus a diploma template.
 */
using System.Collections.Generic;
using SwimMeetManager.Core.Extensions;
using System.Linq;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// Holds the same context and settings as the caller; it only reads them and never adds the
    /// objects it creates.
    /// </summary>
    public class CompetitionMapper
    {
        private readonly DataContext context;
        private readonly Settings settings;

        public CompetitionMapper(DataContext context, Settings settings)
        {
            this.context = context;
            this.settings = settings;
        }

        public Referee MapToReferee(RefereeData item)
        {
            // The referee's club is copied as given, with no lookup against context.Clubs.
            Referee referee = new Referee(item.Id, item.Function, item.Name, item.Qualification, item.Club);
            return referee;
        }

        public Category MapToCategory(CategoryData item)
        {
            // Every category gets RelayCategoryType.Default whatever the file holds, as this
            // method reads no relay category value.
            Category category = new Category(item.Id, item.ShortName, item.Name, item.Gender, item.BornSince, item.BornTo,
                item.PrintByYears, RelayCategoryType.Default)
            {
                Region = item.Region,
                ResultsSortType = item.ResultsSortType
            };
            return category;
        }

        public Session MapToSession(SessionData item)
        {
            // Position is copied as well so ordering by it survives the load, matching the sort in
            // InitSessions.
            Session session = new Session(item.Id, item.SessionNumber, item.Name, item.DateValue, item.WarmUpBeginValue,
                item.WarmUpEndValue, item.SessionBeginValue, item.Note)
                {
                    Position = item.Position
                };
            return session;
        }

        /// <summary>
        /// Resolves distance and stroke by name from Settings and categories by id from the
        /// context. A name not in Settings gives a null distance or stroke. Unknown category ids
        /// are dropped from the array.
        /// </summary>
        public Event MapToEvent(EventData item)
        {
            Distance distance = settings.Distances.TryFindByName(item.Distance);
            Stroke stroke = settings.Strokes.TryFindByShortName(item.Stroke);
            Category[] categories = item.CategoriesList.Select(GetCategoryById).Where(x => x != null).ToArray();
            
            // The constructor receives null for the parent event, and EventLimit is overwritten
            // just below with the full mapped limit, which also carries OnlyFinalA.
            Event evt = new Event(item.Id, item.Name, item.EventNumber, categories, item.Seeding, item.EventType, null, distance, stroke,
                            item.Gender, item.EventLimit.LimitType, item.EventLimit.LimitValue);

            evt.EventLimit = MapToEventLimit(item.EventLimit);
            evt.Duration = item.Duration;
            evt.CursortStartPosition = item.CursorStartPosition;
            evt.EventStatus = item.EventStatus;
            evt.SplitLength = item.SplitLength;
            evt.ReservesLimit = item.ReservesLimit;
            // The reserves print limit is always set to -1 on load, whatever the file contains.
            evt.ReservesPrintLimit = -1;
            evt.FinaHeatsCount = item.FinaHeatsCount;
            evt.ResultsGrouping = item.ResultsGrouping;
            evt.PrintSettings = MapToEventPrintSettings(item.PrintSettings);
            // Only the raw parent id is stored here; InitEvents later turns it into an object link
            // or clears it.
            evt.EventParentId = item.EventParent;
            
            foreach (CategoryLimitData categoryItem in item.CategoryLimits)
            {
                // A category id that is not found gives a CategoryLimit with a null category,
                // which is kept rather than skipped.
                Category category = context.Categories.TryFind(categoryItem.CategoryId);
                EventLimit eventLimit = MapToEventLimit(categoryItem.Limit);
                CategoryLimit obj = new CategoryLimit(category, eventLimit);
                evt.EventLimits.Add(obj);
            }
            return evt;
        }

        public EventLimit MapToEventLimit(EventLimitData item)
        {
            EventLimit result = new EventLimit(item.LimitType, item.LimitValue, item.OnlyFinalA);
            return result;
        }

        /// <summary>
        /// Reads two nested levels on both sections, so item, both outer sections and their inner
        /// settings must be non-null or a NullReferenceException follows.
        /// </summary>
        public EventPrintSettings MapToEventPrintSettings(EventPrintSettingsData item)
        {
            EventPrintSettings settings = new EventPrintSettings();
            settings.PrintResultsSettings = new EventPrintResultsSettings()
            {
                PrintBirthYear = item.PrintResultsSettings.PrintResultsSettings.PrintBirthYear,
                PrintCategories = item.PrintResultsSettings.PrintResultsSettings.PrintCategories,
                PrintDelay = item.PrintResultsSettings.PrintResultsSettings.PrintDelay,
                PrintDisqualification = item.PrintResultsSettings.PrintResultsSettings.PrintDisqualification,
                PrintFinaPoints = item.PrintResultsSettings.PrintResultsSettings.PrintFinaPoints,
                PrintHeat = item.PrintResultsSettings.PrintResultsSettings.PrintHeat,
                PrintMastersPoints = item.PrintResultsSettings.PrintResultsSettings.PrintMastersPoints,
                PrintPositionPoints = item.PrintResultsSettings.PrintResultsSettings.PrintPositionPoints,
                PrintRecords = item.PrintResultsSettings.PrintResultsSettings.PrintRecords,
                PrintResultClass = item.PrintResultsSettings.PrintResultsSettings.PrintResultClass,
                PrintSplitPosition = item.PrintResultsSettings.PrintResultsSettings.PrintSplitPosition,
                PrintSplits = item.PrintResultsSettings.PrintResultsSettings.PrintSplits,
                SeparatePages = item.PrintResultsSettings.PrintResultsSettings.SeparatePages
            };
            settings.PrintSeedingSettings = new EventPrintSeedingSettings()
            {
                SeparatePages = item.PrintSeedingSettings.PrintSeedingSettings.SeparatePages, 
                PrintRecords = item.PrintSeedingSettings.PrintSeedingSettings.PrintRecords, 
                PrintBirthYear = item.PrintSeedingSettings.PrintSeedingSettings.PrintBirthYear, 
                OneColumn = item.PrintSeedingSettings.PrintSeedingSettings.OneColumn, 
                PrintCategory = item.PrintSeedingSettings.PrintSeedingSettings.PrintCategory, 
                PrintEntryTime = item.PrintSeedingSettings.PrintSeedingSettings.PrintEntryTime, 
                PrintReserves = item.PrintSeedingSettings.PrintSeedingSettings.PrintReserves
            };
           
            return settings;
        }

        public Heat MapToHeat(HeatData item)
        {
            // Uses the stored text when present, otherwise the number as text. For example,
            // HeatNumber 3 with an empty HeatNumberText gives "3".
            string nText = string.IsNullOrEmpty(item.HeatNumberText) ? item.HeatNumber.ToString() : item.HeatNumberText;
            Heat heat = new Heat(item.Id, item.Name, item.HeatNumber, nText);
            return heat;
        }

        public PointsPair MapToPointsPair(PositionPointsData item)
        {
            PointsPair pair = new PointsPair(item.Position, item.Individual, item.Relay);
            return pair;
        }

        public Club MapToClub(ClubData item)
        {
            // WebUrl goes both to the constructor and to the initializer, with the same value from
            // the file.
            Club club = new Club(item.Id, item.ShortName, item.Name, item.Address, item.Phone, item.Email, item.WebUrl)
            {
                Contact = item.Contact,
                EntryFee = item.EntryFee,
                Country = item.Country,
                WebId = item.WebId,
                WebUrl = item.WebUrl,
                Region = item.Region
            };    
            return club;
        }


        /// <summary>
        /// Called only by InitDistances, for distances that are used by an event and missing from
        /// Settings.
        /// </summary>
        public Distance MapToDistance(DistanceData item)
        {
            Distance distance = new Distance(item.Name, item.Length, item.SplitLength, item.UseDefaultSplitLength,
                item.CompetitionTypeValue, item.SectionCount);
            return distance;
        }
        /// <summary>
        /// Called only by InitStrokes, under the same condition as distances.
        /// </summary>
        public Stroke MapToStroke(StrokeData item)
        {
            Stroke stroke = new Stroke(item.Name, item.ShortName, item.CstvShortName, item.CompetitionTypeValue);
            return stroke;
        }

        public Competitor MapToCompetitor(CompetitorData item)
        {
            Competitor competitor = new Competitor(item.Id, item.FirstName, item.LastName, item.MiddleName,
                item.Gender, item.BirthYear, item.RegistrationId);
            return competitor;
        }

        public EntryIndividual MapToEntry(EntryData item, Event evt, Competitor competitor, Heat heat)
        {
            // ParentEntryId is copied raw; FixParentEntry later resolves it or clears it among the
            // entries loaded.
            EntryIndividual entry = new EntryIndividual(item.Id, item.EntryTimeValue, evt, item.OutOfCompetition, competitor)
            {
                Deregistrated = item.Deregistrated,
                DisqualificationReason = item.DisqualificationReason,
                DisqualificationRule = item.DisqualificationRule,
                FinalTime = item.FinalTimeValue,
                GoToNexRound = item.GoToNextRound,
                Heat = heat,
                LineNumber = item.LineNumber,
                Note = item.Note,
                SubPosition = item.SubPosition,
                Qualified = item.Qualified,
                ReactionTime = item.ReactionTime,
                ParentEntryId = item.ParentEntryId
            };

            // Individual splits are read without a null check, so Splits must be a list;
            // CompetitorData makes sure of this for Entries, not for Splits.
            foreach (SplitData split in item.Splits)
            {
                Split spl = MapToSplit(split);
                entry.SplitTimes.Add(spl);
            }
            return entry;
        }

        /// <summary>
        /// Relay members are looked up by id in context.Competitors, so InitCompetitors must run
        /// first.
        /// </summary>
        public EntryRelay MapToRelay(RelayData item, Event evt, Heat heat, Club club)
        {
            List<Competitor> comps = new List<Competitor>();
            foreach (long competitorId in item.CompetitorsList)
            {
                
                Competitor cmp = context.Competitors.TryFind(competitorId);
                // Unknown competitor ids are skipped, so a relay can end up with fewer members
                // than the file lists, or none.
                if (cmp != null)
                {
                    comps.Add(cmp);
                }
            }
            EntryRelay relay = new EntryRelay(item.Id, item.EntryTimeValue, evt, item.OutOfCompetition, item.Name, club, comps.ToArray())
            {
                Deregistrated = item.Deregistrated,
                DisqualificationReason = item.DisqualificationReason,
                DisqualificationRule = item.DisqualificationRule,
                FinalTime = item.FinalTimeValue,
                GoToNexRound = item.GoToNextRound,
                Heat = heat,
                LineNumber = item.LineNumber,
                Note = item.Note,
                Qualified = item.Qualified,
                SubPosition = item.SubPosition,
                ReactionTime = item.ReactionTime,
                ParentEntryId = item.ParentEntryId
            };

            // A relay without split data keeps an empty SplitTimes.
            if (item.Splits != null)
            {
                foreach (SplitData split in item.Splits)
                {
                    Split spl = MapToSplit(split);
                    relay.SplitTimes.Add(spl);
                }
            }

            return relay;
        }

        /// <summary>
        /// Resolves categories and events by id. Each lookup's null check is passed to AddIf, so
        /// missing ids do not stop the mapping. Categories are stored as an array and events as a
        /// list.
        /// </summary>
        public PointsClubSettings MapToPointsClubSettings(PointsClubSettingsData item)
        {
            List<Category> categories = new List<Category>();
            List<Event> events = new List<Event>();

            foreach (long catId in item.CategoriesList)
            {
                Category category = GetCategoryById(catId);
                categories.AddIf(category, category != null);
            }
            foreach (long evtId in item.EventsList)
            {
                Event evt = context.Events.TryFind(evtId);
                events.AddIf(evt, evt != null);
            }
            PointsClubSettings settings = new PointsClubSettings()
            {
                AllEvents = item.AllEvents,
                Name = item.Name,
                Categories = categories.ToArray(),
                Events = events,
                ClubsLimit = item.ClubsLimit,
                EventCompetitorsLimit = item.EventCompetitorsLimit,
                Gender = item.Gender,
                PointsType = item.PointsType
            };
            return settings;
        }

        /// <summary>
        /// Same lookups as the club variant; the file's ScoreType goes to IndividualPointsType.
        /// </summary>
        public PointsIndividualSettings MapToPointsIndividualSettings(PointsIndividualSettingsData item)
        {
            List<Category> categories = new List<Category>();
            List<Event> events = new List<Event>();

            foreach (long catId in item.CategoriesList)
            {
                Category category = GetCategoryById(catId);
                categories.AddIf(category, category != null);
            }
            foreach (long evtId in item.EventsList)
            {
                Event evt = context.Events.TryFind(evtId);
                events.AddIf(evt, evt != null);
            }

            PointsIndividualSettings settings = new PointsIndividualSettings()
            {
                AllEvents = item.AllEvents,
                Name = item.Name,
                Categories = categories.ToArray(),
                Events = events,
                CompetitorsLimit = item.CompetitorsLimit,
                EventsNumber = item.EventsNumber,
                Gender = item.Gender,
                IndividualPointsType = item.ScoreType
            };
            return settings;
        }

        public MemoryImage MapToMemoryImage(MemoryImageData item)
        {
            // Convert.FromBase64String throws FormatException on invalid Base64 and
            // ArgumentNullException on null, so a bad image stops the whole load.
            byte[] bytes = System.Convert.FromBase64String(item.Base64Image);
            MemoryImage image = new MemoryImage(item.Id, bytes);
            return image;
        }

        /// <summary>
        /// The file keeps page settings in a fixed order by index: 0 default, 1 club entries, 2
        /// event entries, 3 seeding, 4 results, 5 club results, 6 individual points, 7 relay
        /// points. Templates are built in that order, then the diploma is added from item.Main.
        /// </summary>
        public PrintSettings MapToPrintSettings(PrintSettingsData item)
        {
            PrintSettings settings = new PrintSettings();

            PageSettingsData GetPageSettingsData(int index)
            {
                // An index past the end of the list gives a fresh PageSettingsData, so a file with
                // three pages still yields values for indexes 3 to 7.
                if (index < item.Count)
                {
                    return item[index];
                }
                return new PageSettingsData();
            }
            PageSettingsData common = GetPageSettingsData(0);
            PageSettingsData clubs = GetPageSettingsData(1);
            PageSettingsData heats = GetPageSettingsData(2);
            PageSettingsData seeding = GetPageSettingsData(3);
            PageSettingsData results = GetPageSettingsData(4);
            PageSettingsData clubResults = GetPageSettingsData(5);
            PageSettingsData individual = GetPageSettingsData(6);
            PageSettingsData relay = GetPageSettingsData(7);
            PagePanelData diploma = item.Main;

            // Each page gets its Czech template name; in the target model the name, not the index,
            // identifies the page.
            PageSetting MapPage(PageSettingsData data, string name)
            {
                PageSetting setting = new PageSetting();
                setting.Name = name;
                MapPageSettings(data, setting);
                return setting;
            }

            void MapPageSettings(PageSettingsData data, PageSetting setting)
            {
                // Logo
                if (data.Logo != null)
                {
                    setting.LogoHeight = data.Logo.Height;
                    setting.LogoImages.AddRange(data.Logo.PrintImages.Select(MapToPrintImage));
                    setting.LogoTexts.AddRange(data.Logo.PrintTexts.Select(MapToPrintText));
                }
                // Pata
                if (data.Foot != null)
                {
                    setting.FootHeight = data.Foot.Height;
                    setting.FootImages.AddRange(data.Foot.PrintImages.Select(MapToPrintImage));
                    setting.FootTexts.AddRange(data.Foot.PrintTexts.Select(MapToPrintText));
                }
                // Tělo
                if (data.Main != null)
                {
                    // Undefined paper size becomes A4; a page without a Main panel keeps the
                    // PageSetting default size.
                    setting.PaperSize = data.Main.PaperSize == PaperSizeType.Undefined ? PaperSizeType.A4 : data.Main.PaperSize;
                    setting.MainImages.AddRange(data.Main.PrintImages.Select(MapToPrintImage));
                    setting.MainTexts.AddRange(data.Main.PrintTexts.Select(MapToPrintText));
                }
            }

            // Výchozí nastavení
            settings.Templates.Add(MapPage(common, "Výchozí"));

            // Nastavení pro úvodní stranu - přihlášky klubů
            if (clubs.UseDefault == false)
            {
                settings.Templates.Add(MapPage(clubs, "Přihlášky klubů"));
            }

            // Nastavení pro přihlášky do disciplín
            if (heats.UseDefault == false)
            {
                settings.Templates.Add(MapPage(heats, "Přihlášky do disciplín"));
            }

            // Nastavení pro startovní listinu
            if (seeding.UseDefault == false)
            {
                settings.Templates.Add(MapPage(seeding, "Rozlosování"));
            }

            // Nastavení pro výsledky
            if (results.UseDefault == false)
            {
                settings.Templates.Add(MapPage(results, "Výsledky disciplín"));
            }

            // Nastavení pro klubové výsledky
            if (clubResults.UseDefault == false)
            {
                settings.Templates.Add(MapPage(clubResults, "Výsledky klubů"));
            }

            // Nastavení pro bodování jednotlivců
            if (individual.UseDefault == false)
            {
                settings.Templates.Add(MapPage(individual, "Bodování jednotlivců"));
            }

            // Nastavení pro bodování družstev
            if (relay.UseDefault == false)
            {
                settings.Templates.Add(MapPage(relay, "Bodování družstev"));
            }

            // Diplomy hlavička a tělo
            PageSetting diplomaPageSetting = new PageSetting();
            diplomaPageSetting.Name = "Diplomy";
            // Diploma data comes from item.Main, which must be non-null, and it always gets its
            // own template with the same A4 fallback.
            diplomaPageSetting.PaperSize = diploma.PaperSize == PaperSizeType.Undefined ? PaperSizeType.A4 : diploma.PaperSize;
            diplomaPageSetting.MainImages.AddRange(diploma.PrintImages.Select(MapToPrintImage));
            diplomaPageSetting.MainTexts.AddRange(diploma.PrintTexts.Select(MapToPrintText));
            // Diplomas have no logo or foot band, so both heights are set to 0 and IsDiploma marks
            // the template.
            diplomaPageSetting.FootHeight = 0;
            diplomaPageSetting.LogoHeight = 0;
            diplomaPageSetting.IsDiploma = true;
            // The diploma template is always added last, after the optional pages.
            settings.Templates.Add(diplomaPageSetting);

            return settings;
        }

        public PrintImage MapToPrintImage(PrintImageData item)
        {
            // Only the image id is kept here; InitPrintImages later fills in the bitmap or drops
            // the image if the id is unknown.
            PrintImage printImage = new PrintImage(item.Id)
            {
                Height = item.Height,
                Left = item.Left,
                Top = item.Top,
                Width = item.Width,
                Opacity = item.Opacity,
            };
            return printImage;
        }

        public PrintText MapToPrintText(PrintTextData item)
        {
            PrintText text = new PrintText(item.Text, item.DateTimeFormat, item.Category, item.FontFamily, item.FontSize, item.FontStyle, item.FontColor)
            {
                Align = item.Align,
                Left = item.Left,
                Top = item.Top,
                Width = item.Width,
                Height = item.Height,
            };
            return text;
        }

        private Split MapToSplit(SplitData item)
        {
            return new Split(item.Distance, item.TimeValue);
        }

        private Category GetCategoryById(long id)
        {
            // Shared by MapToEvent and both points mappers, so all category references are
            // resolved through context.Categories.
            return context.Categories.TryFind(id);
        }
    }
}
