/*
 * One event, heat and lane are fixed when the mapper is made. Filling the dialog lists all clubs,
 * then every competitor who has a club and may enter the event, each linked to its club item.
 * Writing back always ties the entry to the fixed event and copies the competitor, the time and
 * the out-of-competition flag. The heat and lane are only shown, never written to the entry.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels;
using Gender = SwimMeetManager.Views.Wpf.Enums.Gender;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a late entry of an event, made straight into a heat and lane of the seeding, to the event
/// entry dialog and back. The dialog offers the competitors who may enter the event, by club.
/// </summary>
public class EventEntryMapper : MapperBase<EntryIndividual, EventEntryViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public EventEntryMapper(Event evt, Heat heat, int laneNumber)
    {
        Event = evt;
        Heat = heat;
        LaneNumber = laneNumber;
    }

    public Event Event { get; }

    public Heat Heat { get; }

    public int LaneNumber { get; }

    /// <summary>
    /// A new entry has a zero time and the fixed event, and no competitor yet.
    /// </summary>
    protected override EntryIndividual CreateEmptyModel() => new EntryIndividual(new TimePeriod(0m), Event, false, null);

    protected override EventEntryViewModel MapFromModel(EntryIndividual model, EventEntryViewModel viewModel)
    {
        context.Clubs.ForEach(x => viewModel.Clubs.Add(new EventEntryViewModel.ClubItem(x.Id, x.ShortName, x.Name)));
        // Competitors without a club are skipped because each item needs its club item; First
        // throws if a competitor's club is missing from context.Clubs.
        context.Competitors
            .Where(x => x.Club != null && Event.CanEntry(x))
            .ForEach(x => viewModel.Competitors.Add(new EventEntryViewModel.CompetitorItem(x.Id, x.FirstName, x.LastName, x.BirthYear, (Gender)x.Gender, viewModel.Clubs.First(c => c.Id == x.Club.Id))));

        viewModel.EventName = Event.ToString();
        viewModel.HeatNumber = Heat.HeatNumber;
        viewModel.Lane = LaneNumber;
        viewModel.HeatLane = $"{Heat.Name} / {LaneNumber}";
        viewModel.CursorPosition = Event.CursortStartPosition;
        // The club and the competitor are selected separately by id; for a new entry with no
        // competitor, both stay null.
        viewModel.Club = viewModel.Clubs.FirstOrDefault(x => x.Id == model.Competitor?.Club?.Id);
        viewModel.Competitor = viewModel.Competitors.FirstOrDefault(x => x.Id == model.Competitor?.Id);
        viewModel.EntryTime = SwimTime.FromDecimal(model.EntryTime.Time);
        viewModel.OutOfCompetition = model.OutOfCompetition;

        return viewModel;
    }

    protected override EntryIndividual MapFromViewModel(EntryIndividual model, EventEntryViewModel viewModel)
    {
        model.Event = Event;
        // When no competitor is chosen or TryFind returns null, the entry keeps its current
        // competitor.
        model.Competitor = context.Competitors.TryFind(viewModel.Competitor?.Id ?? 0) ?? model.Competitor;
        model.EntryTime = TimePeriod.ParseExact(viewModel.EntryTime?.ToString());
        model.OutOfCompetition = viewModel.OutOfCompetition;

        return model;
    }
}
