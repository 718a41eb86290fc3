/*
 * Builds a small seeded competition, renders each PDF report type from it and checks the text that
 * pdftotext extracts with its layout kept. Competition gives every test one 100 m event with its
 * category, and each test then sets entry flags, final times or points settings before rendering.
 * Render and Save write a report to a uniquely named temporary file, Run reads a command-line
 * tool's standard output, and Pages turns template-driven output into one string per page so whole
 * pages can be compared. Template builds the page layouts that the diploma, letter, card and
 * club-competitor reports print from.
 */
using System.ComponentModel;
using System.Diagnostics;
using DataModel;
using DataModel.Data;
using DataModel.Data.Print;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Pdf;
using DataModel.Print;
using DataModel.Services;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// The PDF reports rendered from a small competition, with their inputs built as the printer
/// services build them, and read back as text.
/// </summary>
public class PdfReportsTests
{
    /// <summary>
    /// A property with new(), so each read returns a separate PageSetting and texts that Template
    /// adds to its copy never reach the page the other reports get.
    /// </summary>
    private static PageSetting Page => new() { Name = "Default", LogoHeight = 0, FootHeight = 0 };

    [Fact]
    public async Task EntriesReportsListEachEventsEntriesByEventCategoryAndClub()
    {
        var (context, evt, category) = await Competition();
        // The 65 s entry belongs to the guest club's swimmer; with the late flag set, the
        // late-entries report is expected to list only that swimmer.
        var late = evt.GetEntries().Single(e => e.EntryTime.Time == 65m);
        late.LateEntry = true;

        var entries = Render(new PdfEventEntries([evt], Page, false, true, true, true, true, true));
        // Filtered to the one category id, so the swimmer born 2004, whom the category leaves out,
        // must not appear.
        var byCategory = Render(new PdfEntriesByCategory([evt], Page, false, true, false, true, false, false, [category.Id]));
        var byClub = Render(new PdfClubEntries([.. context.Clubs], Page, false, true, true, true, true, false, false, PdfClubEntries.EntriesSortType.ByName, false, false));
        var lateEntries = Render(new PdfLateEntries([evt], Page, false, true, true, true));
        // Entry cards take a list of entry lists; here the single list holds the event's accepted
        // entries.
        var cards = Render(new PdfEntryCards(Page, [evt.GetEntries().Where(e => e.IsAccepted).ToList()], false, false));
        var counts = Render(new PdfSummary(new SummaryCalculator(context).Calculate([category]), Page, "Počty přihlášek", false, false));

        Assert.Contains("1) 100 VZ - Přihlášky", entries);
        // Rows follow entry time: 61.5 s prints as 01:01,50 with heat 1 and lane 3, while the
        // 2004-born swimmer shows '-' and 'N' where the others show a heat and lane.
        Assert.Matches(@"1\s+ŠŤASTNÝ Řehoř\s+2008\s+Ž\s+PKB\s+01:01,50\s+A\s+1/3", entries);
        Assert.Matches(@"2\s+PLAVEC2 Jan\s+2004\s+PKB\s+01:02,00\s+-\s+N", entries);
        Assert.Contains("1) 100 VZ - Žáci - Přihlášky", byCategory);
        Assert.Matches(@"2\s+PLAVEC3 Jan\s+2008\s+SKP\s+01:05,00", byCategory);
        Assert.DoesNotContain("PLAVEC2", byCategory);
        Assert.Contains("Přihlášky - SKP (Sportovní klub Praha)", byClub);
        Assert.Matches(@"ŠŤASTNÝ Řehoř\s+2008\s+1\) 100 VZ\s+01:01,50\s+1/3", byClub);
        Assert.Matches(@"1\s+PLAVEC3 Jan\s+2008\s+SKP\s+01:05,00\s+1/4", lateEntries);
        Assert.DoesNotContain("ŠŤASTNÝ", lateEntries);
        Assert.Matches(@"ŠŤASTNÝ Řehoř\s+Rozplavba:\s+1\s+Dráha:\s+3", cards);
        Assert.Contains("Počty přihlášek", counts);
        // PKB has two entries but a count of 1 under Žáci, which leaves out its 2004-born swimmer;
        // SKP's one swimmer counts once.
        Assert.Matches(@"Žáci\s+Klub.*\s+PKB\s+1\s+1\s+1\s+1\s+SKP\s+1\s+1\s+1\s+1", counts);
    }

