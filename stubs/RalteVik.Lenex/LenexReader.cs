// Stand-in for the outside RalteVik.Lenex library: its Lenex reader, written from its caller
// (DataModel's LenexImporter); it reads the elements and attributes the object model holds.
using System.Globalization;
using System.Xml.Linq;
using RalteVik.Lenex.Model;

namespace RalteVik.Lenex;

/// <summary>
/// Builds the object model from a Lenex XML document. A missing attribute, or one that does not
/// parse, is read as null; the Validator reports the required ones.
/// </summary>
public class LenexReader
{
    /// <exception cref="FormatException">The root element is not LENEX.</exception>
    public Model.Lenex Load(XDocument document)
    {
        XElement root = document.Root;
        if (root?.Name.LocalName != "LENEX")
        {
            throw new FormatException("Dokument není ve formátu Lenex: chybí kořenový element LENEX.");
        }

        XElement? constructor = root.Element("CONSTRUCTOR");
        return new Model.Lenex
        {
            Version = Text(root, "version"),
            Constructor = constructor is null ? null : new Constructor
            {
                Name = Text(constructor, "name"),
                Registration = Text(constructor, "registration"),
                Version = Text(constructor, "version"),
                Contact = ReadContact(constructor),
            },
            Meets = Items(root, "MEETS", "MEET", ReadMeet),
        };
    }

    private static Meet ReadMeet(XElement e)
    {
        XElement? pool = e.Element("POOL");
        return new Meet
        {
            Name = Text(e, "name"),
            City = Text(e, "city"),
            Nation = Text(e, "nation"),
            Organizer = Text(e, "organizer"),
            Course = Token<CourseType>(e, "course"),
            Deadline = Date(e, "deadline"),
            Timing = Token<TimingType>(e, "timing"),
            Contact = ReadContact(e),
            Pool = pool is null ? null : new Pool { LaneMin = Number(pool, "lanemin"), LaneMax = Number(pool, "lanemax") },
            Sessions = Items(e, "SESSIONS", "SESSION", ReadSession),
            Clubs = Items(e, "CLUBS", "CLUB", ReadClub),
        };
    }

    private static Contact? ReadContact(XElement parent)
    {
        XElement? e = parent.Element("CONTACT");
        return e is null ? null : new Contact
        {
            Name = Text(e, "name"),
            Street = Text(e, "street"),
            Zip = Text(e, "zip"),
            City = Text(e, "city"),
            Country = Text(e, "country"),
            Email = Text(e, "email"),
            Phone = Text(e, "phone"),
            Mobile = Text(e, "mobile"),
            Internet = Text(e, "internet"),
        };
    }

    private static Session ReadSession(XElement e) => new()
    {
        Number = Number(e, "number"),
        Name = Text(e, "name"),
        Date = Date(e, "date"),
        DayTime = Time.Parse(Text(e, "daytime")),
        WarmupFrom = Time.Parse(Text(e, "warmupfrom")),
        WarmupUntil = Time.Parse(Text(e, "warmupuntil")),
        Events = Items(e, "EVENTS", "EVENT", ReadEvent),
    };

    private static Event ReadEvent(XElement e)
    {
        XElement? style = e.Element("SWIMSTYLE");
        return new Event
        {
            EventId = Number(e, "eventid"),
            Number = Number(e, "number"),
            Order = Number(e, "order"),
            PrevEventId = Number(e, "preveventid"),
            Gender = Token<GenderEventType>(e, "gender"),
            Round = Token<RoundType>(e, "round"),
            SwimStyle = style is null ? null : new SwimStyle
            {
                SwimStyleId = Number(style, "swimstyleid"),
                Distance = Number(style, "distance"),
                RelayCount = Number(style, "relaycount"),
                Stroke = Token<StrokeType>(style, "stroke"),
                Code = Text(style, "code"),
                Name = Text(style, "name"),
            },
            AgeGroups = Items(e, "AGEGROUPS", "AGEGROUP", a => new AgeGroup
            {
                AgeGroupId = Number(a, "agegroupid"),
                AgeMin = Number(a, "agemin"),
                AgeMax = Number(a, "agemax"),
                Gender = Token<GenderEventType>(a, "gender"),
                Name = Text(a, "name"),
                Rankings = Items(a, "RANKINGS", "RANKING", r => new Ranking
                {
                    Order = Number(r, "order"),
                    Place = Number(r, "place"),
                    ResultId = Number(r, "resultid"),
                }),
            }),
            Heats = Items(e, "HEATS", "HEAT", h => new Heat
            {
                HeatId = Number(h, "heatid"),
                Number = Number(h, "number"),
                Order = Number(h, "order"),
                Final = Token<FinalType>(h, "final"),
            }),
        };
    }

