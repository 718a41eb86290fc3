using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a heat of an event to the heat dialog and back. A new heat follows the event's last heat
/// and is named as the seeding names heats.
/// </summary>
public class HeatMapper : MapperBase<Heat, HeatViewModel>
{
    private readonly ILocalizationManager localizationManager = Repository.Resolve<ILocalizationManager>();

    public HeatMapper(Event evt)
    {
        Event = evt;
    }

    public Event Event { get; }

    protected override Heat CreateEmptyModel()
    {
        var heatNumber = Event.GetHeats().Count + 1;
        var heatNumberText = localizationManager.GetHeatNumberText(Event.EventType, heatNumber);
        return new Heat(localizationManager.GetHeatName(Event.EventType, heatNumberText), heatNumber, heatNumberText) { Event = Event };
    }

    protected override HeatViewModel MapFromModel(Heat model, HeatViewModel viewModel)
    {
        viewModel.EventName = Event.ToString();
        viewModel.HeatNumber = model.HeatNumber;
        viewModel.HeatName = model.Name;
        viewModel.HeatShortName = model.HeatNumberText;

        return viewModel;
    }

    protected override Heat MapFromViewModel(Heat model, HeatViewModel viewModel)
    {
        model.Event = Event;
        model.HeatNumber = viewModel.HeatNumber;
        model.Name = viewModel.HeatName;
        model.HeatNumberText = viewModel.HeatShortName;

        return model;
    }
}
