// Stand-in for the outside RalteVik.Lenex library: the elements of its Lenex object model, written
// from its callers (DataModel's LenexImporter and LenexExporter), only the members they use. Each
// class is the Lenex element of the same name in upper case; a missing attribute is null.
using System.Xml.Linq;

namespace RalteVik.Lenex.Model;

/// <summary>
/// The LENEX root element.
/// </summary>
public class Lenex
{
    public string? Version { get; set; }

    public Constructor? Constructor { get; set; }

    public List<Meet> Meets { get; set; } = [];

    /// <summary>
    /// Writes the LENEX element; null attributes and empty lists are left out.
    /// </summary>
    public XElement Serialize() => LenexWriter.Write(this);
}

public class Constructor
{
    public string? Name { get; set; }

    public string? Registration { get; set; }

    public string? Version { get; set; }

    public Contact? Contact { get; set; }
}

public class Contact
{
    public string? Name { get; set; }

    public string? Street { get; set; }

    public string? Zip { get; set; }

    public string? City { get; set; }

    public string? Country { get; set; }

    public string? Email { get; set; }

    public string? Phone { get; set; }

    public string? Mobile { get; set; }

    public string? Internet { get; set; }
}

public class Meet
{
    public string? Name { get; set; }

    public string? City { get; set; }

    public string? Nation { get; set; }

    public string? Organizer { get; set; }

    public CourseType? Course { get; set; }

    public DateTime? Deadline { get; set; }

    public TimingType? Timing { get; set; }

    public Contact? Contact { get; set; }

    public Pool? Pool { get; set; }

    public List<Session> Sessions { get; set; } = [];

    public List<Club> Clubs { get; set; } = [];
}

public class Pool
{
    public int? LaneMin { get; set; }

    public int? LaneMax { get; set; }
}

public class Session
{
    public int? Number { get; set; }

    public string? Name { get; set; }

    public DateTime? Date { get; set; }

    public Time? DayTime { get; set; }

    public Time? WarmupFrom { get; set; }

    public Time? WarmupUntil { get; set; }

    public List<Event> Events { get; set; } = [];
}

public class Event
{
    public int? EventId { get; set; }

    public int? Number { get; set; }

    public int? Order { get; set; }

    public int? PrevEventId { get; set; }

    public GenderEventType? Gender { get; set; }

    public RoundType? Round { get; set; }

    public SwimStyle? SwimStyle { get; set; }

    public List<AgeGroup> AgeGroups { get; set; } = [];

    public List<Heat> Heats { get; set; } = [];
}

public class SwimStyle
{
    public int? SwimStyleId { get; set; }

    public int? Distance { get; set; }

    public int? RelayCount { get; set; }

    public StrokeType? Stroke { get; set; }

    public string? Code { get; set; }

    public string? Name { get; set; }
}

public class AgeGroup
{
    public int? AgeGroupId { get; set; }

    public int? AgeMin { get; set; }

    public int? AgeMax { get; set; }

    public GenderEventType? Gender { get; set; }

    public string? Name { get; set; }

    public List<Ranking> Rankings { get; set; } = [];
}

public class Ranking
{
    public int? Order { get; set; }

    public int? Place { get; set; }

    public int? ResultId { get; set; }
}

public class Heat
{
    public int? HeatId { get; set; }

    public int? Number { get; set; }

    public int? Order { get; set; }

    public FinalType? Final { get; set; }
}

public class Club
{
    public string? Name { get; set; }

    public string? ShortName { get; set; }

    public string? Code { get; set; }

    public string? Nation { get; set; }

    public Contact? Contact { get; set; }

    public List<Athlete> Athletes { get; set; } = [];

    public List<Relay> Relays { get; set; } = [];
}

public class Athlete
{
    public int? AthleteId { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    public DateTime? BirthDate { get; set; }

    public GenderCompetitorType? Gender { get; set; }

    public string? License { get; set; }

    public List<Entry> Entries { get; set; } = [];

    public List<Result> Results { get; set; } = [];
}

public class Entry
{
    public int? EventId { get; set; }

    public SwimTime? EntryTime { get; set; }

    public int? HeatId { get; set; }

    public int? Lane { get; set; }

    public EntryStatusType? Status { get; set; }

    public List<RelayPosition> RelayPositions { get; set; } = [];
}

public class Result
{
    public int? ResultId { get; set; }

    public int? EventId { get; set; }

    public int? HeatId { get; set; }

    public int? Lane { get; set; }

    public SwimTime? SwimTime { get; set; }

    public ResultStatus? Status { get; set; }

    public string? Comment { get; set; }

    /// <summary>
    /// As Lenex writes it: a sign and hundredths of a second, e.g. "+74".
    /// </summary>
    public string? ReactionTime { get; set; }

    public int? Points { get; set; }

    public List<Split> Splits { get; set; } = [];

    public List<RelayPosition> RelayPositions { get; set; } = [];
}

public class Split
{
    public int? Distance { get; set; }

    public SwimTime? SwimTime { get; set; }
}

public class Relay
{
    public string? Name { get; set; }

    public GenderAgeGroupType? Gender { get; set; }

    public int? AgeMin { get; set; }

    public int? AgeMax { get; set; }

    public int? AgeTotalMin { get; set; }

    public int? AgeTotalMax { get; set; }

    public List<Entry> Entries { get; set; } = [];

    public List<Result> Results { get; set; } = [];
}

public class RelayPosition
{
    public int? Number { get; set; }

    public int? Athleteid { get; set; }
}