    [Fact]
    public async Task SeedingReportsPrintTheHeatsLanesAndSchedule()
    {
        var (context, evt, _) = await Competition();
        var startList = new StartList([evt], null);
        var settings = new EventPrintSeedingSettings(true);

        var seeding = Render(new PdfSeeding(startList, Page, settings, "Startovní listina", true));
        // The referee sheet is limited to lane 3, so only ŠŤASTNÝ prints and PLAVEC3, seeded in
        // lane 4, does not.
        var byLane = Render(new PdfSeedingReferee(startList, Page, settings, "Listina pro rozhodčí", true, [3], false));
        var schedule = Render(new PdfSchedule(evt.Session, "Časový program", Page, true, true, true, true, true));

        Assert.Contains("Startovní listina", seeding);
        Assert.Contains("1. rozplavba z 1", seeding);
        Assert.Matches(@"3\s+ŠŤASTNÝ Řehoř\s+2008\s+Ž\s+Plavecký klub Brno\s+01:01,50", seeding);
        // The 2004-born swimmer is printed under the reserves heading rather than in a lane.
        Assert.Matches(@"Náhradníci\s+.*\s+1\s+PLAVEC2 Jan", seeding);
        Assert.Contains("1) 100 VZ - Dráha 3", byLane);
        Assert.Contains("ŠŤASTNÝ Řehoř", byLane);
        Assert.DoesNotContain("PLAVEC3", byLane);
        Assert.Contains("Časový program", schedule);
        Assert.Contains("Rozplavání: 09:00 - 09:45", schedule);
        Assert.Matches(@"1\) 100 VZ\s+Ž\s+Rozplavby", schedule);
    }

    [Fact]
    public async Task ResultsReportsRankTheSwimsWithTimesClubsAndDisqualifications()
    {
        var (context, evt, category) = await Competition();
        // Sorted by entry time, so index 0 is ŠŤASTNÝ (61.5 s), 1 the junior, who gets no final
        // time, and 2 PLAVEC3 (65 s).
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        entries[0].FinalTime = new TimePeriod(60.25m);
        // PLAVEC3 gets the fastest time, 59 s, but is disqualified, so the results give him '-'
        // and the rule code instead of first place.
        entries[2].DisqualificationRule = "SW 7.4";
        entries[2].FinalTime = new TimePeriod(59m);
        var clubResultsManager = new ClubResultsManager(context);
        // Positions are set on the manager before each club's results are taken from it; ordering
        // by short name puts PKB first.
        clubResultsManager.SetPositions(FinalPosition.Total);
        var clubResults = context.Clubs.OrderBy(c => c.ShortName).Select(clubResultsManager.GetResults).ToList();

        var results = Render(new PdfResults([Resolve<ResultsManager>().GetResults(evt, ResultsGroup.All)], Page, new EventPrintResultsSettings(true), true));
        var byClub = Render(new PdfClubResults(clubResults, Page, false, true, true, true, true, false, true, false, FinalPosition.Total, 0));
        var disqualified = Render(new PdfDisqualifications([evt], Page, false, true));
        var placed = Render(new PdfPlacedSummary(clubResults, Page, "Umístění klubů", true, false, true));
        // One diploma for ŠŤASTNÝ, printing his name and final time as the template's two lines.
        var diploma = Render(new PdfDiploma(Template(PrintCategory.CompetitorName, "{0}", PrintCategory.FinalTime, "{0}"), [new DiplomaResult(entries[0], category.Name, category.ShortName)]));

        Assert.Matches(@"1\. ŠŤASTNÝ Řehoř\s+2008\s+Ž\s+PKB.*01:00,25", results);
        Assert.Matches(@"- PLAVEC3 Jan.*SW 7\.4", results);
        Assert.Contains("Výsledky - SKP (Sportovní klub Praha)", byClub);
        Assert.Matches(@"ŠŤASTNÝ Řehoř \(2008\)\s+1\) 100 VZ\s+01:01,50\s+1/3\s+01:00,25", byClub);
        Assert.Contains("1) 100 VZ - Diskvalifikace", disqualified);
        Assert.Contains("PLAVEC3 Jan", disqualified);
        Assert.DoesNotContain("ŠŤASTNÝ", disqualified);
        Assert.Contains("Umístění klubů", placed);
        Assert.Matches(@"PKB\s+1\s+0\s+1", placed);
        // Pages joins the two template lines with ' | ', giving one string for the single page.
        Assert.Equal(["ŠŤASTNÝ Řehoř | 01:00,25"], Pages(diploma));
    }

