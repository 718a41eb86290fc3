/*
 * Builds a Lenex 3.0 document from the DataContext and writes it either as a plain .lef XML file
 * or as a zipped .lxf archive. The constructor numbers every entry once, and those numbers become
 * the result IDs that athlete results, relay results and event rankings all refer to. GetLenex
 * walks the model top-down: meet, then sessions with events, heats and age groups, then clubs with
 * athletes, entries, results and relays. The three flags passed in choose which of schedule,
 * entries and results go into the meet.
 */
using System.Text;
using System.Xml.Linq;
using DataModel.Extensions;
using SwimMeetManager.Core;
using RalteVik.Lenex.Model;
using Model = RalteVik.Lenex.Model;
using FinalType = RalteVik.Lenex.Model.FinalType;
using Gender = DataModel.Gender;
using Heat = DataModel.Heat;
using ResultStatus = RalteVik.Lenex.Model.ResultStatus;
using Relay = RalteVik.Lenex.Model.Relay;
using SwimStyle = RalteVik.Lenex.Model.SwimStyle;
using Time = RalteVik.Lenex.Model.Time;

namespace DataModel.Stream;

using StrokeType = global::RalteVik.Lenex.Model.StrokeType;

public class LenexExporter : StreamBase
{
	private readonly bool exportSchedule;
	private readonly bool exportEntries;
	private readonly bool exportResults;
	private readonly DataContext context;
	private readonly LicenseManager licenseManager;

	private CompetitionInfo Competition => context.Competition;

	/// <summary>
	/// Holds the result ID for each individual entry; relays continue the same count in
	/// relayEntries, so IDs are unique across both maps.
	/// </summary>
	private readonly Dictionary<EntryIndividual, int> individualEntries = [];
	private readonly Dictionary<EntryRelay, int> relayEntries = [];

	public LenexExporter(
		bool exportSchedule,
		bool exportEntries,
		bool exportResults,
		Settings settings,
		DataContext context,
		LicenseManager licenseManager) : base(settings)
	{
		this.context = context;
		this.licenseManager = licenseManager;
		this.exportSchedule = exportSchedule;
		this.exportEntries = exportEntries;
		this.exportResults = exportResults;

		// Individual entries are numbered first, starting at 1, and relays carry on from there:
		// with three individual entries, the first relay gets 4. Later lookups expect every
		// exported entry to have been in the context when this constructor ran.
		int number = 1;
		foreach (EntryIndividual entry in context.IndividualEntries)
		{
			individualEntries.Add(entry, number++);
		}

		foreach (EntryRelay entry in context.RelayEntries)
		{
			relayEntries.Add(entry, number++);
		}
	}

	/// <summary>
	/// Builds the whole document first, then picks the format by extension, ignoring case; any
	/// extension other than .lef or .lxf writes no file.
	/// </summary>
	public void Export(string filePath)
	{
		string? extension = Path.GetExtension(filePath);
		string fileName = Path.GetFileNameWithoutExtension(filePath);

		Model.Lenex lenex = GetLenex();

		if (extension is not null && extension.Equals(".lef", StringComparison.OrdinalIgnoreCase))
		{
			using StreamWriter streamWriter = new(filePath, false, new UTF8Encoding(false));
			string? text = LenexToString(lenex);
			streamWriter.Write(text);
			streamWriter.Flush();
		}
		else if (extension is not null && extension.Equals(".lxf", StringComparison.OrdinalIgnoreCase))
		{
			using ZipWriter zipWriter = new(filePath);
			string text = LenexToString(lenex);

			byte[] content = Encoding.UTF8.GetBytes(text);
			string name = fileName + ".lef";
			zipWriter.CreateEntry(content, name);
		}
	}

	private string LenexToString(Model.Lenex lenex)
	{
		XElement element = lenex.Serialize();

		// Serialize returns only the root element, so the XML declaration is put in front of it on
		// its own line.
		return new XDeclaration("1.0", "utf-8", null) + Environment.NewLine + element;
	}

	private Model.Lenex GetLenex()
	{
		Model.Lenex lenex = new()
		{
			Version = "3.0"
		};

		// Identifies the exporting application and the name on the current license.
		lenex.Constructor = new Constructor
		{
			Name = Settings.ApplicationName,
			Registration = licenseManager.License.Name,
			Version = Settings.AssemblyVersion,
			Contact = new Contact
			{
				Name = Settings.ApplicationName,
				Email = Settings.ContactEmail
			}
		};

		Model.Meet meet = GetMeet();
		lenex.Meets.Add(meet);

		return lenex;
	}

