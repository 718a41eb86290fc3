/*
 * Builds small men's events through DataModelTestContext and checks what the data model makes of
 * them. Normal seeding with a competitor limit and one reserve is checked heat by heat and lane by
 * lane, then undone by Unseed. Fina seeding is followed by a final filled from the heats' fastest
 * swims. Final times are then ranked by ResultsManager and summed by the club and individual
 * points managers.
 */
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;

namespace SwimMeetManager.Tests;

/// <summary>
/// A small competition built through DataContext: seeding into heats and lanes, reserves,
/// results and the club and individual points computed from them.
/// </summary>
public class DataModelResultsTests
{
    /// <summary>
    /// Resolved from the shared provider on each use; Seed, SeedReserves and Unseed take them as
    /// arguments.
    /// </summary>
    private static ILocalizationManager Localization => Resolve<ILocalizationManager>();
    private static IServiceLogger Logger => Resolve<IServiceLogger>();

    [Fact]
    public async Task SeedingFillsHeatsFromTheFastestAndUnseedEmptiesThem()
    {
        var context = Start();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        // 15 entries, 13 accepted in six lanes: 6 + 6 + 1 straight, the first heat then takes two
        // from the second; one reserve is kept, the slowest entry is dropped.
        var evt = AddEvent(context, "100", club, LimitType.CompetitorsLimit, 13, Enumerable.Range(60, 15).Select(t => (decimal)t).ToArray());
        evt.ReservesLimit = 1;

        await evt.Seed(Seeding.Normal, Localization, Logger);

        var heats = evt.GetHeats();
        Assert.Equal(EventStatus.Seeded, evt.EventStatus);
        // Heats run slowest first: 70 to 72 in the first, 66 to 69 in the second, the fastest six
        // in the last.
        Assert.Equal(new[] { 3, 4, 6 }, heats.Select(h => h.GetEntries().Count));
        Assert.Equal("3. rozplavba", heats[2].Name);
        var lastHeat = heats[2].GetEntries().OrderBy(e => e.EntryTime.Time).ToList();
        Assert.Equal(new[] { 60m, 61m, 62m, 63m, 64m, 65m }, lastHeat.Select(e => e.EntryTime.Time));
        // Lanes fill from the centre outward: 60 takes lane 3, 61 lane 4, 62 lane 2, 63 lane 5, 64
        // lane 1 and 65 lane 6.
        Assert.Equal(new[] { 3, 4, 2, 5, 1, 6 }, lastHeat.Select(e => e.LineNumber));
        Assert.Equal(new[] { 70m, 71m, 72m }, heats[0].GetEntries().Select(e => e.EntryTime.Time).OrderBy(t => t));
        Assert.Equal(73m, Assert.Single(evt.GetReserves()).EntryTime.Time);
        // Fifteen entries less the dropped one: the slowest is taken out of the context, while the
        // reserve stays in it.
        Assert.Equal(14, context.IndividualEntries.Count);

        // The reserve takes the best free lane of the first heat and counts as a late entry.
        var seeded = Assert.Single(evt.SeedReserves(Localization, Logger));
        // With the first heat's three swimmers seeded in the same centre-out order, lane 5 is the
        // next one free.
        Assert.Equal((heats[0].Id, 5, true), (seeded.Heat.Id, seeded.LineNumber, seeded.LateEntry));

        evt.Unseed(Localization, Logger);

        Assert.Empty(evt.GetHeats());
        Assert.Empty(context.Heats);
        // Unseed withdraws acceptance from every entry as well as removing the heats.
        Assert.All(evt.GetEntries(), e => Assert.False(e.IsAccepted));
        Assert.Equal(EventStatus.Created, evt.EventStatus);
    }

    [Fact]
    public async Task FinaSeedingCirclesTheLastHeatsAndFinalsTakeTheFastestOfTheHeats()
    {
        var context = Start();
        var club = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        context.Clubs.Add(club);
        // Fourteen entries of 30 to 43 s with no limit; the assertions below show three heats.
        var evt = AddEvent(context, "50", club, LimitType.NoLimit, 0, Enumerable.Range(30, 14).Select(t => (decimal)t).ToArray());

        await evt.Seed(Seeding.Fina, Localization, Logger);

        // The three fastest lead the last three heats in the centre lane, the fourth goes back to
        // the last heat.
        var heats = evt.GetHeats();
        Assert.Equal(new[] { 32m, 31m, 30m }, heats.Select(h => h.GetEntries().Single(e => e.LineNumber == 3).EntryTime.Time));
        Assert.Equal(33m, heats[2].GetEntries().Single(e => e.LineNumber == 4).EntryTime.Time);

        foreach (var entry in evt.GetEntries())
        {
            // Times are reversed: entry 43 swims 57.00 and entry 30 swims 70.00, so the final's
            // field comes from the slowest entries.
            entry.FinalTime = new TimePeriod(100m - entry.EntryTime.Time);
        }

        // With every entry timed, the event reports Finished.
        Assert.Equal(EventStatus.Finished, evt.EventStatus);
        // The heat event is passed as the round the final is filled from; HeatsLimit 1 allows one
        // heat of six lanes.
        var final = new Event("50 VZ Finále", 2, [], Seeding.Normal, EventType.Final, evt, evt.Distance, evt.Stroke, Gender.Male, LimitType.HeatsLimit, 1)
        {
            Session = evt.Session
        };
        context.Events.Add(final);

        await final.Seed(Seeding.Normal, Localization, Logger);

        var finalHeat = Assert.Single(final.GetHeats());
        Assert.Equal(("A", "Finále A"), (finalHeat.HeatNumberText, finalHeat.Name));
        // The six fastest heat times, 57 to 62, become the final's entry times.
        Assert.Equal(new[] { 57m, 58m, 59m, 60m, 61m, 62m }, finalHeat.GetEntries().Select(e => e.EntryTime.Time).OrderBy(t => t));
        // The fastest qualifier is again put in the centre lane.
        Assert.Equal(57m, finalHeat.GetEntries().Single(e => e.LineNumber == 3).EntryTime.Time);
        // The heat entry that qualified is marked as going on to the next round.
        Assert.True(evt.GetEntries().Single(e => e.FinalTime.Time == 57m).GoToNexRound);

        // Removing the final takes its heat out of the competition too.
        context.Events.Remove(final);
        Assert.DoesNotContain(finalHeat, context.Heats);
    }