    [Fact]
    public async Task PointsReportsRankClubsAndSwimmers()
    {
        var (context, evt, _) = await Competition();
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        entries[0].FinalTime = new TimePeriod(60.25m);
        // Unlike the results test PLAVEC3 is not disqualified here, so two swimmers score; the
        // junior still has no final time.
        entries[2].FinalTime = new TimePeriod(63m);
        var clubPoints = new PointsClubSettings { Name = "Pohár klubů", AllEvents = true, PointsType = PointsType.Position, Gender = Gender.Mix };
        var individualPoints = new PointsIndividualSettings
        {
            Name = "Nejlepší plavec", AllEvents = true, IndividualPointsType = IndividualPoints.AllCompetitorEvents, IndividualScorePoints = PointsType.Fina, Gender = Gender.Mix
        };

        var clubs = Render(new PdfClubPoints(new ClubPointsPrintSettings([clubPoints], "Bodování klubů", false, true, true, true, true, true, true), Page));
        var swimmers = Render(new PdfIndividualPointsResults([individualPoints], Page, "Bodování jednotlivců", false, false, true));
        // The diplomas are built from the individual settings' results, one page per ranked
        // swimmer, with the position filled into '{0}. místo'.
        var diplomas = Render(new PdfIndividualPointsDiploma(Template(PrintCategory.CompetitorName, "{0}", PrintCategory.Position, "{0}. místo"),
            Resolve<IndividualPointsManager>().GetResults(individualPoints)));

        Assert.Contains("Bodování klubů", clubs);
        Assert.Matches(@"1 PKB\s+Plavecký klub Brno\s+470\s+20", clubs);
        Assert.Matches(@"2 SKP\s+Sportovní klub Praha\s+411\s+17", clubs);
        Assert.Contains("Nejlepší plavec", swimmers);
        Assert.Matches(@"1\s+ŠŤASTNÝ Řehoř \(2008\)\s+PKB\s+470\s+1\) 100 VZ\s+01:00,25\s+470", swimmers);
        // The swimmer without a final time gets no diploma, so there are exactly two pages, first
        // and second.
        Assert.Equal(["ŠŤASTNÝ Řehoř | 1. místo", "PLAVEC3 Jan | 2. místo"], Pages(diplomas));
    }

    [Fact]
    public async Task ClubAndCompetitorListsNameTheirClubsCompetitorsAndReferees()
    {
        var (context, _, _) = await Competition();
        // Added after Competition so the referee list has one row to print.
        context.Referees.Add(new Referee("Vrchní rozhodčí", "Věra Říhová", "I.", "PKB"));
        // Sorted by FullName, which gives the PLAVEC2, PLAVEC3, ŠŤASTNÝ order the letter and card
        // assertions compare.
        var competitors = context.Competitors.OrderBy(c => c.FullName).ToList();
        // Local helper giving every referee column the same width; the columns print in the order
        // passed, which the regex below expects as function, name, club, qualification.
        Column Column(string header) => new(0, header, 100f, 2f);

        var clubs = Render(new PdfClubList("Seznam klubů", Page, new ClubsListPrintSettings(true, true, true, true, true, true, true, true, true, true)));
        var referees = Render(new PdfReferees("Rozhodčí", Page, Column("Funkce"), Column("Jméno"), Column("Klub"), Column("Kvalifikace")));
        var clubCompetitors = Render(new PdfClubCompetitors(Template(PrintCategory.Club, "{1}"), [.. context.Clubs], Gender.Mix, 0));
        var letters = Render(new PdfParticipantLetter(Template(PrintCategory.CompetitorName, "{0}", PrintCategory.Club, "{1}"), competitors));
        // The card's only text is the competitor-name field in the '{2} {1}' format, which the
        // assertion expects to read as 'PLAVEC2 Jan'.
        var cards = Render(new PdfAccreditationCard(Template(PrintCategory.CompetitorName, "{2} {1}"), competitors));

        Assert.Contains("Seznam klubů", clubs);
        Assert.Matches(@"SKP\s+Sportovní klub Praha", clubs);
        Assert.Matches(@"Vrchní rozhodčí\s+Věra Říhová\s+PKB\s+I\.", referees);
        // One page per club: the first line lists the club's competitors and the template's club
        // line gives the full name.
        Assert.Equal(["PLAVEC2 Jan ŠŤASTNÝ Řehoř | Plavecký klub Brno", "PLAVEC3 Jan | Sportovní klub Praha"], Pages(clubCompetitors));
        Assert.Equal(["PLAVEC2 Jan | Plavecký klub Brno", "PLAVEC3 Jan | Sportovní klub Praha", "ŠŤASTNÝ Řehoř | Plavecký klub Brno"], Pages(letters));
        Assert.Equal(["PLAVEC2 Jan", "PLAVEC3 Jan", "ŠŤASTNÝ Řehoř"], Pages(cards));
    }

