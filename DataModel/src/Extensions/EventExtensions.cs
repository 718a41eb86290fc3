/*
 * Extension methods on Event that read its entries and heats from a shared data context and derive
 * result lists, finishing positions, reserve lists, birth years, record lines, category text and
 * an estimated duration. Most queries start from GetEntries, which picks relay or individual
 * entries by the event's IsRelay flag. The result methods sort those entries with EntryComparer
 * and then number them with SetPositionsByFinalTime, which writes Position on the entries
 * themselves. Seed, Unseed and SeedReserves hand the work to SeedingService, then trim reserves or
 * change EventStatus. Seed only runs while the event is still Created.
 */
using DataModel.Comparers;

using DataModel.Services;
using DataModel.Localizations;

namespace DataModel.Extensions;

public static class EventExtensions
{
    /// <summary>
    /// Context and Settings below read their values through these holders on each access, so every
    /// method shares the same data context and settings.
    /// </summary>
    private static SwimMeetManager.Core.Data.Lazy<DataContext> LazyContext { get; } = new();
    private static SwimMeetManager.Core.Data.Lazy<Settings> LazySettings { get; } = new();
    private static DataContext Context => LazyContext.Value;
    private static Settings Settings => LazySettings.Value;

    #region GetResults, GetResultsByCategory, GetResultsByYear
    /// <summary>
    /// Collects each distinct competitor birth year in ascending order. For relay events the list
    /// stays empty.
    /// </summary>
    public static IEnumerable<int> CompetitorsBirthYears(this Event evt)
    {
        List<int> result = [];
        if (!evt.IsRelay)
        {
            foreach (EntryBase entry in evt.GetEntries())
            {
                if (entry is EntryIndividual entryIndividual)
                {
                    if (!result.Contains(entryIndividual.Competitor.BirthYear))
                    {
                        result.Add(entryIndividual.Competitor.BirthYear);
                    }
                }
            }
        }
        result.Sort();
        return result;
    }

    public static List<EntryBase> GetResults(this Event evt, CompetitionType competitionType)
    {
        // Masters competitions rank by masters points, and every other competition type ranks by
        // final time.
        EntryComparer.SortType sortType = competitionType == CompetitionType.Masters ? EntryComparer.SortType.ByMastersPoints : EntryComparer.SortType.ByFinalTime;
        return evt.GetResults(sortType);
    }

    public static List<EntryBase> GetEntries(this Event evt)
    {
        // Entries are matched to the event by Id. The relay or individual set is chosen from the
        // event's IsRelay flag.
        return (evt.IsRelay ?
                Context.RelayEntries.Select(e => (EntryBase)e) :
                Context.IndividualEntries.Select(e => (EntryBase)e))
                .Where(e => e.Event.Id == evt.Id)
                .ToList();
    }

    public static int GetEntriesCount(this Event evt)
    {
        if (!evt.IsRelay)
        {
            return Context.IndividualEntries.Count(x => x.Event == evt);
        }
        else
        {
            return Context.RelayEntries.Count(x => x.Event == evt);
        }
    }

    public static List<Heat> GetHeats(this Event evt)
    {
        return [.. Context.Heats.Where(h => h.Event.Id == evt.Id).OrderBy(h => h.Order)];
    }

    public static List<EntryBase> GetReserves(this Event evt)
    {
        // A reserve is an entry that has not been accepted and has not been withdrawn.
        IEnumerable<EntryBase> entries = evt.GetEntries().Where(e => !e.IsAccepted && !e.Withdrawn);
        return [.. entries];
    }


    public static List<EntryBase> GetReservesSorted(this Event evt)
    {
        List<EntryBase> entries = evt.GetReserves();
        IComparer<EntryBase> comparer = new EntryComparer(EntryComparer.SortType.ByEntryTime);
        // Reserves are ordered by entry time. RemoveReserves depends on this order to know which
        // entries to drop first.
        entries.Sort(comparer);
        return entries;
    }

