// Stand-in for the outside RalteVik.Lenex library: its Lenex validator, written from its caller
// (DataModel's LenexImporter); it checks the required elements and attributes among those the
// object model holds.
using RalteVik.Lenex.Model;

namespace RalteVik.Lenex;

/// <summary>
/// Reports each required Lenex element or attribute that a loaded file lacks, one message each,
/// with its place in the file, e.g. "LENEX/MEET[1]/SESSION[2]: chybí povinný atribut date.".
/// An attribute whose value did not parse counts as missing.
/// </summary>
public class Validator
{
    public List<string> Validate(Model.Lenex lenex)
    {
        var messages = new List<string>();

        void Attribute(string path, string name, object? value)
        {
            if (value is null or "")
            {
                messages.Add($"{path}: chybí povinný atribut {name}.");
            }
        }

        bool Element(string path, string name, bool present)
        {
            if (!present)
            {
                messages.Add($"{path}: chybí povinný element {name}.");
            }
            return present;
        }

        void Each<T>(string path, string name, List<T> items, Action<string, T> check)
        {
            for (int i = 0; i < items.Count; i++)
            {
                check($"{path}/{name}[{i + 1}]", items[i]);
            }
        }

        void Entry(string path, Entry entry)
        {
            Attribute(path, "eventid", entry.EventId);
            Each(path, "RELAYPOSITION", entry.RelayPositions, (p, r) => Attribute(p, "number", r.Number));
        }

        void Result(string path, Result result)
        {
            Attribute(path, "resultid", result.ResultId);
            Attribute(path, "eventid", result.EventId);
            Attribute(path, "swimtime", result.SwimTime);
            Each(path, "SPLIT", result.Splits, (p, s) =>
            {
                Attribute(p, "distance", s.Distance);
                Attribute(p, "swimtime", s.SwimTime);
            });
            Each(path, "RELAYPOSITION", result.RelayPositions, (p, r) => Attribute(p, "number", r.Number));
        }

        Attribute("LENEX", "version", lenex.Version);
        if (Element("LENEX", "CONSTRUCTOR", lenex.Constructor is not null))
        {
            Attribute("LENEX/CONSTRUCTOR", "name", lenex.Constructor.Name);
            Attribute("LENEX/CONSTRUCTOR", "version", lenex.Constructor.Version);
            if (Element("LENEX/CONSTRUCTOR", "CONTACT", lenex.Constructor.Contact is not null))
            {
                Attribute("LENEX/CONSTRUCTOR/CONTACT", "email", lenex.Constructor.Contact.Email);
            }
        }

        Each("LENEX", "MEET", lenex.Meets, (path, meet) =>
        {
            Attribute(path, "name", meet.Name);
            Attribute(path, "city", meet.City);
            Attribute(path, "nation", meet.Nation);
            Element(path, "SESSIONS", meet.Sessions.Count > 0);
            Each(path, "SESSION", meet.Sessions, (path, session) =>
            {
                Attribute(path, "number", session.Number);
                Attribute(path, "date", session.Date);
                Element(path, "EVENTS", session.Events.Count > 0);
                Each(path, "EVENT", session.Events, (path, evt) =>
                {
                    Attribute(path, "eventid", evt.EventId);
                    Attribute(path, "number", evt.Number);
                    if (Element(path, "SWIMSTYLE", evt.SwimStyle is not null))
                    {
                        Attribute(path + "/SWIMSTYLE", "distance", evt.SwimStyle.Distance);
                        Attribute(path + "/SWIMSTYLE", "relaycount", evt.SwimStyle.RelayCount);
                        Attribute(path + "/SWIMSTYLE", "stroke", evt.SwimStyle.Stroke);
                    }
                    Each(path, "AGEGROUP", evt.AgeGroups, (path, ageGroup) =>
                    {
                        Attribute(path, "agegroupid", ageGroup.AgeGroupId);
                        Attribute(path, "agemax", ageGroup.AgeMax);
                        Attribute(path, "agemin", ageGroup.AgeMin);
                        Each(path, "RANKING", ageGroup.Rankings, (path, ranking) =>
                        {
                            Attribute(path, "place", ranking.Place);
                            Attribute(path, "resultid", ranking.ResultId);
                        });
                    });
                    Each(path, "HEAT", evt.Heats, (path, heat) =>
                    {
                        Attribute(path, "heatid", heat.HeatId);
                        Attribute(path, "number", heat.Number);
                    });
                });
            });
            Each(path, "CLUB", meet.Clubs, (path, club) =>
            {
                Attribute(path, "name", club.Name);
                Each(path, "ATHLETE", club.Athletes, (path, athlete) =>
                {
                    Attribute(path, "athleteid", athlete.AthleteId);
                    Attribute(path, "firstname", athlete.FirstName);
                    Attribute(path, "lastname", athlete.LastName);
                    Attribute(path, "birthdate", athlete.BirthDate);
                    Attribute(path, "gender", athlete.Gender);
                    Each(path, "ENTRY", athlete.Entries, Entry);
                    Each(path, "RESULT", athlete.Results, Result);
                });
                Each(path, "RELAY", club.Relays, (path, relay) =>
                {
                    Attribute(path, "gender", relay.Gender);
                    Attribute(path, "agemin", relay.AgeMin);
                    Attribute(path, "agemax", relay.AgeMax);
                    Attribute(path, "agetotalmin", relay.AgeTotalMin);
                    Attribute(path, "agetotalmax", relay.AgeTotalMax);
                    Each(path, "ENTRY", relay.Entries, Entry);
                    Each(path, "RESULT", relay.Results, Result);
                });
            });
        });

        return messages;
    }
}
