using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a session (half-day) to the session dialog and back; the times of day are split into hours
/// and minutes.
/// </summary>
public class SessionMapper : MapperBase<Session, SessionViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    /// <summary>
    /// A new session is numbered after the last one and takes its date and times; the first one
    /// starts on the competition's first day.
    /// </summary>
    protected override Session CreateEmptyModel()
    {
        var last = context.Sessions.LastOrDefault();
        return last == null
            ? new Session(1, string.Empty, context.Competition.DateSince, default, default, default, string.Empty)
            : new Session(last.SessionNumber + 1, string.Empty, last.Date, last.WarmUpBegin, last.WarmUpEnd, last.SessionBegin, string.Empty);
    }

    protected override SessionViewModel MapFromModel(Session model, SessionViewModel viewModel)
    {
        viewModel.SessionNumber = model.SessionNumber;
        viewModel.Name = model.Name;
        viewModel.Date = model.Date;
        viewModel.WarmupFromHours = model.WarmUpBegin.Hours;
        viewModel.WarmupFromMinutes = model.WarmUpBegin.Minutes;
        viewModel.WarmupToHours = model.WarmUpEnd.Hours;
        viewModel.WarmupToMinutes = model.WarmUpEnd.Minutes;
        viewModel.SessionStartHours = model.SessionBegin.Hours;
        viewModel.SessionStartMinutes = model.SessionBegin.Minutes;
        viewModel.Note = model.Note;
        viewModel.BlockName = model.BlockName;

        return viewModel;
    }

    protected override Session MapFromViewModel(Session model, SessionViewModel viewModel)
    {
        model.SessionNumber = viewModel.SessionNumber;
        model.Name = viewModel.Name;
        model.Date = viewModel.Date;
        model.WarmUpBegin = new Time(viewModel.WarmupFromHours, viewModel.WarmupFromMinutes);
        model.WarmUpEnd = new Time(viewModel.WarmupToHours, viewModel.WarmupToMinutes);
        model.SessionBegin = new Time(viewModel.SessionStartHours, viewModel.SessionStartMinutes);
        model.Note = viewModel.Note;
        model.BlockName = viewModel.BlockName;

        return model;
    }
}
