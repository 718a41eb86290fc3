using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a pause to the pause dialog and back. A pause is an event with a negative event number in
/// the schedule of its session; it keeps a distance and a stroke only because every event has them.
/// </summary>
public class PauseMapper : MapperBase<Event, PauseViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();
    private readonly Settings settings = Repository.Resolve<Settings>();

    public PauseMapper(Session session)
    {
        Session = session;
    }

    public Session Session { get; }

    protected override Event CreateEmptyModel()
    {
        return new Event(string.Empty, -1, [], Seeding.Default, EventType.Heat, null, settings.Distances.First(), settings.Strokes.First(), Gender.Mix, LimitType.NoLimit, decimal.Zero)
        {
            PrintSettings = new EventPrintSettings(true),
            Duration = 10,
            Session = Session,
        };
    }

    protected override PauseViewModel MapFromModel(Event model, PauseViewModel viewModel)
    {
        context.Sessions.ForEach(x => viewModel.Sessions.Add(new PauseViewModel.SessionItem(x.Id, x.ToString())));
        viewModel.Name = model.Name;
        viewModel.Duration = model.Duration;
        viewModel.Session = viewModel.Sessions.FirstOrDefault(x => x.Id == model.Session?.Id);

        return viewModel;
    }

    /// <summary>
    /// An unknown session leaves the pause in its own session.
    /// </summary>
    protected override Event MapFromViewModel(Event model, PauseViewModel viewModel)
    {
        model.Name = viewModel.Name;
        model.Duration = viewModel.Duration;
        model.Session = context.Sessions.TryFind(viewModel.Session?.Id ?? 0) ?? model.Session;

        return model;
    }
}