    public static List<EntryBase> GetResults(this Event evt, EntryComparer.SortType sortType)
    {
        List<EntryBase> entries = evt.GetEntries();
        IComparer<EntryBase> comparer = new EntryComparer(sortType);
        // The whole list is sorted before filtering. Where keeps that order, so the result comes
        // out ranked, holding only accepted entries that finished.
        entries.Sort(comparer);

        return [.. entries.Where(e => e.IsAccepted && e.HasFinished)];
    }

    public static IEnumerable<EntryBase> GetResultsByGender(this Event evt, Gender gender)
    {
        List<EntryBase> result = [.. evt.GetResults(EntryComparer.SortType.ByFinalTime)
            .Where(e => gender == Gender.Mix ? true : gender == e.Gender)];
        SetPositionsByFinalTime(result);
        return result;
    }

    public static IEnumerable<EntryBase> GetResultsByCategory(this Event evt, Gender gender, params Category[] categories)
    {
        // Masters points are used only when every category asks for them. An empty category array
        // also selects masters points, because All is true on an empty set. Positions are still
        // assigned by final time.
        EntryComparer.SortType sortType = categories.All(x => x.ResultsSortType == ResultsSort.MastersPoints) ?
            EntryComparer.SortType.ByMastersPoints : EntryComparer.SortType.ByFinalTime;
        List<EntryBase> result = [.. evt.GetResults(sortType)
            .Where(e => e.MatchCategory(categories))];
        SetPositionsByFinalTime(result);
        return result;
    }

    public static IEnumerable<EntryBase> GetResultsByCategory(this Event evt, params Category[] categories)
        => evt.GetResultsByCategory(Gender.Mix, categories);

    public static IEnumerable<EntryBase> GetResultsByYear(this Event evt, Gender gender, string region, params int[] years)
    {
        List<EntryBase> result = [.. evt.GetResults(EntryComparer.SortType.ByFinalTime)
            .Where(e => e.MatchYear(region, years) && (gender == Gender.Mix ? true : gender == e.Gender))];
        SetPositionsByFinalTime(result);
        return result;
    }

    /// <summary>
    /// Assigns positions in the given order, so entries must already be ranked. A tie takes the
    /// position of the first entry in the tie, unless its SubPosition is non-zero. Example: times
    /// 60.0, 60.0, 61.0 with SubPosition 0 give positions 1, 1, 3. A disqualified entry takes the
    /// current shared position rather than its own index.
    /// </summary>
    public static void SetPositionsByFinalTime(IEnumerable<EntryBase> entries)
    {
        int currentPosition = 1;
        int position = 0;
        // Starts at zero. A first entry with a final time of zero is therefore treated as a tie,
        // but it still gets position 1 because currentPosition starts at 1.
        decimal lastTime = default;

        foreach (EntryBase entry in entries)
        {
            position++;
            if ((entry.FinalTime.Time == lastTime && entry.SubPosition == 0) || entry.IsDisqualified)
            {
                entry.Position = currentPosition;
            }
            else
            {
                entry.Position = position;
                currentPosition = position;
            }

            lastTime = entry.FinalTime.Time;
        }
    }

    public static IEnumerable<EntryBase> GetResultsByYear(this Event evt, string region, params int[] years)
        => evt.GetResultsByYear(Gender.Mix, region, years);

    #endregion

    /// <summary>
    /// Resolves its own DataContext to read the pool length, rather than using the Context
    /// property.
    /// </summary>
    public static List<(Records, Record)> GetRecords(this Event evt)
    {
        DataContext context = SwimMeetManager.Core.Repository.Resolve<DataContext>();
        List<(Records, Record)> result = [];
        // Only record sets that match the competition's pool length and are flagged for printing
        // are considered.
        foreach (Records competitionRecord in Settings.Records.Where(x => x.PoolLength == context.Competition.PoolLength && x.Print))
        {
            List<Record> records = evt.Gender switch
            {
                Gender.Male => competitionRecord.MenRecords,
                Gender.Female => competitionRecord.WomenRecords,
                _ => competitionRecord.MixRecords
            };

            // Records match on the distance name and the stroke short name, ignoring case.
            foreach (Record record in records.Where(r => r.Distance.Equals(evt.Distance.Name, StringComparison.OrdinalIgnoreCase) &&
                r.Stroke.Equals(evt.Stroke.ShortName, StringComparison.OrdinalIgnoreCase)))
            {
                result.Add((competitionRecord, record));
            }
        }
        return result;
    }