    [Fact]
    public async Task WithoutALicenceEveryPageCarriesTheDemoWatermark()
    {
        var (context, evt, _) = await Competition();
        // A second event makes the entries report two pages long, which is what the image count
        // per page is checked against.
        var second = AddEvent(context, "50", context.Clubs.First(), LimitType.NoLimit, 0, 30m);

        // Save rather than Render, because the file is inspected with pdfimages before it is
        // deleted.
        var path = Save(new PdfEventEntries([evt, second], Page, true, false, false, false, false, false));

        Assert.False(Resolve<DataModel.LicenseManager>().Valid);
        // pdfimages lists page, number, type, ...: one image a page, with its transparency mask.
        var images = Run("pdfimages", $"-list \"{path}\"").Split('\n').Skip(2).Select(l => l.Split([' '], StringSplitOptions.RemoveEmptyEntries)).Where(c => c.Length > 2 && c[2] == "image");
        // Rows after the two header lines are split on spaces; only rows whose type column reads
        // 'image' are kept, and their page column must read 1 then 2.
        Assert.Equal(["1", "2"], images.Select(c => c[0]));
        File.Delete(path);
    }

    /// <summary>
    /// A page template with a text per category and format, one under the other.
    /// </summary>
    internal static PageSetting Template(params object[] texts)
    {
        var page = Page;
        // Texts come in (category, format) pairs; an odd count makes texts[i + 1] fall outside the
        // array.
        for (var i = 0; i < texts.Length; i += 2)
        {
            // Each pair sits 30 * i below 50 with i stepping by two, so the first text is at 50
            // and the second at 110.
            page.MainTexts.Add(new PrintText((string)texts[i + 1], null, (PrintCategory)texts[i], "Arial", 20, null, 0) { Width = double.NaN, Left = 50, Top = 50 + 30 * i });
        }

        return page;
    }

    /// <summary>
    /// Two clubs and a boys' 100 m freestyle for the category Žáci, seeded into one heat; the
    /// junior swims outside the category.
    /// </summary>
    internal static async Task<(DataContext, Event, Category)> Competition()
    {
        var context = Start();
        var home = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        var guests = new Club("SKP", "Sportovní klub Praha", null, null, null, null);
        context.Clubs.Add(home);
        context.Clubs.Add(guests);
        // Boys born 2006 to 2010, so the swimmer later given 2004 falls outside it.
        var category = new Category("Ž", "Žáci", Gender.Male, 2006, 2010, false, default);
        context.Categories.Add(category);
        // AddEvent makes one entry per given time, 61.5, 62 and 65 s, each for a different
        // competitor, all in the home club until one is moved below.
        var evt = AddEvent(context, "100", home, LimitType.NoLimit, 0, 61.5m, 62m, 65m);
        evt.Categories = [category];
        // Ordering by entry time fixes which competitor each index names: 0 the fastest, 2 the
        // slowest.
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        (entries[0].Competitor.FirstName, entries[0].Competitor.LastName) = ("Řehoř", "Šťastný");
        entries[1].Competitor.BirthYear = 2004;
        // Moving the slowest entry's competitor gives SKP one swimmer for the club reports.
        entries[2].Competitor.Club = guests;
        // Seeding runs after the competitors are edited; the reports then show ŠŤASTNÝ in lane 3,
        // PLAVEC3 in lane 4 and the junior among the reserves.
        await evt.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        return (context, evt, category);
    }

    private static string Render(PdfPrintBase report)
    {
        var path = Save(report);
        // -layout keeps each row's columns on one line so the regexes can match rows; the trailing
        // '-' sends the text to standard output for Run to read.
        var text = Run("pdftotext", $"-layout \"{path}\" -");
        File.Delete(path);
        return text;
    }

    /// <summary>
    /// Saves the report as the save command does. Mono opens no viewer for the file afterwards,
    /// which is written by then.
    /// </summary>
    private static string Save(PdfPrintBase report)
    {
        // A new GUID in 'N' format (32 hex digits, no hyphens) gives every report its own file, so
        // no two renders share a path.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        // A Win32Exception from SaveAs, raised once the file is written when no viewer can be
        // opened, is ignored so the path is still returned.
        try
        {
            report.SaveAs(path, string.Empty);
        }
        catch (Win32Exception)
        {
        }

        return path;
    }

    internal static string Run(string tool, string arguments)
    {
        // Redirecting standard output requires UseShellExecute to be false.
        using var process = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        // All output is read before WaitForExit, so a tool whose output fills the pipe cannot
        // block waiting for a reader.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>
    /// The text of each page of a page template, its fields' lines joined by " | ".
    /// </summary>
    internal static string[] Pages(string text) => text.Split('\f')
        .Select(p => string.Join(" | ", p.Split('\n').Select(l => string.Join(" ", l.Split([' '], StringSplitOptions.RemoveEmptyEntries))).Where(l => l.Length > 0)))
        .Where(p => p.Length > 0).ToArray();
}