	private Model.Meet GetMeet()
	{
		// Course is LCM only for a pool length of exactly 50; any other length is written as SCM.
		// The meet nation is always CZE.
		Model.Meet meet = new()
		{
			City = Competition.City,
			Course = Competition.PoolLength == 50 ? CourseType.LCM : CourseType.SCM,
			Deadline = Competition.DateDeadline.Date,
			Name = Competition.Title,
			Nation = "CZE",
			Organizer = Competition.Club,
			Timing = Competition.Timing == Timing.Automatic ? TimingType.AUTOMATIC : TimingType.MANUAL,
			Contact = new Contact
			{
				Name = Competition.ContactPerson,
				Mobile = Competition.Phone,
				Email = Competition.Email
			},
			Pool = new()
			{
				LaneMin = Competition.FirstLine,
				LaneMax = Competition.LastLine
			}
		};

		// Sessions are written only with the schedule, and each one receives the events whose
		// session ID matches.
		if (exportSchedule)
		{
			foreach (Session session in context.Sessions)
			{
				Model.Session s = GetSession(session, context.Events.Where(evt => evt.Session.Id == session.Id).ToList());
				meet.Sessions.Add(s);
			}
		}

		// Clubs carry athletes, entries, results and relays, so they are needed when either
		// entries or results are exported.
		if (exportEntries || exportResults)
		{
			foreach (Club club in context.Clubs)
			{
				Model.Club c = GetClub(club);
				meet.Clubs.Add(c);
			}
		}

		return meet;
	}

	private Model.Session GetSession(Session session, List<Event> events)
	{
		// Only the hours and minutes of the session start and of the warm-up start and end are
		// kept.
		Model.Session s = new()
		{
			Date = session.Date.Date,
			Name = session.Name,
			Number = session.SessionNumber,
			DayTime = new(session.SessionBegin.Hours, session.SessionBegin.Minutes),
			WarmupFrom = new(session.WarmUpBegin.Hours, session.WarmUpBegin.Minutes),
			WarmupUntil = new(session.WarmUpEnd.Hours, session.WarmUpEnd.Minutes)
		};

		// Events numbered zero or below are left out.
		foreach (Event evt in events.Where(e => (exportSchedule || e.EventStatus == EventStatus.Finished) && e.EventNumber > 0))
		{
			Model.Event ev = GetEvent(evt);
			s.Events.Add(ev);
		}

		return s;
	}

	private Model.Club GetClub(Club club)
	{
		// An empty country falls back to CZE for the nation, while the contact keeps the stored
		// value unchanged.
		string country = string.IsNullOrEmpty(club.Country) ? "CZE" : club.Country;

		Model.Club c = new()
		{
			Name = club.Name,
			Code = club.ShortName,
			Nation = country,
			Contact = new Contact
			{
				Name = club.Contact,
				Country = club.Country,
				Email = club.Email,
				Internet = club.WebUrl,
				Mobile = club.Phone
			}
		};

		foreach (Competitor competitor in context.Competitors.Where(c => c.Club.Id == club.Id))
		{
			Athlete a = GetCompetitor(competitor);
			c.Athletes.Add(a);
		}

		// Relays are written either as entries or as results, never both: the result form is used
		// for finished relays whenever results are exported.
		foreach (EntryRelay entry in ClubExtensions.GetRelays(club).Where(en => en.IsAccepted && (exportEntries || en.HasFinished)))
		{
			// Only accepted relays are listed, and unfinished ones appear only when entries are
			// exported.
			Model.Relay r = GetRelay(entry, !exportResults || !entry.HasFinished);
			c.Relays.Add(r);
		}

		return c;
	}

	private Model.Athlete GetCompetitor(Competitor competitor)
	{
		// Only the birth year is used, so the birth date is 1 January of that year. Any gender
		// other than female is written as male.
		Model.Athlete a = new()
		{
			AthleteId = (int)competitor.Id,
			BirthDate = new DateTime(competitor.BirthYear, 1, 1),
			FirstName = competitor.FirstName,
			LastName = competitor.LastName,
			Gender = GetGenderCompetitorType(competitor.Gender),
			License = competitor.RegistrationId
		};

		List<EntryIndividual> entries = competitor.GetEntries();

		// Results are added only for entries that are both accepted and finished.
		if (exportResults)
		{
			foreach (EntryIndividual entry in entries)
			{
				if (entry.HasFinished && entry.IsAccepted)
				{
					Model.Result r = GetResult(entry);
					a.Results.Add(r);
				}
			}
		}

		// Every entry is listed, accepted or not; GetEntry gives unaccepted ones no heat or lane.
		if (exportEntries || exportResults)
		{
			foreach (EntryIndividual entry in entries)
			{
				Model.Entry e = GetEntry(entry);
				a.Entries.Add(e);
			}
		}

		return a;
	}

