using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps an individual entry of one competitor to the entry dialog and back. The dialog lists every
/// individual event, the ones the competitor may enter in bold; the event can be chosen only when
/// the mapper is made with eventEnabled, that is for a new entry.
/// </summary>
public class EntryMapper : MapperBase<EntryIndividual, EntryViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public EntryMapper(Competitor competitor, bool eventEnabled)
    {
        Competitor = competitor;
        EventEnabled = eventEnabled;
    }

    public Competitor Competitor { get; }

    public bool EventEnabled { get; }

    protected override EntryIndividual CreateEmptyModel() => new EntryIndividual(new TimePeriod(0m), null, false, Competitor);

    protected override EntryViewModel MapFromModel(EntryIndividual model, EntryViewModel viewModel)
    {
        context.Events.GetEventsSorted()
            .Where(x => x.EventNumber > 0 && !x.IsRelay)
            .ForEach(x => viewModel.Events.Add(new EntryViewModel.EventItem(x.Id, x.EventNumber, x.Name, x.Session?.Name, x.CanEntry(Competitor) ? "Bold" : "Normal", x.CursortStartPosition)));

        viewModel.CompetitorName = Competitor.FullName;
        viewModel.Enabled = EventEnabled;
        // Setting the event also sets its number and its cursor position.
        viewModel.Event = viewModel.Events.FirstOrDefault(x => x.Id == model.Event?.Id);
        viewModel.SwimTime = SwimTime.FromDecimal(model.EntryTime.Time);
        viewModel.OutOfCompetition = model.OutOfCompetition;
        viewModel.LateEntry = model.LateEntry;

        return viewModel;
    }

    protected override EntryIndividual MapFromViewModel(EntryIndividual model, EntryViewModel viewModel)
    {
        model.Competitor = Competitor;
        model.Event = context.Events.TryFind(viewModel.Event?.Id ?? 0) ?? model.Event;
        model.EntryTime = TimePeriod.ParseExact(viewModel.SwimTime?.ToString());
        model.OutOfCompetition = viewModel.OutOfCompetition;
        model.LateEntry = viewModel.LateEntry;

        return model;
    }
}
