/*
 * Saves a competition built in the shared DataContext to a .cxt file, clears the context and loads
 * the file back, then compares a text snapshot taken before and after. A second test writes the
 * older XML format with DataContractSerializer and loads it through the same serializer. Both
 * tests begin with Start, which clears the shared context, and both read their results from that
 * same context, so the load must fill it. Snapshot turns each kept item into one line that names
 * the items it points to by Id, so a wrong link shows up as a changed line.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Serialization.Competition;
using DataModel.Serialization.Competition.Data;
using DataModel.Services;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;
using Old = DataModel.Serialization.Competition.Old;

namespace SwimMeetManager.Tests;

/// <summary>
/// Competition files: the current .cxt package saved and loaded back, and the older XML format
/// read.
/// </summary>
public class CompetitionFilesTests
{
    /// <summary>
    /// One folder for the class under the temporary path, named by a new Guid so that runs don't
    /// collide. Both tests write into it, and it is left in place afterwards.
    /// </summary>
    private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

    [Fact]
    public async Task SavedCompetitionLoadsBackEqual()
    {
        var context = Start();
        var competition = context.Competition;
        competition.Title = "Velká cena Brna";
        competition.City = "Brno";
        competition.OnlineId = "2024-17";
        // The chained assignment gives the start date, end date and deadline the same value.
        competition.DateSince = competition.DateTo = competition.DateDeadline = new DateTime(2024, 5, 18);
        competition.Timing = Timing.Manual;
        competition.FeeIndividual = 120;
        var club = new Club("PKB", "Plavecký klub Brno", "Brno", null, null, null);
        context.Clubs.Add(club);
        var category = new Category("Ž", "Žáci", Gender.Male, 2008, 2010, false, RelayCategoryType.Default);
        context.Categories.Add(category);
        // Three entry times give three competitors, each with one entry and the club set.
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 61.2m, 64.5m, 70m);
        evt.Categories = [category];
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        foreach (var entry in evt.GetEntries())
        {
            // Each entry gets a split at 50 m of half its entry time and a final time one second
            // faster. For 61.2 s that is a split of 30.6 s and a final of 60.2 s.
            entry.SplitTimes.Add(new Split(50, entry.EntryTime.Time / 2));
            entry.FinalTime = new TimePeriod(entry.EntryTime.Time - 1);
        }
        // Only the first entry is disqualified, so the loaded file must keep the rule on that
        // entry alone.
        evt.GetEntries()[0].DisqualificationRule = "SW 4.4";

        // The relay event takes the first event's stroke and session, and its distance is found by
        // name in the shared settings.
        var relayEvent = new Event("4x50 VZ", 2, [], Seeding.Normal, EventType.Heat, null,
            Resolve<Settings>().Distances.TryFindByName("4x50"), evt.Stroke, Gender.Male, LimitType.NoLimit, 0) { Session = evt.Session };
        context.Events.Add(relayEvent);
        // The relay's swimmers are all competitors in reverse order. The snapshot joins their Ids
        // in that order, so the file must keep the order and not only the set.
        var relay = new EntryRelay(new TimePeriod(130m), relayEvent, false, "PKB A", club, context.Competitors.Reverse().ToArray());
        relay.FinalTime = new TimePeriod(128.4m);
        relay.SplitTimes.Add(new Split(100, 63.1m));
        context.RelayEntries.Add(relay);

        context.Referees.AddItem(new Referee("Vrchní rozhodčí", "Jana Nováková", "I.", "PKB"));
        // The points settings point at events and categories, which the snapshot lists by Id, so
        // these links are checked after the load.
        context.ClubPointsSettings.Add(new PointsClubSettings { Name = "Družstva", AllEvents = false, Events = [evt], Categories = [category], PointsType = PointsType.Position });
        context.IndividualPointsSettings.Add(new PointsIndividualSettings { Name = "Jednotlivci", Events = [evt, relayEvent], EventsNumber = 2 });
        // The image's bytes are not in the snapshot and are checked on their own after the load.
        // The page below refers to the image by Id 7.
        var image = new MemoryImage(7, [1, 2, 3]);
        context.Images.AddItem(image);
        var page = new PageSetting { Name = "Výchozí", PaperSize = PaperSizeType.A4, LogoHeight = 30 };
        page.LogoImages.Add(new PrintImage(image.Image, image.Id) { Left = 5, Width = 20, Height = 10, Opacity = 1 });
        page.LogoTexts.Add(new PrintText("{0}", "", PrintCategory.StaticText, "Arial", 14, "Bold", 0) { Width = 100, Height = 8 });
        competition.PrintSettings.Templates.Add(page);

        var path = Path.Combine(Folder, "zavod.cxt");
        var before = Snapshot(context);
        // Serializer builds a new serializer from the container on each call.
        Serializer().Serialize(path);
        context.Clear();
        // The snapshot must differ after Clear, or equality after the load would prove nothing.
        Assert.NotEqual(before, Snapshot(context));

        Serializer().Deserialize(path);

        // The snapshots are compared as one string, so any lost or changed item shows in the
        // failed assertion.
        Assert.Equal(before, Snapshot(context));
        Assert.Equal(new byte[] { 1, 2, 3 }, context.Images.TryFind(7).Image);
        // DeserializeCompetitionInfo reads the title from the file on its own, separately from the
        // full load, using a fresh serializer.
        Assert.Equal("Velká cena Brna", Serializer().DeserializeCompetitionInfo(path).Title);
    }

    [Fact]
    public void OlderCompetitionFileIsRead()
    {
        var context = Start();
        // The data objects of the older format are linked by Id: the entry names event 31 and heat
        // 41, and the relay names club 5 and competitors 12 and 11.
        var data = new Old.CompetitionData
        {
            Title = "Zimní pohár",
            City = "Praha",
            PoolLength = 25,
            Lanes = 8,
            FirstLane = 1,
            CompetitionTypeValue = CompetitionType.Fina,
            Timing = Timing.Automatic,
            Categories = { new Old.CategoryData { Id = 3, ShortName = "D", Name = "Dorost", Gender = Gender.Female, BornSince = 2006, BornTo = 2007 } },
            Clubs =
            {
                new Old.ClubData
                {
                    Id = 5, ShortName = "SKP", Name = "SK Praha",
                    Competitors =
                    {
                        new Old.CompetitorData
                        {
                            Id = 11, FirstName = "Eva", LastName = "Malá", Gender = Gender.Female, BirthYear = 2006,
                            Entries = { new Old.EntryData { Id = 21, EventId = 31, HeatId = 41, LineNumber = 4, EntryTime = "01:05,00", FinalTime = "01:04,10", Splits = { new Old.SplitData { Distance = 50, Time = "00:31,20" } } } }
                        },
                        new Old.CompetitorData { Id = 12, FirstName = "Jana", LastName = "Velká", Gender = Gender.Female, BirthYear = 2007 }
                    }
                }
            },
            PointsClubSettingsCollection = { new Old.PointsClubSettingsData { Name = "Kluby", EventsList = [31, 99], CategoriesList = [3] } }
        };
        var session = new Old.SessionData { Id = 1, SessionNumber = 1, Name = "Sobota", DateValue = new DateTime(2023, 1, 14), WarmUpBegin = "8:00", SessionBegin = "9:00" };
        session.Events.Add(new Old.EventData
        {
            Id = 31, Name = "100 Z", EventNumber = 1, CategoriesList = [3], Distance = "100", Stroke = "Z", Gender = Gender.Female, EventStatus = EventStatus.Finished,
            Heats = { new Old.HeatData { Id = 41, Name = "1. rozplavba", HeatNumber = 1 } }
        });
        // The relay lists competitor 12 before 11, has a null split list and a zero final time.
        // The load must keep the order and accept the null splits.
        session.Events.Add(new Old.EventData
        {
            Id = 32, Name = "4x50 VZ", EventNumber = 2, Distance = "4x50", Stroke = "VZ", Gender = Gender.Female,
            Relays = { new Old.RelayData { Id = 51, Name = "SKP A", ClubId = 5, EntryTime = "02:10,00", FinalTime = "00:00,00", CompetitorsList = [12, 11], Splits = null } }
        });
        data.Sessions.Add(session);
        // Two older pages, the second with UseDefault false. Together with the Main element added
        // below, they load as the three templates checked at the end.
        data.PrintSettings.AddRange([new Old.PageSettingsData(), new Old.PageSettingsData { UseDefault = false }]);

        // The diploma panel stands under PrintSettings beside its pages, as in the older files.
        var document = new XDocument();
        using (var writer = document.CreateWriter())
        {
            // DataContractSerializer writes the older classes as XML in the older file layout.
            new DataContractSerializer(typeof(Old.CompetitionData)).WriteObject(writer, data);
        }
        document.Root.Element("PrintSettings").Add(new XElement("Main", new XElement("PaperSize", "A5")));
        // The file takes the older extension .cpt, and Deserialize is given only the path.
        var path = Path.Combine(Folder, "zavod.cpt");
        document.Save(path);

        Serializer().Deserialize(path);

        // Lanes arrive as Lines, and the session's DateValue arrives as its Date.
        Assert.Equal(("Zimní pohár", 8, new DateTime(2023, 1, 14)), (context.Competition.Title, context.Competition.Lines, context.Sessions.Single().Date));
        var evt = context.Events.TryFind(31);
        // The event's category, session and distance come from the Ids and names in the older
        // data: category 3, its own session and the text 100.
        Assert.Equal(("Dorost", "Sobota", 100), (evt.Categories.Single().Name, evt.Session.Name, evt.Distance.Length));
        var entry = context.IndividualEntries.Single();
        // The entry is joined to heat 41 through HeatId, and the heat's Id is a long.
        Assert.Equal(("Malá", 41L, 64.1m, 31.2m), (entry.Competitor.LastName, entry.Heat.Id, entry.FinalTime.Time, entry.SplitTimes[50].Time.Time));
        var relay = context.RelayEntries.Single();
        Assert.Equal(new[] { "Velká", "Malá" }, relay.Competitors.Select(c => c.LastName));
        Assert.Equal("SK Praha", relay.Club.Name);
        // Event 99 in the older points settings matches no event, so only 31 is kept.
        Assert.Equal(new long[] { 31 }, context.ClubPointsSettings.Single().Events.Select(e => e.Id));
        var templates = context.Competition.PrintSettings.Templates;
        Assert.Equal(new[] { "Výchozí", "Přihlášky klubů", "Diplomy" }, templates.Select(t => t.Name));
        // The diploma template takes the paper size A5 from the added Main element.
        Assert.Equal(PaperSizeType.A5, templates.Single(t => t.IsDiploma).PaperSize);
    }

    /// <summary>
    /// Everything the file keeps, one line an item, with the items that each one points to.
    /// </summary>
    private static string Snapshot(DataContext context)
    {
        // Splits lists distance=time pairs in the order SplitTimes gives them.
        static string Splits(EntryBase e) => string.Join(",", e.SplitTimes.Select(s => $"{s.Distance}={s.Time}"));
        var c = context.Competition;
        // The first line holds the competition's own values. Dates use the current culture's :d
        // format, which is the same on both sides of the comparison.
        var lines = new List<string>
        {
            $"{c.Title}|{c.City}|{c.OnlineId}|{c.DateSince:d}|{c.PoolLength}|{c.Lines}|{c.FirstLine}|{c.Timing}|{c.CompetitionType}|{c.FeeIndividual}"
        };
        lines.AddRange(context.Sessions.Select(s => $"S|{s.Id}|{s.SessionNumber}|{s.Name}|{s.Date:d}|{s.WarmUpBegin}|{s.SessionBegin}"));
        lines.AddRange(context.Categories.Select(x => $"C|{x.Id}|{x.ShortName}|{x.Name}|{x.Gender}|{x.BornSince}|{x.BornTo}"));
        // Each item line starts with a letter for its kind. Links such as session, categories and
        // heat appear as Ids, so an item tied to the wrong object changes its line.
        lines.AddRange(context.Events.Select(e => $"E|{e.Id}|{e.EventNumber}|{e.Name}|{e.Session.Id}|{e.Distance.Name}|{e.Stroke.ShortName}|{e.Gender}|{e.EventType}|{e.EventStatus}|{e.Seeding}|{string.Join(",", e.Categories.Select(x => x.Id))}"));
        lines.AddRange(context.Heats.Select(h => $"H|{h.Id}|{h.Event.Id}|{h.HeatNumber}|{h.Name}"));
        // Heat?.Id leaves the field empty for an entry with no heat.
        lines.AddRange(context.IndividualEntries.Select(e => $"I|{e.Id}|{e.Competitor.FullName}|{e.Competitor.BirthYear}|{e.Competitor.Club.ShortName}|{e.Event.Id}|{e.Heat?.Id}|{e.LineNumber}|{e.EntryTime}|{e.FinalTime}|{e.DisqualificationRule}|{Splits(e)}"));
        lines.AddRange(context.RelayEntries.Select(e => $"R|{e.Id}|{e.Name}|{e.Club.ShortName}|{string.Join(",", e.Competitors.Select(x => x.Id))}|{e.Event.Id}|{e.EntryTime}|{e.FinalTime}|{Splits(e)}"));
        lines.AddRange(context.Referees.Select(r => $"F|{r.Function}|{r.Name}|{r.Qualification}|{r.Club}"));
        lines.AddRange(context.ClubPointsSettings.Select(p => $"P|{p.Name}|{p.AllEvents}|{p.PointsType}|{string.Join(",", p.Events.Select(e => e.Id))}|{string.Join(",", p.Categories.Select(x => x.Id))}"));
        lines.AddRange(context.IndividualPointsSettings.Select(p => $"J|{p.Name}|{p.EventsNumber}|{string.Join(",", p.Events.Select(e => e.Id))}"));
        // The test doesn't set position points, so they are compared as whatever the context holds
        // before and after.
        lines.AddRange(context.PositionPoints.Select(p => $"B|{p.Position}|{p.IndividualPoints}|{p.RelayPoints}"));
        // Templates list their logo images by Id with position and width, and their texts with
        // font family, size and style.
        lines.AddRange(c.PrintSettings.Templates.Select(t => $"T|{t.Name}|{t.PaperSize}|{t.LogoHeight}|{string.Join(",", t.LogoImages.Select(i => $"{i.Id}:{i.Left}:{i.Width}"))}|{string.Join(",", t.LogoTexts.Select(x => $"{x.Text}:{x.FontFamily}:{x.FontSize}:{x.FontStyle}"))}"));
        return string.Join("\n", lines);
    }
}
