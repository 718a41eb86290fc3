/*
 * Builds the list of entries accepted into one event for seeding. The constructor takes a snapshot
 * of the event's non-withdrawn entries. PrepareFinalEntries can turn the results of a finished
 * parent event into new entries for a final, adding them to the context and to the snapshot.
 * GetAcceptedEntries reads the snapshot when it runs, so PrepareFinalEntries must run first if
 * copied entries are to be seeded. It sorts entries by entry time, applies the per-category
 * limits, and then applies the event-wide limit to whatever the category limits left.
 */
using System.Threading.Tasks;
using DataModel.Comparers;
using DataModel.Data;
using DataModel.Extensions;

namespace DataModel.Services;

public class AcceptedEntriesService
{
    private readonly DataContext context;
    private readonly IServiceLogger logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="AcceptedEntriesService"/> class.
    /// </summary>
    public AcceptedEntriesService(Event evt, DataContext context, IServiceLogger logger)
    {
        this.context = context;
        this.logger = logger;

        Event = evt;
        // The snapshot is taken once, so an entry withdrawn after construction stays in this list.
        AllEventEntries = Event.GetEntries().Where(x => !x.Withdrawn).ToList();
    }

    public List<EntryBase> AllEventEntries { get; }
    public Event Event { get; }
    public CompetitionInfo Competition => context.Competition;

    /// <summary>
    /// Copy the result entries from the parent event if the final event does not exist
    /// Only for competition final part
    /// </summary>
    public bool PrepareFinalEntries()
    {
        // An event without a parent is not the final part of a competition, so nothing needs
        // copying and the caller may go on.
        if (Event.EventParent == null)
            return true;              // No parent event, no need to prepare entry list

        if (Event.EventType == EventType.Heat)
            return false;             // No final round, the event has only heats

        if (Event.EventParent.EventStatus != EventStatus.Finished)
            return false;              // Cant create entries, because there are no results of the parent event

        // If entries already exist, no copy is made, so calling this again does not add
        // duplicates.
        if (AllEventEntries.Count > 0)
            return true;               // There are already entries in the event for a final seeding

        // Only results for the event's gender and categories are copied, and disqualified or
        // deregistered results are skipped. A result that is neither an individual nor a relay
        // entry is ignored.
        foreach (var entry in Event.EventParent.GetResultsByCategory(Event.Gender, Event.Categories)
                     .Where(e => e is { IsDisqualified: false, Deregistrated: false }))
        {
            if (entry is EntryIndividual parentIndividualEntry)
            {
                // The parent's final time becomes the new entry time, and ParentEntry links back
                // to the parent so GetEntries can check its deregistration and GoToNexRound flags
                // later.
                var entryIndividual = new EntryIndividual(parentIndividualEntry.FinalTime, Event,
                    parentIndividualEntry.OutOfCompetition, parentIndividualEntry.Competitor)
                {
                    ParentEntry = parentIndividualEntry
                };
                // The entry is stored in the context and also added to AllEventEntries, so a later
                // GetAcceptedEntries sees it without building a new service.
                context.IndividualEntries.Add(entryIndividual);
                AllEventEntries.Add(entryIndividual);
            }
            else if (entry is EntryRelay parentRelayEntry)
            {
                var entryRelay = new EntryRelay(parentRelayEntry.FinalTime, Event, parentRelayEntry.OutOfCompetition,
                    parentRelayEntry.Name, parentRelayEntry.Club, parentRelayEntry.Competitors)
                {
                    ParentEntry = parentRelayEntry
                };
                context.RelayEntries.Add(entryRelay);
                AllEventEntries.Add(entryRelay);
            }
        }

        return true;
    }

