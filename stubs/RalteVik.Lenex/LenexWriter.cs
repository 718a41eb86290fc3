// Stand-in for the outside RalteVik.Lenex library: its Lenex writer, behind Lenex.Serialize(),
// written from its callers (DataModel's LenexExporter); it writes the members the model holds.
using System.Globalization;
using System.Xml.Linq;
using RalteVik.Lenex.Model;

namespace RalteVik.Lenex;

/// <summary>
/// Writes the model as Lenex XML. Null attributes, missing elements and empty lists are left out.
/// </summary>
internal static class LenexWriter
{
    internal static XElement Write(Model.Lenex lenex) =>
        new("LENEX", Attr("version", lenex.Version),
            lenex.Constructor is { } c
                ? new XElement("CONSTRUCTOR", Attr("name", c.Name), Attr("registration", c.Registration),
                    Attr("version", c.Version), Write(c.Contact))
                : null,
            List("MEETS", lenex.Meets, Write));

    private static XElement Write(Meet meet) =>
        new("MEET", Attr("name", meet.Name), Attr("city", meet.City), Attr("nation", meet.Nation),
            Attr("organizer", meet.Organizer), Attr("course", meet.Course), Attr("deadline", meet.Deadline),
            Attr("timing", meet.Timing),
            Write(meet.Contact),
            meet.Pool is { } pool ? new XElement("POOL", Attr("lanemin", pool.LaneMin), Attr("lanemax", pool.LaneMax)) : null,
            List("SESSIONS", meet.Sessions, Write),
            List("CLUBS", meet.Clubs, Write));

    private static XElement? Write(Contact? contact) =>
        contact is null
            ? null
            : new("CONTACT", Attr("name", contact.Name), Attr("street", contact.Street), Attr("zip", contact.Zip),
                Attr("city", contact.City), Attr("country", contact.Country), Attr("email", contact.Email),
                Attr("phone", contact.Phone), Attr("mobile", contact.Mobile), Attr("internet", contact.Internet));

    private static XElement Write(Session session) =>
        new("SESSION", Attr("number", session.Number), Attr("name", session.Name), Attr("date", session.Date),
            Attr("daytime", session.DayTime), Attr("warmupfrom", session.WarmupFrom), Attr("warmupuntil", session.WarmupUntil),
            List("EVENTS", session.Events, Write));

    private static XElement Write(Event evt) =>
        new("EVENT", Attr("eventid", evt.EventId), Attr("number", evt.Number), Attr("order", evt.Order),
            Attr("preveventid", evt.PrevEventId), Attr("gender", evt.Gender), Attr("round", evt.Round),
            evt.SwimStyle is { } s
                ? new XElement("SWIMSTYLE", Attr("swimstyleid", s.SwimStyleId), Attr("distance", s.Distance),
                    Attr("relaycount", s.RelayCount), Attr("stroke", s.Stroke), Attr("code", s.Code), Attr("name", s.Name))
                : null,
            List("AGEGROUPS", evt.AgeGroups, a =>
                new XElement("AGEGROUP", Attr("agegroupid", a.AgeGroupId), Attr("agemin", a.AgeMin), Attr("agemax", a.AgeMax),
                    Attr("gender", a.Gender), Attr("name", a.Name),
                    List("RANKINGS", a.Rankings, r =>
                        new XElement("RANKING", Attr("order", r.Order), Attr("place", r.Place), Attr("resultid", r.ResultId))))),
            List("HEATS", evt.Heats, h =>
                new XElement("HEAT", Attr("heatid", h.HeatId), Attr("number", h.Number), Attr("order", h.Order), Attr("final", h.Final))));

    private static XElement Write(Club club) =>
        new("CLUB", Attr("name", club.Name), Attr("shortname", club.ShortName), Attr("code", club.Code),
            Attr("nation", club.Nation),
            Write(club.Contact),
            List("ATHLETES", club.Athletes, a =>
                new XElement("ATHLETE", Attr("athleteid", a.AthleteId), Attr("firstname", a.FirstName),
                    Attr("lastname", a.LastName), Attr("birthdate", a.BirthDate), Attr("gender", a.Gender),
                    Attr("license", a.License),
                    List("ENTRIES", a.Entries, Write),
                    List("RESULTS", a.Results, Write))),
            List("RELAYS", club.Relays, r =>
                new XElement("RELAY", Attr("name", r.Name), Attr("gender", r.Gender), Attr("agemin", r.AgeMin),
                    Attr("agemax", r.AgeMax), Attr("agetotalmin", r.AgeTotalMin), Attr("agetotalmax", r.AgeTotalMax),
                    List("ENTRIES", r.Entries, Write),
                    List("RESULTS", r.Results, Write))));

    private static XElement Write(Entry entry) =>
        new("ENTRY", Attr("eventid", entry.EventId), Attr("entrytime", entry.EntryTime), Attr("heatid", entry.HeatId),
            Attr("lane", entry.Lane), Attr("status", entry.Status),
            List("RELAYPOSITIONS", entry.RelayPositions, Write));

    private static XElement Write(Result result) =>
        new("RESULT", Attr("resultid", result.ResultId), Attr("eventid", result.EventId), Attr("heatid", result.HeatId),
            Attr("lane", result.Lane), Attr("swimtime", result.SwimTime), Attr("status", result.Status),
            Attr("comment", result.Comment), Attr("reactiontime", result.ReactionTime), Attr("points", result.Points),
            List("SPLITS", result.Splits, s => new XElement("SPLIT", Attr("distance", s.Distance), Attr("swimtime", s.SwimTime))),
            List("RELAYPOSITIONS", result.RelayPositions, Write));

    private static XElement Write(RelayPosition position) =>
        new("RELAYPOSITION", Attr("number", position.Number), Attr("athleteid", position.Athleteid));

    private static XElement? List<T>(string name, List<T> items, Func<T, XElement> write) =>
        items.Count == 0 ? null : new XElement(name, items.Select(write));

    private static XAttribute? Attr(string name, object? value)
    {
        string? text = value switch
        {
            null => null,
            DateTime date => date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            Enum token => Tokens.Of(token),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
        return text is null ? null : new XAttribute(name, text);
    }
}