    [Fact]
    public async Task ResultsRankByTimeWithTiesDisqualifiedLastAndGivePoints()
    {
        var context = Start();
        var home = new Club("PKB", "Plavecký klub Brno", null, null, null, null);
        var guests = new Club("SKP", "Sportovní klub Praha", null, null, null, null);
        context.Clubs.Add(home);
        context.Clubs.Add(guests);
        // Entry times 60 to 65; below, the fourth and fifth move to the guest club and the sixth
        // swims out of competition.
        var evt = AddEvent(context, "100", home, LimitType.NoLimit, 0, 60m, 61m, 62m, 63m, 64m, 65m);
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        entries[3].Competitor.Club = guests;
        entries[4].Competitor.Club = guests;
        entries[5].OutOfCompetition = true;
        await evt.Seed(Seeding.Normal, Localization, Logger);

        entries[0].FinalTime = new TimePeriod(61.00m);
        entries[1].FinalTime = new TimePeriod(59.50m);
        // Entries 0 and 2 tie on 61.00.
        entries[2].FinalTime = new TimePeriod(61.00m);
        entries[3].DisqualificationRule = "SW 7.4";
        entries[3].FinalTime = new TimePeriod(58.00m);
        entries[4].FinalTime = new TimePeriod(62.25m);
        entries[5].FinalTime = new TimePeriod(57.00m);

        var results = Resolve<ResultsManager>().GetResults(evt, ResultsGroup.All).Groups.Single().Results;

        // The tied pair stand together; the out-of-competition 57.00 and the disqualified 58.00
        // come after every ranked swim despite being fastest.
        Assert.Equal(new EntryBase[] { entries[1], entries[0], entries[2], entries[4], entries[5], entries[3] }, results.Select(r => r.Entry));
        // The tie shares second place and the next swim is fourth.
        Assert.Equal(new[] { "1.", "2.", "2.", "4.", "MS", "-" }, results.Select(r => r.PositionText));
        // Both tied swims get second place's 17 points; unranked swims get none.
        Assert.Equal(new int?[] { 20, 17, 17, 13, null, null }, results.Select(r => r.PositionPoints));
        // A competition made after the start, never cleared, has the same placing points.
        Assert.Equal(results.Select(r => r.PositionPoints), new ResultsManager(new DataContext()).GetResults(evt, ResultsGroup.All).Groups.Single().Results.Select(r => r.PositionPoints));
        // 62.25 - 59.50 = 2.75 s behind the winner, written with a decimal comma; the disqualified
        // swim shows no gap.
        Assert.Equal("+2,75", results[3].DelayText);
        Assert.Equal("-", results[5].DelayText);
        // 1000 * (46.86 / 59.50)^3 in the 50 m pool table; a disqualified swim scores nothing.
        Assert.Equal((488, 0), (entries[1].Points, entries[3].Points));

        // Positions count for the home club: 20 + 17 + 17; the guests have 13, the disqualified
        // swim and the swimmer out of competition add nothing.
        var clubs = Resolve<ClubPointsManager>().GetResults(new PointsClubSettings { AllEvents = true, PointsType = PointsType.Position, Gender = Gender.Mix });
        Assert.Equal(new[] { ("PKB", 54, 1), ("SKP", 13, 2) }, clubs.Select(c => (c.Club.ShortName, c.PositionPoints, c.Position)));
        // Fina points are summed over the same three home swims.
        Assert.Equal(entries[0].Points + entries[1].Points + entries[2].Points, clubs[0].FinaPoints);

        var individuals = Resolve<IndividualPointsManager>().GetResults(new PointsIndividualSettings
        {
            AllEvents = true, IndividualPointsType = IndividualPoints.AllCompetitorEvents, IndividualScorePoints = PointsType.Fina, Gender = Gender.Mix
        });
        // Only the four ranked swims appear; the disqualified and out-of-competition swimmers are
        // left out and the tie again shares second.
        Assert.Equal(new[] { entries[1].Competitor, entries[0].Competitor, entries[2].Competitor, entries[4].Competitor },
            individuals.Select(i => i.Competitor));
        Assert.Equal(new[] { 1, 2, 2, 4 }, individuals.Select(i => i.Position));
    }
}