	private Model.Result GetResult(EntryIndividual entry)
	{
		ResultStatus? status = GetResultStatus(entry);

		// ResultId is the number this entry received in the constructor, so the entry must have
		// been in context.IndividualEntries at that point, or the dictionary lookup throws
		// KeyNotFoundException.
		Model.Result r = new()
		{
			EventId = (int)entry.Event.Id,
			HeatId = (int?)entry.Heat.Id,
			Lane = entry.LineNumber,
			Points = entry.Points,
			ResultId = individualEntries[entry],
			SwimTime = GetSwimTime(entry.FinalTime),
			Status = status,
			Comment = entry.DisqualificationReason
		};

		// Splits are copied in their stored order, each with its distance and time.
		foreach (Split split in entry.SplitTimes)
		{
			Model.Split s = new()
			{
				Distance = split.Distance,
				SwimTime = GetSwimTime(split.Time)
			};

			r.Splits.Add(s);
		}

		return r;
	}

	/// <summary>
	/// Disqualification is checked before withdrawal. A rule text of DNS or DNF, matched without
	/// regard to case, becomes that status, and any other rule gives DSQ. When neither flag is set
	/// the status is null.
	/// </summary>
	private ResultStatus? GetResultStatus(EntryBase entry)
	{
		ResultStatus? status = null;

		if (entry.IsDisqualified)
		{
			if (entry.DisqualificationRule.Equals("DNS", StringComparison.OrdinalIgnoreCase))
			{
				status = ResultStatus.DNS;
			}
			else if (entry.DisqualificationRule.Equals("DNF", StringComparison.OrdinalIgnoreCase))
			{
				status = ResultStatus.DNF;
			}
			else
			{
				status = ResultStatus.DSQ;
			}
		}
		else if (entry.Withdrawn)
		{
			status = ResultStatus.WDR;
		}

		return status;
	}

	private Model.Entry GetEntry(EntryIndividual entry)
	{
		Model.Entry e = new()
		{
			EventId = (int)entry.Event.Id
		};

		// The entry time is written only when it lies strictly between zero and TimePeriod.Max;
		// zero or the maximum leaves it out.
		if (entry.EntryTime.Time > 0 && entry.EntryTime.Time < TimePeriod.Max)
		{
			e.EntryTime = GetSwimTime(entry.EntryTime);
		}

		// Heat and lane are written only once the entry is accepted.
		if (entry.IsAccepted)
		{
			e.HeatId = (int)entry.Heat.Id;
			e.Lane = entry.LineNumber;
		}

		return e;
	}

	/// <summary>
	/// isEntry chooses between writing the relay as an entry, with entry time, heat and lane, or as
	/// a result, with time, status, points and splits.
	/// </summary>
	private Model.Relay GetRelay(EntryRelay entry, bool isEntry)
	{
		Model.Relay r = new()
		{
			AgeMax = -1,
			AgeMin = -1,
			AgeTotalMax = -1,
			AgeTotalMin = -1,
			Gender = GetGenderAgeGroup(entry.Gender),
			Name = entry.Name
		};

		if (isEntry)
		{
			Model.Entry e = new()
			{
				EventId = (int)entry.Event.Id
			};

			if (entry.EntryTime.Time > 0 && entry.EntryTime.Time < TimePeriod.Max)
			{
				e.EntryTime = GetSwimTime(entry.EntryTime);
			}

			if (entry.IsAccepted)
			{
				e.HeatId = (int)entry.Heat.Id;
				e.Lane = entry.LineNumber;
			}

			// Relay positions are numbered from 1 in the order of entry.Competitors, and each one
			// points at the athlete ID.
			int p = 1;
			foreach (Competitor c in entry.Competitors)
			{
				RelayPosition position = new()
				{
					Athleteid = (int)c.Id,
					Number = p++
				};

				e.RelayPositions.Add(position);
			}

			r.Entries.Add(e);
		}
		else
		{
			// ResultId comes from the relay numbering, which continues after the individual
			// entries.
			Model.Result result = new()
			{
				Points = entry.Points,
				SwimTime = GetSwimTime(entry.FinalTime),
				ResultId = relayEntries[entry],
				Status = GetResultStatus(entry),
				EventId = (int)entry.Event.Id,
				HeatId = (int?)entry.Heat?.Id,
				Lane = entry.IsAccepted ? entry.LineNumber : null,
				Comment = entry.DisqualificationReason
			};

			if (entry.IsAccepted)
			{
				result.HeatId = (int)entry.Heat.Id;
				result.Lane = entry.LineNumber;
			}

			int p = 1;
			foreach (Competitor c in entry.Competitors)
			{
				RelayPosition position = new()
				{
					Athleteid = (int)c.Id,
					Number = p++
				};

				result.RelayPositions.Add(position);
			}

			foreach (Split split in entry.SplitTimes)
			{
				Model.Split s = new()
				{
					Distance = split.Distance,
					SwimTime = GetSwimTime(split.Time)
				};

				result.Splits.Add(s);
			}

			r.Results.Add(result);
		}

		return r;
	}

