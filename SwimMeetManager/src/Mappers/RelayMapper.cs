/*
 * Maps one relay entry of the event given to the constructor. Loading fills the club list, then
 * splits the offered competitors into the relay's members and the rest, numbering members by their
 * place in the entry. Saving orders the members by that number and resolves each one again by id
 * in the data context. The event is not chosen in the dialog: it is written onto the entry on
 * every save.
 */
using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a relay entry of an event to the relay dialog and back. The dialog offers the competitors
/// of the event's gender (all of them for a mixed event); the relay's members keep their swim order.
/// </summary>
public class RelayMapper : MapperBase<EntryRelay, RelayViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public RelayMapper(Event evt)
    {
        Event = evt;
    }

    public Event Event { get; }

    /// <summary>
    /// A new relay has a zero entry time, no club, an empty name and no members, and counts in the
    /// competition.
    /// </summary>
    protected override EntryRelay CreateEmptyModel() => new EntryRelay(new TimePeriod(0m), Event, false, string.Empty, null, []);

    protected override RelayViewModel MapFromModel(EntryRelay model, RelayViewModel viewModel)
    {
        context.Clubs.ForEach(x => viewModel.Clubs.Add(new RelayViewModel.ClubItem(x.Id, x.ShortName, x.Name)));

        // A null member array is treated as empty; the copy gives IndexOf and Contains below a
        // list to work on.
        var members = (model.Competitors ?? []).ToList();
        // && binds tighter than ||, so a competitor is offered when it has a club and suits the
        // event's gender, or when it is already a member; a woman already in a men's relay still
        // appears.
        foreach (var competitor in context.Competitors.Where(x => x.Club != null && (Event.Gender == Gender.Mix || x.Gender == Event.Gender) || members.Contains(x)))
        {
            // The item's club is the row just added for the competitor's club id, so both lists
            // point at the same club rows.
            var item = new RelayViewModel.CompetitorItem(competitor.Id, competitor.FirstName, competitor.LastName, competitor.BirthYear, (Views.Wpf.Enums.Gender)competitor.Gender, viewModel.Clubs.First(c => c.Id == competitor.Club.Id));
            if (members.Contains(competitor))
            {
                // Positions are one-based from the member order: the third competitor in the entry
                // gets Position 3.
                item.Position = members.IndexOf(competitor) + 1;
                viewModel.RelayCompetitors.Add(item);
            }
            else
            {
                viewModel.Competitors.Add(item);
            }
        }

        viewModel.EventName = Event.ToString();
        // The number of swimmers comes from the distance's section count.
        viewModel.CompetitorsCount = Event.Distance.SectionCount;
        viewModel.CursorPosition = Event.CursortStartPosition;
        // The club is set before the name, because choosing a club names the relay after it.
        viewModel.Club = viewModel.Clubs.FirstOrDefault(x => x.Id == model.Club?.Id);
        viewModel.RelayName = model.Name;
        viewModel.EntryTime = SwimTime.FromDecimal(model.EntryTime.Time);
        viewModel.OutOfCompetition = model.OutOfCompetition;
        // Taken after the split, so it equals the number of members found among the context's
        // competitors.
        viewModel.RelayCompetitorsCount = viewModel.RelayCompetitors.Count;

        return viewModel;
    }

    protected override EntryRelay MapFromViewModel(EntryRelay model, RelayViewModel viewModel)
    {
        model.Event = Event;
        model.Name = viewModel.RelayName;
        // No club chosen (id 0) or an id the context lacks keeps the entry's previous club.
        model.Club = context.Clubs.TryFind(viewModel.Club?.Id ?? 0) ?? model.Club;
        model.EntryTime = TimePeriod.ParseExact(viewModel.EntryTime?.ToString());
        model.OutOfCompetition = viewModel.OutOfCompetition;
        // Ordering by Position restores the swim order; members missing from the context are
        // dropped and the rest keep their relative order.
        model.Competitors = viewModel.RelayCompetitors
            .OrderBy(x => x.Position)
            .Select(x => context.Competitors.TryFind(x.Id))
            .Where(x => x != null)
            .ToArray();

        return model;
    }
}