    public static string GetCategoriesText(this Event evt, Competitor competitor)
    {
        List<Category> categories = [.. evt.Categories.Where(c => competitor.CanEntry(c))];
        // Each category the competitor can enter goes on its own line, separated by CRLF.
        return categories.Any()
            ? string.Join("\r\n", categories.Select(c => c.ToString()))
            : string.Empty;
    }

    public static string GetCategoriesShortText(this Event evt, Competitor competitor)
    {
        List<Category> categories = [.. evt.Categories.Where(c => competitor.CanEntry(c))];
        return categories.Any()
            ? string.Join(", ", categories.Select(c => c.ShortName))
            : string.Empty;
    }

    public static string GetCategoriesShortText(this Event evt, EntryBase entry)
    {
        IEnumerable<string> results = evt.Categories.Where(c => entry.MatchCategory(c)).Select(c => c.ShortName);
        return string.Join(", ", results);
    }

    public static bool CanEntry(this Event evt, Competitor competitor)
    {
        // Entry needs a non-null competitor and a positive event number. The genders must also
        // fit: either side may be Mix, or both must be equal. Only then are the event's categories
        // checked.
        if (competitor is not null && evt.EventNumber > 0 &&
            ((evt.Gender == Gender.Mix || competitor.Gender == Gender.Mix) || competitor.Gender == evt.Gender))
        {
            return competitor.CanEntry(evt.Categories);
        }
        return false;
    }

    public static void SetPositionsByFinalTime(this Event evt, IEnumerable<EntryBase>? entries)
    {
        int currentPosition = 1;
        int position = 0;
        decimal lastTime = default;

        // The position counters are set up before this null check. A null sequence simply leaves
        // every position untouched.
        if (entries is null) return;

        foreach (EntryBase entry in entries)
        {
            position++;
            if ((entry.FinalTime.Time == lastTime && entry.SubPosition == 0) || entry.IsDisqualified)
            {
                entry.Position = currentPosition;
            }
            else
            {
                entry.Position = position;
                currentPosition = position;
            }

            lastTime = entry.FinalTime.Time;
        }
    }

    /// <summary>
    /// Ties are based on entry time alone, so equal entry times always share a position.
    /// SubPosition and disqualification play no part here.
    /// </summary>
    public static void SetPositionsByEntryTime(this Event evt, IEnumerable<EntryBase> entries)
    {
        int currentPosition = 1;
        int position = 0;
        decimal lastTime = default;

        foreach (EntryBase entry in entries)
        {
            position++;
            if (entry.EntryTime.Time == lastTime)
            {
                entry.Position = currentPosition;
            }
            else
            {
                entry.Position = position;
                currentPosition = position;
            }

            lastTime = entry.EntryTime.Time;
        }
    }

    public static IEnumerable<int> GetCompetitorYears(this Event evt, IEnumerable<EntryBase> entries)
    {
        List<int> years = [];
        List<EntryBase> entryBases = [.. entries];
        EntryBase? entry = entryBases.FirstOrDefault();
        // The type of the first entry decides which kind of years are collected. Relays contribute
        // the birth years of all their team members. An empty sequence returns an empty list.
        if (entry is EntryIndividual)
        {
            years = [.. entryBases.OfType<EntryIndividual>().Select(e => e.Competitor.BirthYear).Distinct()];
        }
        else if (entry is EntryRelay)
        {
            years = [.. entryBases.OfType<EntryRelay>().SelectMany(relay => relay.Competitors.Select(competitor => competitor.BirthYear)).Distinct()];
        }
        years.Sort();
        return years;
    }

