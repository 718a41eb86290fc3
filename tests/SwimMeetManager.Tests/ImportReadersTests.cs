/*
 * Feeds each text reader a small file written by WriteFile. It then checks what the reader adds to
 * the DataContext from Start, or what it returns, including the lines it rejects and the messages
 * it logs. Readers are built through ActivatorUtilities from the shared provider, so their
 * constructor dependencies come from the container. The deregistration reader's result is passed
 * on to DeregistrationService, and the referee file is written and read by the same serializer.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Serialization;
using DataModel.Services;
using DataModel.Stream.Import;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The text imports: schedule, entries, deregistrations, records and a whole competition's
/// results, each from a small file in the context's encoding.
/// </summary>
public class ImportReadersTests
{
    /// <summary>
    /// Constructor parameters are resolved from Provider, so the reader type itself needn't be
    /// registered.
    /// </summary>
    private static T Reader<T>() => ActivatorUtilities.CreateInstance<T>(Provider);

    private static string WriteFile(DataContext context, params string[] lines)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
        // Lines are joined with CRLF, end with one, and are written in the context's encoding.
        File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", context.DefaultEncoding);
        return path;
    }

    [Fact]
    public void ScheduleAddsEventsAndSessionsAndLinksFinalsToTheirHeats()
    {
        var context = Start();
        context.Categories.Add(new Category("Ž", "Žáci", Gender.Male, 2010, 2011, false, RelayCategoryType.Default));
        var girls = new Category("Ž", "Žákyně", Gender.Female, 2010, 2011, false, RelayCategoryType.Default);
        context.Categories.Add(girls);
        // A header line, four event lines and a short line. The date field is read as year, day,
        // month, so 2024-18-5 is 18 May 2024.
        var path = WriteFile(context,
            "hlavička",
            "x,x,1,100K,100,,Ž,,12,13,1,0,,,,2024-18-5,8:00,9:30,0,1,Sobota dopoledne",
            "x,x,2,100K,100,,,,0,0,1,8,A,,,2024-18-5,8:00,9:30,0,1,Sobota dopoledne",
            "x,x,3,50X,50,,,,0,0,1,0,,,,2024-18-5,8:00,9:30,0,1,Sobota dopoledne",
            "x,x,4,100K,100,,Ž,,12,13,5,0,,,,2024-18-5,8:00,9:30,0,1,Sobota dopoledne",
            "krátký,řádek");

        Reader<ScheduleReader>().LoadSchedule(path);

        // Every line names the same session, so only one session is made.
        var session = Assert.Single(context.Sessions);
        Assert.Equal(("Sobota dopoledne", new DateTime(2024, 5, 18), "08:00", "09:30"), (session.Name, session.Date, session.WarmUpBegin.ToString(), session.SessionBegin.ToString()));
        // The 50X line, event 3, isn't added and the short line adds nothing, which leaves events
        // 1, 2 and 4.
        Assert.Equal(3, context.Events.Count);
        var heats = context.Events.First(e => e.EventNumber == 1);
        Assert.Equal(("100", "VZ", "Ž", EventType.Heat), (heats.Distance.Name, heats.Stroke.ShortName, heats.Categories.Single().ShortName, heats.EventType));
        var final = context.Events.First(e => e.EventNumber == 2);
        // Event 2 becomes a final whose parent is event 1, limited to 8 competitors.
        Assert.Equal((EventType.Final, heats, LimitType.CompetitorsLimit, 8m), (final.EventType, final.EventParent, final.EventLimit.LimitType, final.EventLimit.LimitValue));
        // Code 5 marks a female event, with the female category of that short name.
        var women = context.Events.First(e => e.EventNumber == 4);
        Assert.Equal((Gender.Female, girls), (women.Gender, women.Categories.Single()));
    }

    [Fact]
    public async Task EntriesAreImportedAndBadLinesReported()
    {
        var context = Start();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0);
        const string badYear = "Malý;Petr;20x8;M;1;100 K;01:10,00;12.04.2024;Brno;080513";
        const string noEvent = "Malý;Petr;2008;M;9;100 K;01:10,00;12.04.2024;Brno;080513";
        // Five header lines come before the entries; the entry that loads is given the PKB club
        // added above.
        var path = WriteFile(context,
            "Velká cena Brna", "PK Brno", "50", "18.05.2024", "PKB",
            "nováková;Eva;2008;Z;1;100 K;1:05,30;12.04.2024;Brno;080512",
            "Dvořák;Jan;2008;M;1;100 P;01:12,00;12.04.2024;Brno;080514",
            badYear,
            noEvent,
            "",
            "Krátký;řádek;2008");
        var reader = Reader<EntriesReader>();

        // Parsing yields one item for each non-empty data line, with its state; LoadEntries then
        // returns the log.
        var loaded = await reader.ParseEntriesAsync(path);
        var log = reader.LoadEntries(loaded);

        // The line whose stroke differs from the event's waits for the user; the others fail.
        Assert.Equal(new[] { EntriesReader.EntryState.Ok, EntriesReader.EntryState.Warn, EntriesReader.EntryState.Error, EntriesReader.EntryState.Error, EntriesReader.EntryState.Error }, loaded.Select(e => e.State).ToArray());
        // The log holds the three Error lines in file order; the Warn line isn't logged.
        Assert.Equal(new[] { badYear, noEvent, "Krátký;řádek;2008" }, log.Select(l => l.Line));
        Assert.All(log, l => Assert.Equal((int)MessageSeverityEnum.Error, l.Code));
        Assert.Equal("Ročník narození musí mít číselný formát", log[0].Description);
        var entry = Assert.IsType<EntryIndividual>(Assert.Single(evt.GetEntries()));
        // The lowercase last name is capitalised, Z gives female, and 1:05,30 becomes 65.3
        // seconds.
        Assert.Equal(("Nováková", "Eva", Gender.Female, "080512", club, 65.3m), (entry.Competitor.LastName, entry.Competitor.FirstName, entry.Competitor.Gender, entry.Competitor.RegistrationId, entry.Competitor.Club, entry.EntryTime.Time));

        // The same file again adds nothing and says why.
        log = reader.LoadEntries(await reader.ParseEntriesAsync(path));
        Assert.Single(evt.GetEntries());
        Assert.Contains(log, l => l.Description.Contains("má již přihlášenou"));
    }

    [Fact]
    public void DeregistrationsWithdrawEntriesAndReportWhatTheyCannotFind()
    {
        var context = Start();
        // Set to the same id as the file's first header line.
        context.Competition.OnlineId = "2024-17";
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        var evt = AddEvent(context, "100", club, LimitType.NoLimit, 0, 61m, 62m);
        const string unknown = "080599;Neznámý;Petr;2008;PKB;M;1;100 K;15.05.2024";
        var path = WriteFile(context,
            "2024-17", "Velká cena Brna", "Brno", "18.05.2024",
            ";plavec1;jan;2008;PKB;M;1;100 K;15.05.2024",
            unknown,
            "080512;Plavec2;Jan;2008;PKB");

        // The reader only parses; the service applies the result to the context.
        var result = Reader<DeregistrationsReader>().LoadDeregistrations(path);
        new DeregistrationService(context).Deregistrate(result);

        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        // The first line matches the competitor of the 61-second entry despite the lowercase names
        // and the missing registration id. It withdraws both that entry and the competitor, while
        // the 62-second entry stays.
        Assert.True(entries[0].Withdrawn);
        Assert.True(entries[0].Competitor.Withdrawn);
        Assert.False(entries[1].Withdrawn);
        // Messages don't follow file order: the line with too few fields comes first, then the
        // withdrawal, then the unknown swimmer.
        Assert.Equal(new[] { MessageSeverityEnum.Error, MessageSeverityEnum.Info, MessageSeverityEnum.Error }, result.Messages.Select(m => (MessageSeverityEnum)m.Code).ToArray());
        Assert.Equal(new[] { "080512;Plavec2;Jan;2008;PKB", ";plavec1;jan;2008;PKB;M;1;100 K;15.05.2024", unknown }, result.Messages.Select(m => m.Line));
        // A file with only two header lines throws.
        Assert.Throws<InvalidOperationException>(() => Reader<DeregistrationsReader>().LoadDeregistrations(WriteFile(context, "2024-17", "Velká cena Brna")));
    }

    [Fact]
    public async Task RecordsAreGroupedIntoTablesByNameAndPool()
    {
        var context = Start();
        var path = WriteFile(context,
            "junioři;M;50;Novák;Petr;2005;PKB;00:52,30;12.03.2022;1.;Praha;100 K",
            "junioři;Z;50;Nová;Eva;2006;SKP;0:58,10;11.03.2022;1.;Brno;100 K",
            "junioři;X;50;PKB;;;PKB;01:45,00;11.03.2022;1.;Štafeta A;4x50 K",
            "14;M;25;Malý;Jan;2010;PKB;01:01,00;11.03.2023;1.;Brno;100 Z",
            "junioři;M;50;Novák;Petr;2005;PKB;00:52,30;12.03.2022;1.;Praha;100 X",
            "krátký;řádek");

        var records = await Reader<RecordsReader>().LoadRecordsFromPathAsync(path);

        // Records are grouped by table name and pool length: junioři at 50 m covers ages 15 to 18,
        // and 14 at 25 m covers 14 to 14. The short line adds no table.
        Assert.Equal(new[] { ("junioři", 50, (int?)15, (int?)18), ("14", 25, 14, 14) }, records.Select(r => (r.Name, r.PoolLength, r.AgeFrom, r.AgeTo)));
        // Two men's lines name junioři at 50, yet there is one men's record: the 100 X line isn't
        // added.
        var men = Assert.Single(records[0].MenRecords);
        // K is stored as the VZ stroke, and the year comes from the record's date.
        Assert.Equal(("Novák", "Petr", "100", "VZ", 52.3m, 2022), (men.LastName, men.FirstName, men.Distance, men.Stroke, men.Time.Time, men.Year));
        Assert.Equal(58.1m, Assert.Single(records[0].WomenRecords).Time.Time);
        var relay = Assert.Single(records[0].MixRecords);
        // For the relay line with gender X, the club goes into FirstName and the team name into
        // LastName.
        Assert.Equal(("PKB", "Štafeta A", "4x50"), (relay.FirstName, relay.LastName, relay.Distance));
    }

    [Fact]
    public void CompetitionResultsRebuildSessionsEventsHeatsAndEntries()
    {
        var context = Start();
        // Seven header lines: online id, title, date, city, pool length, a second date and the
        // timing code, where R gives manual timing.
        var path = WriteFile(context,
            "2024-17", "Velká cena Brna", "18.05.2024", "Brno", "50", "18.05.2024", "R",
            "1;100K;0;novák;Petr;2005;M;PKB;00:58,20;0;2;8;18.05.2024;00:28,00;;;;;;;;",
            "1;100K;0;Malý;Jan;2006;M;PKB;99:99,99;0;1;3;18.05.2024;;;;;;;;;",
            "2;4x50K;0;PKB A;;0;M;PKB;01:50,00;0;B;5;18.05.2024;00:27,00;00:55,00;01:22,00;;;Novák Petr 2005;Malý Jan 2006;Dvořák Jiří 2005;Svoboda Karel 2004",
            "3;100K;0;Chybný;Řádek;2005;M;PKB;00:58,20;0;2;4;32.13.2024;;;;;;;;;",
            "999;100K;0;Přeskočený;Řádek;2005;M;PKB;00:58,20;0;2;4;18.05.2024;;;;;;;;;");

        Reader<CompetitionReader>().LoadCompetition(path);

        var competition = context.Competition;
        Assert.Equal(("2024-17", "Velká cena Brna", new DateTime(2024, 5, 18), "Brno", 50, Timing.Manual, 8), (competition.OnlineId, competition.Title, competition.DateSince, competition.City, competition.PoolLength, competition.Timing, competition.Lines));
        Assert.Equal("1. Den", Assert.Single(context.Sessions).Name);
        // Only events 1 and 2 are created; the line dated 32.13.2024 and the one for event 999 add
        // none.
        Assert.Equal(new[] { 1, 2 }, context.Events.Select(e => e.EventNumber));
        Assert.All(context.Events, e => Assert.Equal(EventStatus.Finished, e.EventStatus));
        var novak = context.IndividualEntries.Single(e => e.Competitor.LastName == "Novák");
        // Heat 2, lane 8 and the 58.20 time come from the line, and the lowercase last name is
        // capitalised.
        Assert.Equal((58.2m, 2, 8, "PKB"), (novak.FinalTime.Time, novak.Heat.HeatNumber, novak.LineNumber, novak.Competitor.Club.ShortName));
        // The single split, 00:28,00, is kept at 50 m.
        Assert.Equal(new[] { 50 }, novak.SplitTimes.Select(s => s.Distance));
        // The 99:99,99 time is read as a disqualification.
        Assert.Equal("DSQ", context.IndividualEntries.Single(e => e.Competitor.LastName == "Malý").DisqualificationRule);
        var relay = Assert.Single(context.RelayEntries);
        // Heat B is heat 2, and 01:50,00 is 110 seconds.
        Assert.Equal((2, 110m), (relay.Heat.HeatNumber, relay.FinalTime.Time));
        // The first relay member's name and year match the first individual line, so it is the
        // competitor already read, not a new one.
        Assert.Equal(new[] { novak.Competitor.Id }, relay.Competitors.Take(1).Select(c => c.Id));
        Assert.Equal(new[] { 50, 100 }, relay.SplitTimes.Select(s => s.Distance));
        // The two individual lines give two competitors, and the relay adds two members not seen
        // before. The member matching the second line adds none, so four in all.
        Assert.Equal(4, context.Competitors.Count);

        // Lanes numbered from zero: the highest lane read first stays in the range.
        context = Start();
        // Lane 9 is read before lane 0.
        Reader<CompetitionReader>().LoadCompetition(WriteFile(context,
            "2024-18", "Malá cena Brna", "19.05.2024", "Brno", "50", "19.05.2024", "E",
            "1;100K;0;Novák;Petr;2005;M;PKB;00:58,20;0;1;9;19.05.2024;;;;;;;;;",
            "1;100K;0;Malý;Jan;2006;M;PKB;00:59,20;0;1;0;19.05.2024;;;;;;;;;"));
        Assert.Equal((0, 9), (context.Competition.FirstLine, context.Competition.LastLine));
    }

    [Fact]
    public void RefereesAreSavedAndReadBackAndAThreeColumnLineNamesTheClub()
    {
        var context = Start();
        var serializer = Reader<RefereeSerializer>();
        var path = WriteFile(context);
        // The saved referee has four fields; the line appended after it has three.
        serializer.SaveToFile(path, [new Referee("Vrchní rozhodčí", "Jana Nováková", "I.", "PKB")]);
        File.AppendAllText(path, "Startér;Petr Malý;SKP\r\n", context.DefaultEncoding);

        var referees = serializer.LoadFromFile(path);

        // The three-column line gets an empty qualification and takes its third field as the club.
        Assert.Equal(new[] { ("Vrchní rozhodčí", "Jana Nováková", "I.", "PKB"), ("Startér", "Petr Malý", "", "SKP") }, referees.Select(r => (r.Function, r.Name, r.Qualification, r.Club)));
    }
}
