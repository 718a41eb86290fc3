/*
 * Writes the competition as an XML file with the chain competition, events, heats and entries.
 * Events are taken in sorted order, and only those with a number above zero are written. Each
 * event collects its relay or individual entries once. Heats are ordered by Order and their
 * entries by lane, and entries without a heat are left out. Save replaces any existing file at the
 * path.
 */
using System.Xml.Linq;
using DataModel.Extensions;

namespace DataModel.Stream.Export;

/// <summary>
/// Writes the competition as plain XML: the competition, then each event with its heats and the
/// entries seeded in them, with their entry and final times. Other programs, such as a results
/// display, read the file; the automatic export rewrites it after results change.
/// </summary>
public class CompetitionXmlExporter
{
    private readonly DataContext context;
    private readonly Settings settings;

    public CompetitionXmlExporter(DataContext context, Settings settings)
    {
        this.context = context;
        this.settings = settings;
    }

    public void Export(string filePath)
    {
        var competition = context.Competition;
        // Null text values become empty strings because XAttribute throws on a null value.
        var root = new XElement("Competition",
            new XAttribute("Title", competition.Title ?? string.Empty),
            new XAttribute("City", competition.City ?? string.Empty),
            new XAttribute("DateFrom", competition.DateSince.ToString(CompetitionInfo.DateFormat)),
            new XAttribute("DateTo", competition.DateTo.ToString(CompetitionInfo.DateFormat)),
            new XAttribute("PoolLength", competition.PoolLength),
            new XAttribute("Application", $"{settings.ApplicationName} {settings.AssemblyVersion}".Trim()),
            new XAttribute("Exported", DateTime.Now.ToString("s")),
            context.Events.GetEventsSorted().Where(e => e.EventNumber > 0).Select(ExportEvent));

        new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(filePath);
    }

    private XElement ExportEvent(Event evt)
    {
        // The list is built once per event and then filtered for each heat.
        var entries = evt.IsRelay
            ? context.RelayEntries.Where(e => e.Event.Id == evt.Id).Cast<EntryBase>().ToList()
            : context.IndividualEntries.Where(e => e.Event.Id == evt.Id).Cast<EntryBase>().ToList();

        return new XElement("Event",
            new XAttribute("Number", evt.EventNumber),
            new XAttribute("Name", evt.Name ?? string.Empty),
            new XAttribute("Session", evt.Session?.SessionNumber ?? 0),
            new XAttribute("Gender", evt.Gender),
            new XAttribute("Distance", evt.Distance.Name),
            new XAttribute("Stroke", evt.Stroke.ShortName),
            new XAttribute("Status", evt.EventStatus),
            context.Heats.Where(h => h.Event.Id == evt.Id).OrderBy(h => h.Order).Select(h => new XElement("Heat",
                new XAttribute("Number", h.HeatNumber),
                new XAttribute("Name", h.Name ?? string.Empty),
                entries.Where(e => e.Heat?.Id == h.Id).OrderBy(e => e.LineNumber).Select(ExportEntry))));
    }

    private static XElement ExportEntry(EntryBase entry)
    {
        var element = new XElement("Entry",
            new XAttribute("Lane", entry.LineNumber),
            new XAttribute("Name", entry.EntryName ?? string.Empty),
            new XAttribute("Club", entry.Club?.ShortName ?? string.Empty),
            new XAttribute("EntryTime", entry.EntryTime.ToString()),
            new XAttribute("FinalTime", entry.HasFinished ? entry.FinalTime.ToString() : string.Empty));

        if (entry is EntryIndividual individual)
        {
            // Only individual entries have a competitor, so only they carry a birth year.
            element.Add(new XAttribute("BirthYear", individual.Competitor.BirthYear));
        }

        if (entry.IsDisqualified)
        {
            // The attribute is added only for disqualified entries; the others have none.
            element.Add(new XAttribute("Disqualification", entry.DisqualificationRule));
        }

        return element;
    }
}
