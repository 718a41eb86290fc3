using System.Threading.Tasks;
using DataModel.Comparers;
using DataModel.Data;
using DataModel.Extensions;
using DataModel.Localizations;

namespace DataModel.Services;

/// <summary>
/// Seeds one event into heats and lanes. The accepted entries come from AcceptedEntriesService,
/// one group after another, each group in its own heats. Within a group the fastest entries swim
/// in the last heat; Normal and Blocks seed straight, Olympics circle-seeds all heats and Fina
/// circle-seeds the last FinaHeatsCount heats. A first heat short of three swimmers takes the
/// slowest of the next heat. In each heat the fastest swims in the centre lane, the others
/// alternate outwards.
/// </summary>
public class SeedingService
{
    private readonly DataContext context;
    private readonly ILocalizationManager localizationManager;
    private readonly IServiceLogger logger;

    public SeedingService(Event evt, DataContext context, ILocalizationManager localizationManager, IServiceLogger logger)
    {
        this.context = context;
        this.localizationManager = localizationManager;
        this.logger = logger;

        Event = evt;
    }

    public Event Event { get; }

    /// <summary>
    /// Default seeds as the event says, or Normal. Returns the number of heats made; 0 when a final
    /// cannot take its entries yet.
    /// </summary>
    public async Task<int> SeedAsync(Seeding seeding)
    {
        var acceptedEntriesService = new AcceptedEntriesService(Event, context, logger);
        if (!acceptedEntriesService.PrepareFinalEntries())
        {
            return 0;
        }

        var categories = await acceptedEntriesService.GetAcceptedEntries();
        if (seeding == Seeding.Default)
        {
            seeding = Event.Seeding == Seeding.Default ? Seeding.Normal : Event.Seeding;
        }

        var lanes = GetLanes();
        var heatsEntries = categories.SelectMany(c => GetHeatsEntries(c.Entries, lanes.Count, seeding)).ToList();
        for (var i = 0; i < heatsEntries.Count; i++)
        {
            // Final heats are lettered from the fastest, so the last heat is final A.
            var heat = CreateHeat(Event.EventType == EventType.Final ? heatsEntries.Count - i : i + 1);
            for (var lane = 0; lane < heatsEntries[i].Count; lane++)
            {
                heatsEntries[i][lane].Seed(heat, lanes[lane]);
            }
        }

        return heatsEntries.Count;
    }

    /// <summary>
    /// Fills the free lanes of the seeded heats with the reserves, fastest reserve first, heat by
    /// heat from the first; the seeded reserves are marked as late entries and returned.
    /// </summary>
    public IEnumerable<EntryBase> SeedReserves()
    {
        var seeded = new List<EntryBase>();
        var reserves = new Queue<EntryBase>(Event.GetReservesSorted());
        foreach (var heat in Event.GetHeats())
        {
            var takenLanes = heat.GetEntries().Select(e => e.LineNumber).ToList();
            foreach (var lane in GetLanes().Where(l => !takenLanes.Contains(l)))
            {
                if (reserves.Count == 0)
                {
                    return seeded;
                }

                var entry = reserves.Dequeue();
                entry.Seed(heat, lane);
                entry.LateEntry = true;
                seeded.Add(entry);
            }
        }

        return seeded;
    }

    /// <summary>
    /// Takes every entry out of its heat, removes the event's heats and sets the event back to
    /// Created.
    /// </summary>
    public void Unseed()
    {
        foreach (var entry in Event.GetEntries())
        {
            entry.Deregistrate();
        }

        foreach (var heat in Event.GetHeats())
        {
            context.Heats.Remove(heat);
        }

        Event.EventStatus = EventStatus.Created;
    }

    /// <summary>
    /// Lanes from the centre outwards: 8 lanes from 1 give 4, 5, 3, 6, 2, 7, 1, 8.
    /// </summary>
    private List<int> GetLanes()
    {
        var centre = Competition.FirstLine + (Competition.Lines - 1) / 2;
        return Enumerable.Range(Competition.FirstLine, Competition.Lines)
            .OrderBy(l => Math.Abs(l - centre - 0.5))
            .ThenBy(l => l)
            .ToList();
    }

    private CompetitionInfo Competition => context.Competition;

    /// <summary>
    /// Splits entries sorted fastest first into heats in swimming order, each heat fastest first.
    /// </summary>
    private List<List<EntryBase>> GetHeatsEntries(List<EntryBase> entries, int lanesCount, Seeding seeding)
    {
        var heatsCount = (entries.Count + lanesCount - 1) / lanesCount;
        var heats = Enumerable.Range(0, heatsCount).Select(_ => new List<EntryBase>()).ToList();
        var circleHeats = seeding switch
        {
            Seeding.Olympics => heatsCount,
            Seeding.Fina => Math.Min(Event.FinaHeatsCount, heatsCount),
            _ => 0
        };

        var circled = Math.Min(entries.Count, circleHeats * lanesCount);
        for (var i = 0; i < circled; i++)
        {
            heats[heatsCount - 1 - i % circleHeats].Add(entries[i]);
        }

        var heatIndex = heatsCount - circleHeats - 1;
        for (var i = circled; i < entries.Count; i++)
        {
            if (heats[heatIndex].Count == lanesCount)
            {
                heatIndex--;
            }

            heats[heatIndex].Add(entries[i]);
        }

        while (heatsCount > 1 && heats[0].Count < 3 && heats[1].Count > 3)
        {
            heats[0].Add(heats[1][heats[1].Count - 1]);
            heats[1].RemoveAt(heats[1].Count - 1);
        }

        heats.ForEach(h => h.Sort(new EntryComparer(EntryComparer.SortType.ByEntryTime)));
        return heats;
    }

    private Heat CreateHeat(int heatNumber)
    {
        var heatNumberText = localizationManager.GetHeatNumberText(Event.EventType, heatNumber);
        var heat = new Heat(localizationManager.GetHeatName(Event.EventType, heatNumberText), heatNumber, heatNumberText)
        {
            Event = Event
        };
        context.Heats.Add(heat);
        return heat;
    }
}