    private static Club ReadClub(XElement e) => new()
    {
        Name = Text(e, "name"),
        ShortName = Text(e, "shortname"),
        Code = Text(e, "code"),
        Nation = Text(e, "nation"),
        Contact = ReadContact(e),
        Athletes = Items(e, "ATHLETES", "ATHLETE", a => new Athlete
        {
            AthleteId = Number(a, "athleteid"),
            FirstName = Text(a, "firstname"),
            LastName = Text(a, "lastname"),
            BirthDate = Date(a, "birthdate"),
            Gender = Token<GenderCompetitorType>(a, "gender"),
            License = Text(a, "license"),
            Entries = Items(a, "ENTRIES", "ENTRY", ReadEntry),
            Results = Items(a, "RESULTS", "RESULT", ReadResult),
        }),
        Relays = Items(e, "RELAYS", "RELAY", r => new Relay
        {
            Name = Text(r, "name"),
            Gender = Token<GenderAgeGroupType>(r, "gender"),
            AgeMin = Number(r, "agemin"),
            AgeMax = Number(r, "agemax"),
            AgeTotalMin = Number(r, "agetotalmin"),
            AgeTotalMax = Number(r, "agetotalmax"),
            Entries = Items(r, "ENTRIES", "ENTRY", ReadEntry),
            Results = Items(r, "RESULTS", "RESULT", ReadResult),
        }),
    };

    /// <summary>
    /// An entry without a status, or with one the model does not know, has none: a plain entry.
    /// </summary>
    private static Entry ReadEntry(XElement e) => new()
    {
        EventId = Number(e, "eventid"),
        EntryTime = SwimTime.Parse(Text(e, "entrytime")),
        HeatId = Number(e, "heatid"),
        Lane = Number(e, "lane"),
        Status = Token<EntryStatusType>(e, "status"),
        RelayPositions = Items(e, "RELAYPOSITIONS", "RELAYPOSITION", ReadRelayPosition),
    };

    private static Result ReadResult(XElement e) => new()
    {
        ResultId = Number(e, "resultid"),
        EventId = Number(e, "eventid"),
        HeatId = Number(e, "heatid"),
        Lane = Number(e, "lane"),
        SwimTime = SwimTime.Parse(Text(e, "swimtime")),
        Status = Token<ResultStatus>(e, "status"),
        Comment = Text(e, "comment"),
        ReactionTime = Text(e, "reactiontime"),
        Points = Number(e, "points"),
        Splits = Items(e, "SPLITS", "SPLIT", s => new Split
        {
            Distance = Number(s, "distance"),
            SwimTime = SwimTime.Parse(Text(s, "swimtime")),
        }),
        RelayPositions = Items(e, "RELAYPOSITIONS", "RELAYPOSITION", ReadRelayPosition),
    };

    private static RelayPosition ReadRelayPosition(XElement e) => new()
    {
        Number = Number(e, "number"),
        Athleteid = Number(e, "athleteid"),
    };

    private static List<T> Items<T>(XElement parent, string list, string item, Func<XElement, T> read) =>
        parent.Elements(list).Elements(item).Select(read).ToList();

    private static string? Text(XElement e, string name) => e.Attribute(name)?.Value;

    private static int? Number(XElement e, string name) =>
        int.TryParse(Text(e, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : null;

    private static DateTime? Date(XElement e, string name) =>
        DateTime.TryParseExact(Text(e, name), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value) ? value : null;

    private static T? Token<T>(XElement e, string name) where T : struct, Enum => Tokens.Parse<T>(Text(e, name));
}
