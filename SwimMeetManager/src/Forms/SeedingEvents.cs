using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Core.Services;

namespace SwimMeetManager.Forms;

/// <summary>
/// Actions of the seeding tab on the events, heats and entries it hands over: seeding and
/// unseeding events, their reserves into the free lanes, one reserve into a lane and a delayed
/// entry into a free lane. EntrySeeded tells of an entry put into a heat by hand.
/// </summary>
public class SeedingEvents
{
    private readonly EditDialogs editDialogs;
    private readonly IDialogService dialogService;
    private readonly ILocalizationManager localizationManager;
    private readonly IServiceLogger logger;

    public SeedingEvents(EditDialogs editDialogs, IDialogService dialogService, ILocalizationManager localizationManager, IServiceLogger logger)
    {
        this.editDialogs = editDialogs;
        this.dialogService = dialogService;
        this.localizationManager = localizationManager;
        this.logger = logger;
    }

    public event EventHandler<EntrySeededEventArgs>? EntrySeeded;

    /// <summary>
    /// Seeds each event as it says; events already seeded are left as they are.
    /// </summary>
    public async Task SeedEventsAsync(IEnumerable<Event> events)
    {
        foreach (var evt in events)
        {
            try
            {
                await evt.Seed(Seeding.Default, this.localizationManager, this.logger);
            }
            catch (Exception ex)
            {
                this.dialogService.ShowError(ex, $"Při losování disciplíny {evt.Name} se vyskytla neočekávaná chyba");
                return;
            }
        }
    }

    public bool UnseedEvents(IReadOnlyCollection<Event> events)
    {
        if (events.Count == 0 || this.dialogService.ShowQuestion($"Opravdu chcete zrušit rozlosování disciplín {string.Join(", ", events.Select(e => e.EventNumber))}?") != true)
            return false;

        foreach (var evt in events)
            evt.Unseed(this.localizationManager, this.logger);
        return true;
    }

    /// <summary>
    /// Seeds the reserves of the seeded events into the free lanes of their heats.
    /// </summary>
    public void SeedReserves(IEnumerable<Event> events)
    {
        foreach (var evt in events)
            evt.SeedReserves(this.localizationManager, this.logger);
    }

    /// <summary>
    /// Seeds an entry, such as a reserve dropped onto a lane, into the heat and lane.
    /// </summary>
    public void SeedEntry(EntryBase entry, Heat heat, int lane)
    {
        entry.Seed(heat, lane);
        this.EntrySeeded?.Invoke(this, new EntrySeededEventArgs(entry, heat));
    }

    /// <summary>
    /// Adds a delayed entry into the free lane through its dialog.
    /// </summary>
    public void OnDelayedEntry(object sender, DelayedEntryEventArgs e)
    {
        var entry = this.editDialogs.AddDelayedEntry(e.Item, e.LaneNumber);
        if (entry != null)
            this.EntrySeeded?.Invoke(this, new EntrySeededEventArgs(entry, e.Item));
    }
}
