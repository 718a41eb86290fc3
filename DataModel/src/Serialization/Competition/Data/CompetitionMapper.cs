/*
 * Turns deserialized competition data-contract objects into domain objects. Plain values are
 * copied across. Ids are resolved against the collections already held in the shared DataContext,
 * and distance and stroke names against Settings. Each lookup only sees what is already in the
 * context, so the caller must map and store in dependency order: categories and sessions before
 * events, events before heats, clubs before competitors, and competitors, events and heats before
 * entries and relays. Image files must also be in the context before page settings are mapped.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel.Serialization.Competition.Data
{
	public partial class CompetitionMapper
	{
		/// <summary>
		/// Shared lookup store for categories, sessions, events, heats, clubs, competitors and
		/// images. Every id in the data is resolved against what it holds at the moment of the
		/// call.
		/// </summary>
		private readonly DataContext context;
		/// <summary>
		/// Source of the distance and stroke lists that MapEvent searches by name and short name.
		/// </summary>
		private readonly Settings settings;

		public CompetitionMapper(DataContext context, Settings settings)
		{
			this.context = context;
			this.settings = settings;
		}

		/// <summary>
		/// Needs no lookups, so categories can be mapped before anything else in the context.
		/// </summary>
		public Category MapCategory(CategoryData data)
		{
			return new(data.Id, data.ShortName, data.Name, data.Gender, data.BornFrom, data.BornTo, data.PrintByYears, data.RelayCategory)
			{
				Region = data.Region,
				TotalAgeFrom = data.TotalAgeFrom,
				TotalAgeTo = data.TotalAgeTo,
				ResultsSortType = data.ResultsSortType,
			};
		}

		public Distance MapDistance(DistanceData data)
		{
			return new(data.Name, data.Length, data.SplitLength, data.UseDefaultSplitLength, data.DistanceType, data.SectionCount);
		}

		public Stroke MapStroke(StrokeData data)
		{
			return new(data.Name, data.ShortName, data.OneCharShortName, data.StrokeType);
		}

		/// <summary>
		/// The three raw warm-up and start values are each wrapped in Time. Position and BlockName
		/// are not constructor parameters, so they are set afterwards.
		/// </summary>
		public Session MapSession(SessionData data)
		{
			return new(data.Id, data.SessionNumber, data.Name, data.Date, new Time(data.WarmUpBegin), new Time(data.WarmUpEnd), new Time(data.SessionBegin), data.Note)
			{
				Position = data.Position,
				BlockName = data.BlockName,
			};
		}

		/// <summary>
		/// Resolves the distance by its name, the stroke by its short name, the categories by id
		/// and the session by id. The context must already hold the categories and sessions.
		/// </summary>
		public Event MapEvent(EventData data)
		{
			var distance = this.settings.Distances.TryFindByName(data.Distance);
			var stroke = this.settings.Strokes.TryFindByShortName(data.Stroke);
			// Categories come back in the order of data.Categories, and ids with no match are
			// dropped.
			var categories = this.GetByIds(this.context.Categories, data.Categories).ToArray();
			var session = this.context.Sessions.TryFind(data.SessionId);

			// The constructor only receives the limit type and value, so data.EventLimit must be
			// non-null here. The full limit, including OnlyFinalA, is assigned on the next lines.
			var @event = new Event(data.Id, data.Name, data.EventNumber, categories, data.Seeding, data.EventType, null, distance, stroke, data.Gender, data.EventLimit.LimitType, data.EventLimit.LimitValue);
			@event.Session = session;
			// Built from the same EventLimitData as the constructor arguments, but this object
			// also carries OnlyFinalA.
			@event.EventLimit = this.MapEventLimit(data.EventLimit);
			@event.Duration = data.Duration;

			@event.CursortStartPosition = data.CursorStartPosition;
			@event.EventStatus = data.EventStatus;

			@event.SplitLength = data.SplitLength;

			@event.ReservesLimit = data.ReservesLimit;
			// -1 stands for "no print limit" when the Specified flag is false, whatever value was
			// stored. For example, ReservesPrintLimit 5 with the flag false gives -1, and 5 with
			// the flag true gives 5.
			@event.ReservesPrintLimit = data.ReservesPrintLimitSpecified ? data.ReservesPrintLimit : -1;
			@event.FinaHeatsCount = data.FinaHeatsCount;
			@event.ResultsGrouping = data.ResultsGrouping;
			// Kept as a raw id and not resolved, so the parent event does not need to be mapped
			// yet.
			@event.EventParentId = data.EventParent;
			@event.FinalBlockHeatsCount = data.FinalBlockHeatsCount;
			@event.JackpotEnabled = data.JackpotEnabled;
			@event.JackpotGap = data.JackpotGap;

			@event.PrintSettings = new EventPrintSettings
			{
				PrintResultsSettings = this.MapPrintResultsSettings(data.PrintResultsSettings),
				PrintSeedingSettings = this.MapPrintSeedingSettings(data.PrintSeedingSettings),
			};

			// CategoryLimits must be non-null, because foreach over null throws. Each limit's
			// category is resolved from the context, and the limits are appended in file order.
			foreach (var limitData in data.CategoryLimits)
			{
				var limitCategory = this.context.Categories.TryFind(limitData.CategoryId);
				// Each category limit gets its own EventLimit instance, separate from the
				// event-wide one.
				var limit = new EventLimit(limitData.LimitType, limitData.LimitValue, limitData.OnlyFinalA);
				var categoryLimit = new CategoryLimit(limitCategory, limit);
				categoryLimit.KeepTogether = limitData.KeepTogether;
				categoryLimit.HeatLast = limitData.HeatLast;

				@event.EventLimits.Add(categoryLimit);
			}

			return @event;
		}

		public EventLimit MapEventLimit(EventLimitData data)
		{
			return new(data.LimitType, data.LimitValue, data.OnlyFinalA);
		}

		public EventPrintResultsSettings MapPrintResultsSettings(PrintResultsSettingsData data)
		{
			return new EventPrintResultsSettings
			{
				SeparatePages = data.SeparatePages,
				PrintRecords = data.PrintRecords,
				PrintBirthYear = data.PrintBirthYear,
				PrintSplits = data.PrintSplits,
				PrintCategories = data.PrintCategories,
				PrintHeat = data.PrintHeat,
				PrintDelay = data.PrintDelay,
				PrintSplitPosition = data.PrintSplitPosition,
				PrintPositionPoints = data.PrintPositionPoints,
				PrintDisqualification = data.PrintDisqualification,
				PrintResultClass = data.PrintResultClass,
				PrintFinaPoints = data.PrintFinaPoints,
				PrintMastersPoints = data.PrintMastersPoints,
			};
		}

		public EventPrintSeedingSettings MapPrintSeedingSettings(PrintSeedingSettingsData data)
		{
			return new EventPrintSeedingSettings
			{
				PrintBirthYear = data.PrintBirthYear,
				SeparatePages = data.SeparatePages,
				PrintRecords = data.PrintRecords,
				PrintCategory = data.PrintCategory,
				PrintEntryTime = data.PrintEntryTime,
				OneColumn = data.OneColumn,
				PrintReserves = data.PrintReserves,
				PrintClubFullName = data.PrintClubFullName,
			};
		}

		/// <summary>
		/// Needs the owning event in the context already.
		/// </summary>
		public Heat MapHeat(HeatData data)
		{
			// The display number falls back to the numeric heat number. For example, HeatNumber 3
			// with a null or empty HeatNumberText gives "3", while HeatNumberText "3A" gives "3A".
			var number = string.IsNullOrEmpty(data.HeatNumberText) ? data.HeatNumber.ToString() : data.HeatNumberText;
			return new(data.Id, data.Name, data.HeatNumber, number)
			{
				Event = this.context.Events.TryFind(data.EventId),
			};
		}

		public Club MapClub(ClubData data)
		{
			return new(data.Id, data.ShortName, data.Name, data.Address, data.Phone, data.Email, data.WebUrl)
			{
				Contact = data.Contact,
				EntryFee = data.EntryFee,
				Country = data.Country,
				WebId = data.WebId,

				WebUrl = data.WebUrl,
				Region = data.Region,
				PriorityEntries = data.PriorityEntries,
			};
		}

		/// <summary>
		/// The club is looked up by ClubId, so clubs must be mapped first. The fourth constructor
		/// argument is always an empty string.
		/// </summary>
		public Competitor MapCompetitor(CompetitorData data)
		{
			return new(data.Id, data.FirstName, data.LastName, string.Empty, data.Gender, data.BirthYear, data.RegistrationId)
			{
				Club = this.context.Clubs.TryFind(data.ClubId),
				Withdrawn = data.Withdrawn,
			};
		}

		/// <summary>
		/// Resolves the event, the competitor and the optional heat. The two time strings are
		/// parsed with TimePeriod.ParseExact, then each split is mapped and appended in file order.
		/// </summary>
		public EntryIndividual MapEntry(EntryData data)
		{
			var @event = this.context.Events.TryFind(data.EventId);
			var competitor = this.context.Competitors.TryFind(data.CompetitorId);
			// A HeatId of 0 or less means the entry has no heat yet. In that case Heat is null and
			// no lookup is made.
			var heat = data.HeatId > 0 ? this.context.Heats.TryFind(data.HeatId) : null;
			var entryTime = TimePeriod.ParseExact(data.EntryTime);
			var finalTime = TimePeriod.ParseExact(data.FinalTime);

			// The data's GoToNextRound and LaneNumber fill the properties GoToNexRound and
			// LineNumber.
			var entry = new EntryIndividual(data.Id, entryTime, @event, data.OutOfCompetition, competitor)
			{
				Deregistrated = data.Deregistrated,
				DisqualificationReason = data.DisqualificationReason,
				DisqualificationRule = data.DisqualificationRule,
				FinalTime = finalTime,
				GoToNexRound = data.GoToNextRound,
				Heat = heat,
				LineNumber = data.LaneNumber,
				Note = data.Note,
				SubPosition = data.SubPosition,
				Qualified = data.Qualified,
				ReactionTime = data.ReactionTime,
				ParentEntryId = data.ParentEntryId,
				Withdrawn = data.Withdrawn,
				LateEntry = data.LateEntry,
			};

			// Splits must be non-null here; MapRelay instead guards against null.
			foreach (var splitData in data.Splits)
			{
				var split = this.MapSplit(splitData);
				entry.SplitTimes.Add(split);
			}

			return entry;
		}

		/// <summary>
		/// Works like MapEntry, but resolves a club and a list of swimmers instead of one
		/// competitor.
		/// </summary>
		public EntryRelay MapRelay(RelayData data)
		{
			// The swimmers keep the order of data.Competitors, and ids with no match are dropped.
			var competitors = this.GetByIds(this.context.Competitors, data.Competitors).ToArray();
			var @event = this.context.Events.TryFind(data.EventId);
			var club = this.context.Clubs.TryFind(data.ClubId);
			var heat = data.HeatId > 0 ? this.context.Heats.TryFind(data.HeatId) : null;
			var entryTime = TimePeriod.ParseExact(data.EntryTime);
			var finalTime = TimePeriod.ParseExact(data.FinalTime);

			var entry = new EntryRelay(data.Id, entryTime, @event, data.OutOfCompetition, data.Name, club, competitors)
			{
				Deregistrated = data.Deregistrated,
				DisqualificationReason = data.DisqualificationReason,
				DisqualificationRule = data.DisqualificationRule,
				FinalTime = finalTime,
				GoToNexRound = data.GoToNextRound,
				Heat = heat,
				LineNumber = data.LaneNumber,
				Note = data.Note,
				SubPosition = data.SubPosition,
				Qualified = data.Qualified,
				ReactionTime = data.ReactionTime,
				ParentEntryId = data.ParentEntryId,
				Withdrawn = data.Withdrawn,
				LateEntry = data.LateEntry,
			};

			// A missing Splits list leaves SplitTimes as the constructor created it.
			if (data.Splits != null)
			{
				foreach (var splitData in data.Splits)
				{
					var split = this.MapSplit(splitData);
					entry.SplitTimes.Add(split);
				}
			}

			return entry;
		}

		/// <summary>
		/// Categories and events are resolved by id from the context, so both must be mapped first.
		/// </summary>
		public PointsIndividualSettings MapIndividualPoints(IndividualPointsData data)
		{
			return new PointsIndividualSettings
			{
				AllEvents = data.AllEvents,
				CompetitorsLimit = data.CompetitorsLimit,
				EventsNumber = data.EventsNumber,
				Name = data.Name,

				IndividualPointsType = data.ScoreType,
				IndividualScorePoints = data.IndividualScoreType == PointsType.Default ? PointsType.Fina : data.IndividualScoreType,

				Gender = data.Gender,
				Categories = this.GetByIds(this.context.Categories, data.Categories).ToArray(),
				Events = this.GetByIds(this.context.Events.GetEventsSorted(), data.Events).ToList(),
			};
		}

		/// <summary>
		/// Same lookups as MapIndividualPoints, with no substitution of the points type.
		/// </summary>
		public PointsClubSettings MapClubPoints(ClubPointsData data)
		{
			return new PointsClubSettings
			{
				AllEvents = data.AllEvents,
				ClubsLimit = data.ClubsLimit,
				EventCompetitorsLimit = data.EventCompetitorsLimit,
				Gender = data.Gender,
				Name = data.Name,
				PointsType = data.PointsType,

				Categories = this.GetByIds(this.context.Categories, data.Categories).ToArray(),
				Events = this.GetByIds(this.context.Events.GetEventsSorted(), data.Events).ToList(),
			};
		}

		public PointsPair MapPositionPoints(PositionPointsData data)
		{
			return new PointsPair
			{
				Position = data.Position,
				IndividualPoints = data.Individual,
				RelayPoints = data.Relay,
			};
		}

		/// <summary>
		/// Only the id is taken from the data. The image bytes are supplied by the caller.
		/// </summary>
		public MemoryImage MapMemoryImage(ImageFileData data, byte[] content)
		{
			return new MemoryImage(data.Id, content);
		}

		public Referee MapReferee(RefereeData data)
		{
			return new Referee
			{
				Id = data.Id,
				Name = data.Name,
				Function = data.Function,
				Qualification = data.Qualification,
				Club = data.Club,
			};
		}

		/// <summary>
		/// Fills an existing target instead of creating one. AddRange appends after whatever the
		/// target already holds. Duplicates are removed only within each incoming list, not against
		/// items the target already holds.
		/// </summary>
		public void MapPageSettings(PageSettingsData data, PageSetting target)
		{
			target.Name = data.Name;
			target.IsDiploma = data.IsDiploma;
			target.PaperSize = data.PaperSize;
			target.FootHeight = data.FootHeight;
			target.LogoHeight = data.LogoHeight;

			// Images whose file is not in the context are dropped inside GetPrintImages.
			target.LogoImages.AddRange(this.GetPrintImages(data.LogoImages));
			target.MainImages.AddRange(this.GetPrintImages(data.MainImages));
			target.FootImages.AddRange(this.GetPrintImages(data.FootImages));
			target.LogoTexts.AddRange(this.GetPrintTexts(data.LogoTexts));
			target.MainTexts.AddRange(this.GetPrintTexts(data.MainTexts));
			target.FootTexts.AddRange(this.GetPrintTexts(data.FootTexts));
		}

		// distinct
		private IEnumerable<PrintImage> GetPrintImages(IEnumerable<PrintImageData> list)
		{
			// Keeps the first of each group of equal images in file order and skips any that
			// MapPrintImage returned as null. Each new image is compared with every one kept so
			// far.
			var printImages = new List<PrintImage>();
			foreach (var item in list)
			{
				var image = this.MapPrintImage(item);
				// Two images are equal when Id, Left, Top and Opacity match, and Width and Height
				// are either equal or both NaN. The NaN test is needed because NaN == NaN is
				// false. Without it, two images with unset (NaN) widths would both be kept.
				if (image is not null && !printImages.Any(x => x.Id == image.Id && (x.Width == image.Width || (ExtensionMethods.IsNaN(x.Width) && ExtensionMethods.IsNaN(image.Width))) && (x.Height == image.Height || (ExtensionMethods.IsNaN(x.Height) && ExtensionMethods.IsNaN(image.Height))) && x.Left == image.Left && x.Top == image.Top && x.Opacity == image.Opacity))
				{
					printImages.Add(image);
				}
			}

			return printImages;
		}

		// distinct
		private IEnumerable<PrintText> GetPrintTexts(IEnumerable<PrintTextData> list)
		{
			// Same first-wins rule as GetPrintImages. Texts are keyed on position, size,
			// FormatedText and Opacity. There is no null check, because MapPrintText always
			// returns an object.
			var printTexts = new List<PrintText>();
			foreach (var item in list)
			{
				var printText = this.MapPrintText(item);

				if (!printTexts.Any(x => x.Left == printText.Left && x.Top == printText.Top && (x.Width == printText.Width || (ExtensionMethods.IsNaN(x.Width) && ExtensionMethods.IsNaN(printText.Width))) && (x.Height == printText.Height || (ExtensionMethods.IsNaN(x.Height) && ExtensionMethods.IsNaN(printText.Height))) && x.FormatedText == printText.FormatedText && x.Opacity == printText.Opacity))
				{
					printTexts.Add(printText);
				}
			}

			return printTexts;
		}

		private PrintImage MapPrintImage(PrintImageData data)
		{
			// A missing image file yields null. GetPrintImages relies on this to drop the entry.
			var imageFile = this.context.Images.TryFind(data.ImageId);
			if (imageFile is null)
			{
				return null;
			}

			// The image content and id come from the context's image file; the data only supplies
			// placement and opacity.
			var printImage = new PrintImage(imageFile.Image, imageFile.Id)
			{
				Left = data.Left,
				Top = data.Top,
				Width = data.Width,
				Height = data.Height,
				Opacity = data.Opacity,
			};

			return printImage;
		}

		private PrintText MapPrintText(PrintTextData data)
		{
			// Opacity is always 1.0, so within one list texts never differ by opacity.
			var printText = new PrintText(data.Text, data.DateTimeFormat, data.Category, data.FontFamily, data.FontSize, data.FontStyle, data.FontColor)
			{
				Align = data.Align,
				FontWeight = data.FontWeight,
				Width = data.Width,
				Height = data.Height,
				Left = data.Left,
				Top = data.Top,
				Opacity = 1.0D,
			};

			return printText;
		}

		/// <summary>
		/// The distance is copied, and the time string is parsed with the same
		/// TimePeriod.ParseExact used for entry times.
		/// </summary>
		public Split MapSplit(SplitData data)
		{
			return new Split(data.Distance, TimePeriod.ParseExact(data.Time));
		}

		/// <summary>
		/// The items of source whose Id is in ids, in the order of ids, so relay swimmers keep their
		/// order; ids that match no item are skipped.
		/// </summary>
		private List<T> GetByIds<T>(IEnumerable<T> source, IdList ids) where T : IIdentity => source.GetItemsById(ids);
	}
}