	private Model.Event GetEvent(Event evt)
	{
		GenderEventType gender = GetGenderEventType(evt.Gender);
		RoundType round = GetRound(evt);

		// Order turns the zero-based position into a one-based one, so position 0 gives order 1;
		// an event without a parent gets PrevEventId -1.
		Model.Event ev = new()
		{
			EventId = (int)evt.Id,
			Gender = gender,
			Number = evt.EventNumber,
			Order = evt.Position + 1,
			PrevEventId = (int?)evt.EventParent?.Id ?? -1,
			Round = round,
			SwimStyle = GetSwimStyle(evt)
		};

		// Finished events carry rankings when results are exported; otherwise only the event's
		// category definitions are written.
		if (exportResults && evt.EventStatus == EventStatus.Finished)
		{
			AddResultsAgeGroups(evt, ev);
		}
		else
		{
			AddEntriesAgeGroups(evt, ev);
		}

		foreach (Heat heat in evt.GetHeats())
		{
			// Plain heats get no final type; in other rounds the heat's text label A to D selects
			// the final, and any other label gives none.
			Model.Heat h = new()
			{
				HeatId = (int)heat.Id,
				Number = heat.HeatNumber,
				Order = heat.Order,
				Final = heat.Event.EventType == EventType.Heat ? null : GetFinalType(heat.HeatNumberText)
			};

			ev.Heats.Add(h);
		}

		return ev;
	}

	private void AddResultsAgeGroups(Event evt, Model.Event ev)
	{
		// Results come grouped by category from ResultsManager; a group without a category becomes
		// an age group with no ID and both bounds set to -1.
		ResultsManager manager = new(context);

		foreach (ResultGroup group in manager.GetResults(evt, ResultsGroup.ByCategory).Groups)
		{
			// When TotalAgeTo is positive, the total age range is used as it stands; otherwise
			// ages come from birth years measured against the session year, and the earliest birth
			// year gives the maximum age. With BornSince 14 years and BornTo 12 years before the
			// session year, AgeMax is 14 and AgeMin is 12.
			Model.AgeGroup a = group.Category is null
				? new()
				{
					AgeMax = -1,
					AgeMin = -1
				}
				: new()
				{
					AgeGroupId = (int)group.Category.Id,
					AgeMax = group.Category.TotalAgeTo > 0 ? group.Category.TotalAgeTo : evt.Session.Date.Year - group.Category.BornSince,
					AgeMin = group.Category.TotalAgeTo > 0 ? group.Category.TotalAgeFrom : evt.Session.Date.Year - group.Category.BornTo,
					Gender = GetGenderEventType(group.Category.Gender),
					Name = group.Category.Name
				};

			int order = 1;

			// Rankings follow the group's result order. Order is read before the counter is
			// incremented, so order - 1 equals this row's Order, and a result without a position
			// takes its order as its place: the first row gets Order 1 and, without a position,
			// Place 1.
			a.Rankings.AddRange(group.Results.Select(r =>
			{
				int entryNumber = 0;

				// The ranking uses the same number as the matching result, looked up by entry
				// kind; any other kind gets 0.
				if (r.Entry is EntryIndividual ind)
				{
					entryNumber = individualEntries[ind];
				}
				else if (r.Entry is EntryRelay rel)
				{
					entryNumber = relayEntries[rel];
				}

				return new Model.Ranking
				{
					Order = order++,
					Place = r.Position ?? order - 1,
					ResultId = entryNumber
				};
			}));

			ev.AgeGroups.Add(a);
		}
	}