    public async Task<IList<SeedingCategory>> GetAcceptedEntries()
    {
        // GetEntries drops copied entries whose parent has left. The rest are then narrowed to the
        // event's categories.
        var pendingEntries = GetEntries(AllEventEntries)
            .Where(e => e.MatchCategory(Event.Categories))
            .ToList();

        // Order all entries by Time
        pendingEntries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));

        // List with all categories which match the requirements 
        var acceptedCategories = new List<SeedingCategory>();

        // Collects the main group. It is added to the result after any kept-together groups that
        // the category limits create.
        var eventCategory = new SeedingCategory();

        // Becomes true once any category limit of a known type is evaluated, even if that limit
        // selected no entries.
        var hasCategoryLimit = false;

        // First check if an "Entry-Time"-Limit (for example 8.8 s) or "Position"-Limit (for example top 6)
        // is set for a specific category (for example 50 m backstroke) and select all entries matching these criteria
        foreach (var limit in Event.EventLimits.Where(x => x.Category != null))
        {
            try
            {
                // Limits run in EventLimits order, and each one removes its picks from
                // pendingEntries. An entry that matches two limited categories is therefore taken
                // only by the first. A failing limit is logged, and the loop moves on to the next
                // one.
                hasCategoryLimit |= await EvaluateCategoryLimitAsync(limit, eventCategory, pendingEntries,
                    acceptedCategories);
            }
            catch (Exception e)
            {
                await logger.LogErrorAsync(e);
            }
        }

        // If there is no such "per category"-limit, check if there are entries to move ahead
        if (!hasCategoryLimit && Event.EventType == EventType.Heat)
        {
            // Entries from priority clubs move to the front, each group still in entry-time order,
            // so a take-based event limit reaches them first. For example, with a competitor limit
            // of 8 and 3 priority entries, those 3 are taken plus the 5 fastest others.
            var preferedEntries = pendingEntries.Where(x => x.Club.PriorityEntries).ToList();

            if (preferedEntries.Any())
            {
                preferedEntries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));
                pendingEntries = pendingEntries.Where(x => !x.Club.PriorityEntries).ToList();
                pendingEntries.InsertRange(0, preferedEntries);
            }
        }

        // Evaluate the event limit
        await EvaluateEventLimitAsync(hasCategoryLimit, pendingEntries, eventCategory);

        acceptedCategories.Add(eventCategory);

        // Category picks and event-limit picks were appended in separate batches, so the combined
        // list is sorted again.
        eventCategory.Entries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));

        // If there are some categories to seeding together on the last heat, move this entries to the end of the list
        foreach (var category in acceptedCategories.Where(c => c.HeatLast).ToList())
        {
            acceptedCategories.Remove(category);
            acceptedCategories.Add(category);
        }

        return acceptedCategories;
    }

    private async Task<bool> EvaluateCategoryLimitAsync(CategoryLimit limit, SeedingCategory eventCategory,
        List<EntryBase> pendingEntries, List<SeedingCategory> acceptedCategories)
    {
        var hasCategoryLimit = false;
        // Runs on the thread pool but is awaited before the next limit, so the shared lists are
        // never changed by two calls at once.
        await Task.Run(() => { hasCategoryLimit = EvaluateCategoryLimit(limit, eventCategory, pendingEntries, acceptedCategories); });
        return hasCategoryLimit;
    }

    private bool EvaluateCategoryLimit(CategoryLimit limit, SeedingCategory eventCategory,
        List<EntryBase> pendingEntries, List<SeedingCategory> acceptedCategories)
    {
        var cat = limit.Category;
        List<EntryBase> categoryEntries;
        switch (limit.Limit.LimitType)
        {
            case LimitType.HeatsLimit:
                // The count is heats times lanes, truncated to an integer. For example, a value of
                // 2 with 8 lines takes the first 16 matching entries in entry-time order.
                categoryEntries =
                    pendingEntries.Where(e => e.MatchCategory(new[] { cat })).Take((int)limit.Limit.LimitValue * Competition.Lines)
                        .ToList();
                break;
            case LimitType.CompetitorsLimit:
                categoryEntries =
                    pendingEntries.Where(e => e.MatchCategory(new[] { cat })).Take((int)limit.Limit.LimitValue).ToList();
                break;
            case LimitType.NoLimit:
                categoryEntries = pendingEntries.Where(e => e.MatchCategory(new[] { cat })).ToList();
                break;
            // An entry time of zero means no time was given, so those entries never pass a time
            // limit.
            case LimitType.TimeLimit:
                categoryEntries = pendingEntries.Where(e =>
                    e.MatchCategory(new[] { cat }) && e.EntryTime.Time != decimal.Zero &&
                    e.EntryTime.Time <= limit.Limit.LimitValue).ToList();
                break;
            default:
                // An unknown limit type selects nothing and does not count as a category limit.
                return false;
        }

        // If this category should be placed on a special position in the "final" list
        if (limit.KeepTogether && (Event.Seeding == Seeding.Normal || Event.Seeding == Seeding.Blocks))
        {
            var specialCategory = new SeedingCategory
            {
                HeatLast = limit.HeatLast
            };
            specialCategory.Entries.AddRange(categoryEntries);
            specialCategory.Entries.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime));
            acceptedCategories.Add(specialCategory);
        }
        else
        {
            eventCategory.Entries.AddRange(categoryEntries);
        }

        // Removing the picked entries stops later limits and the event limit from taking them a
        // second time.
        categoryEntries.ForEach(e => pendingEntries.Remove(e));
        return true;
    }

    private async Task EvaluateEventLimitAsync(bool hasCategoryLimit, IList<EntryBase> pendingEntries,
        SeedingCategory acceptedEntries)
    {
        await Task.Run(() => EvaluateEventLimit(hasCategoryLimit, pendingEntries, acceptedEntries));
    }

    private void EvaluateEventLimit(bool hasCategoryLimit, IList<EntryBase> pendingEntries, SeedingCategory acceptedEntries)
    {
        switch (Event.EventLimit.LimitType)
        {
            case LimitType.TimeLimit:
                acceptedEntries.Entries.AddRange(pendingEntries.Where(e =>
                    e.EntryTime.Time != decimal.Zero && e.EntryTime.Time <= Event.EventLimit.LimitValue));
                break;
            case LimitType.HeatsLimit:
                // Entries already placed in the main group count against the heat capacity, but
                // kept-together groups do not. For example, 3 heats × 6 lines = 18, and with 5
                // already accepted, 13 more are taken. A negative count makes Take return nothing.
                acceptedEntries.Entries.AddRange(pendingEntries.Take(
                    (int)Event.EventLimit.LimitValue * Competition.Lines - acceptedEntries.Entries.Count));
                break;
            case LimitType.CompetitorsLimit:
                acceptedEntries.Entries.AddRange(pendingEntries.Take((int)Event.EventLimit.LimitValue -
                                                                     acceptedEntries.Entries.Count));
                break;
            case LimitType.NoLimit:
                // When any category limit applied, entries that no category limit picked are left
                // out under NoLimit.
                if (!hasCategoryLimit)
                    acceptedEntries.Entries.AddRange(pendingEntries);
                break;
        }
    }

    /// <summary>
    /// Entries without a parent are always kept. Copied entries are kept only while their parent is
    /// neither deregistered nor marked GoToNexRound.
    /// </summary>
    private IList<EntryBase> GetEntries(IEnumerable<EntryBase> pendingEntries)
    {
        IList<EntryBase> entries = new List<EntryBase>();
        foreach (var entry in pendingEntries)
        {
            var parent = entry.ParentEntry;
            if (parent != null)
            {
                if (!parent.Deregistrated && !parent.GoToNexRound)
                    entries.Add(entry);
            }
            else
            {
                entries.Add(entry);
            }
        }

        return entries;
    }
}
