// Stand-in for the outside RalteVik.Lenex library: the enumerations of its Lenex object model,
// written from its callers (DataModel's LenexImporter and LenexExporter), only the values they use.
using System.ComponentModel;

namespace RalteVik.Lenex.Model;

// Each name's Description is its spelling in Lenex XML. The UPPERCASE names are the model's own;
// the PascalCase names the importer uses are aliases of the same values.

public enum CourseType
{
    [Description("LCM")] LCM,
    [Description("SCM")] SCM,
    [Description("LCM")] Lcm = LCM,
}

public enum TimingType
{
    [Description("AUTOMATIC")] AUTOMATIC,
    [Description("MANUAL")] MANUAL,
}

public enum RoundType
{
    [Description("TIM")] TIMED_FINAL,
    [Description("SEM")] SEMIFINAL,
    [Description("FIN")] FINAL,
    [Description("SEM")] Semifinal = SEMIFINAL,
    [Description("FIN")] Final = FINAL,
}

/// <summary>
/// Final of a heat (A, B, C, D).
/// </summary>
public enum FinalType
{
    [Description("A")] FinalA,
    [Description("B")] FinalB,
    [Description("C")] FinalC,
    [Description("D")] FinalD,
}

/// <summary>
/// Gender of an event or an age group.
/// </summary>
public enum GenderEventType
{
    [Description("M")] MEN,
    [Description("F")] WOMEN,
    [Description("X")] MIXED,
    [Description("M")] Male = MEN,
    [Description("F")] Female = WOMEN,
}

/// <summary>
/// Gender of an athlete.
/// </summary>
public enum GenderCompetitorType
{
    [Description("M")] MALE,
    [Description("F")] FEMALE,
    [Description("M")] Male = MALE,
}

/// <summary>
/// Gender of a relay.
/// </summary>
public enum GenderAgeGroupType
{
    [Description("M")] MALE,
    [Description("F")] FEMALE,
    [Description("X")] MIXED,
}

/// <summary>
/// The finswimming strokes (APNEA, SURFACE, IMMERSION) carry the importer's three remaining names.
/// </summary>
public enum StrokeType
{
    [Description("FLY")] BUTTERFLY,
    [Description("BACK")] BACKSTROKE,
    [Description("BREAST")] BREASTSTROKE,
    [Description("FREE")] FREESTYLE,
    [Description("MEDLEY")] MEDLEY,
    [Description("APNEA")] APNEA,
    [Description("SURFACE")] SURFACE,
    [Description("IMMERSION")] IMMERSION,
    [Description("UNKNOWN")] UNKNOWN,
    [Description("FLY")] Butterfly = BUTTERFLY,
    [Description("BACK")] Backstroke = BACKSTROKE,
    [Description("BREAST")] Breaststroke = BREASTSTROKE,
    [Description("FREE")] FreestyleSwim = FREESTYLE,
    [Description("MEDLEY")] IndividualMedley = MEDLEY,
    [Description("APNEA")] MedleyRelay = APNEA,
    [Description("IMMERSION")] BreastLeg = IMMERSION,
    [Description("SURFACE")] FreestyleLeg = SURFACE,
    [Description("UNKNOWN")] Other = UNKNOWN,
}

/// <summary>
/// Status of a result. Lenex spells every kind of disqualification DSQ, so the importer's kinds
/// are aliases of DSQ.
/// </summary>
public enum ResultStatus
{
    [Description("DSQ")] DSQ,
    [Description("DNS")] DNS,
    [Description("DNF")] DNF,
    [Description("WDR")] WDR,
    [Description("DSQ")] Disqualified = DSQ,
    [Description("DSQ")] FalseStart = DSQ,
    [Description("DSQ")] DisqualifiedOtherStroke = DSQ,
    [Description("DSQ")] UnderwaterPull = DSQ,
    [Description("DSQ")] EightLengthsBrought = DSQ,
    [Description("DNF")] DidNotFinish = DNF,
    [Description("WDR")] Withdrawn = WDR,
}

/// <summary>
/// Status of an entry; an entry without one has none. The importer enters an Entry out of
/// competition, so Entry is Lenex's exhibition swim.
/// </summary>
public enum EntryStatusType
{
    [Description("EXH")] Entry,
    [Description("WDR")] Withdrawn,
}