	private void AddEntriesAgeGroups(Event evt, Model.Event ev)
	{
		// Each of the event's categories becomes an age group, with the same age rules as in
		// AddResultsAgeGroups.
		foreach (Category category in evt.Categories)
		{
			Model.AgeGroup a = new()
			{
				AgeGroupId = (int)category.Id,
				AgeMax = category.TotalAgeTo > 0 ? category.TotalAgeTo : evt.Session.Date.Year - category.BornSince,
				AgeMin = category.TotalAgeTo > 0 ? category.TotalAgeFrom : evt.Session.Date.Year - category.BornTo,
				Gender = GetGenderEventType(category.Gender),
				Name = category.Name,
			};

			ev.AgeGroups.Add(a);
		}
	}

	private FinalType? GetFinalType(string finalType)
	{
		return finalType switch
		{
			"A" => FinalType.FinalA,
			"B" => FinalType.FinalB,
			"C" => FinalType.FinalC,
			"D" => FinalType.FinalD,
			_ => null,
		};
	}

	private SwimStyle GetSwimStyle(Event evt)
	{
		// Finswimming events use the fin stroke mapping and may get a custom name; other
		// competitions use the pool stroke mapping.
		StrokeType stroke = Competition.CompetitionType == CompetitionType.Finswimming
			? GetFinStrokeType(evt.Stroke, evt.Distance)
			: GetStrokeType(evt.Stroke);

		string? name = Competition.CompetitionType == CompetitionType.Finswimming
			? GetFinStrokeName(evt.Stroke)
			: null;

		// Distance is per leg: a 400 length split into 4 sections gives Distance 100 and
		// RelayCount 4.
		SwimStyle s = new()
		{
			Stroke = stroke,
			RelayCount = evt.Distance.SectionCount,
			Distance = evt.Distance.Length / evt.Distance.SectionCount,
			Code = evt.Stroke.ShortName
		};

		// A non-system stroke's own name replaces the BIFINS name because it is applied last; both
		// set the style ID from the name's hash code.
		if (name is not null)
		{
			s.SwimStyleId = name.GetHashCode();
			s.Name = name;
		}

		if (!evt.Stroke.IsSystemObject)
		{
			s.SwimStyleId = evt.Stroke.Name.GetHashCode();
			s.Name = evt.Stroke.Name;
		}

		return s;
	}

	private RoundType GetRound(Event evt)
	{
		return evt.EventType switch
		{
			EventType.Semifinal => RoundType.SEMIFINAL,
			EventType.Final => RoundType.FINAL,
			_ => RoundType.TIMED_FINAL,
		};
	}

	private StrokeType GetStrokeType(Stroke stroke)
	{
		// Codes not listed here give UNKNOWN.
		return stroke.CstvShortName switch
		{
			"M" => StrokeType.BUTTERFLY,
			"Z" => StrokeType.BACKSTROKE,
			"P" => StrokeType.BREASTSTROKE,
			"K" => StrokeType.FREESTYLE,
			"O" => StrokeType.MEDLEY,
			_ => StrokeType.UNKNOWN
		};
	}

	private StrokeType GetFinStrokeType(Stroke stroke, Distance distance)
	{
		// For code R the total length decides the stroke: 100 gives IMMERSION, while 50 or less
		// gives APNEA.
		return stroke.CstvShortName switch
		{
			"M" => StrokeType.APNEA,
			"P" => StrokeType.SURFACE,
			"R" => distance.Length > 50 ? StrokeType.IMMERSION : StrokeType.APNEA,
			_ => StrokeType.UNKNOWN
		};
	}

	private string? GetFinStrokeName(Stroke stroke)
	{
		return stroke.CstvShortName == "B" ? "BIFINS" : null;
	}

	private GenderEventType GetGenderEventType(Gender gender)
	{
		// Any gender other than male or female is treated as mixed.
		return gender switch
		{
			Gender.Male => GenderEventType.MEN,
			Gender.Female => GenderEventType.WOMEN,
			_ => GenderEventType.MIXED,
		};
	}

	private GenderCompetitorType GetGenderCompetitorType(Gender gender)
	{
		return gender == Gender.Female ? GenderCompetitorType.FEMALE : GenderCompetitorType.MALE;
	}

	private GenderAgeGroupType GetGenderAgeGroup(Gender gender)
	{
		return gender switch
		{
			Gender.Male => GenderAgeGroupType.MALE,
			Gender.Female => GenderAgeGroupType.FEMALE,
			_ => GenderAgeGroupType.MIXED,
		};
	}

	private SwimTime GetSwimTime(TimePeriod time)
	{
		// Hours are always zero; only minutes, seconds and hundredths are carried over.
		return new(0, time.Minutes, time.Seconds, time.Hundredths);
	}
}