    public static int GetDuration(this Event evt, int durationBeetweenHeats)
    {
        // Entry times at or above TimePeriod.Max count as zero, so entries without a usable time
        // never become the slowest.
        static decimal MaxTime(EntryBase o) => o.EntryTime.Time < TimePeriod.Max ? o.EntryTime.Time : decimal.Zero;

        // A non-negative Duration stored on the event overrides the estimate.
        if (evt.Duration >= 0)
        {
            return evt.Duration;
        }

        List<Heat> heats = evt.GetHeats();

        if (evt.EventStatus == EventStatus.Created || heats.Count == 0)
            return 0;

        decimal duration = default;
        List<EntryBase> entryBases = evt.GetEntries();

        // When every entry in a heat has no usable time, the slowest usable entry time across the
        // whole event stands in for it.
        decimal maxReserveTime = entryBases.Count > 0 ? entryBases.Max(MaxTime) : decimal.Zero;

        foreach (Heat currentHeat in heats)
        {
            List<EntryBase> heatEntries = currentHeat.GetEntries();
            if (heatEntries.Count == 0)
                continue;
            decimal maxTime = heatEntries.Max(MaxTime);
            if (maxTime == decimal.Zero)
                maxTime = maxReserveTime;
            // Each heat adds its slowest entry time plus the gap between heats. Example: heats
            // with slowest times 65.5 and 70 and a gap of 30 give 195.5. Dividing by 60 and
            // rounding up returns 4.
            duration += (maxTime + durationBeetweenHeats);
        }

        return (int)Math.Ceiling(duration / 60);
    }

    public static async Task Seed(this Event evt, Seeding seeding, ILocalizationManager localizationManager, IServiceLogger serviceLogger)
    {
        if (evt.EventStatus != EventStatus.Created)
            return;

        // A Heat-type event with no entries is not seeded. Other event types still go on to the
        // seeding service.
        if (evt.GetEntries().Count == 0 && evt.EventType == EventType.Heat)
            return;

        SeedingService seedingService = new(evt, Context, localizationManager, serviceLogger);
        int heatCount = await seedingService.SeedAsync(seeding);
        // After seeding, surplus reserves beyond ReservesLimit are deleted from the context.
        RemoveReserves(evt, evt.ReservesLimit);

        // The status moves to Seeded only if at least one heat was produced.
        if (heatCount > 0)
        {
            evt.EventStatus = EventStatus.Seeded;
        }
    }

    public static void RemoveReserves(this Event evt, int reservesLimit)
    {
        // The stack is built from the entry-time order, so Pop returns the last reserve in that
        // order first. A negative limit removes nothing, and a limit of 0 removes every reserve.
        Stack<EntryBase> entriesStack = new(evt.GetReservesSorted());
        if (reservesLimit >= 0 && entriesStack.Count > reservesLimit)
        {
            while (entriesStack.Count > reservesLimit)
            {
                EntryBase entry = entriesStack.Pop();
                if (evt.IsRelay)
                {
                    Context.RelayEntries.Remove((EntryRelay)entry);
                }
                else
                {
                    Context.IndividualEntries.Remove((EntryIndividual)entry);
                }
            }
        }
    }

    public static IEnumerable<EntryBase> SeedReserves(this Event evt, ILocalizationManager localizationManager, IServiceLogger serviceLogger)
    {
        if (evt.EventStatus == EventStatus.Seeded)
        {
            SeedingService seedingService = new(evt, Context, localizationManager, serviceLogger);
            return seedingService.SeedReserves();
        }
        // An empty list is returned unless the event is already Seeded.
        return new List<EntryBase>(0);
    }

    public static void Unseed(this Event evt, ILocalizationManager localizationManager, IServiceLogger serviceLogger)
    {
        SeedingService seeding = new(evt, Context, localizationManager, serviceLogger);
        seeding.Unseed();
        // For every event type except Heat, all remaining reserves are deleted after unseeding.
        if (evt.EventType != EventType.Heat)
        {
            evt.RemoveReserves(0);
        }
    }


    public static int GetSplitLength(this Event evt)
    {
        // The event's own split length wins when it is positive. Otherwise the competition's value
        // is used, and if that is also not positive the result is 50.
        int result = evt.OriginalSplitLength > 0 ? evt.OriginalSplitLength : Context.Competition.SplitLength;
        return result <= 0 ? 50 : result;
    }
}
