using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Fills the FINA points calculator with the strokes and distances of the settings and starts it
/// at the competition's pool length.
/// </summary>
public class FinaPointsCalculatorMapper
{
    private readonly Settings settings = Repository.Resolve<Settings>();
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public void InitViewModel(FinaPointsCalculatorViewModel model)
    {
        settings.Strokes.ForEach(x => model.Strokes.Add(new ListItem<long>(x.Id, x.Name)));
        settings.Distances.ForEach(x => model.Distances.Add(new ListItem<long>(x.Id, x.Name)));
        model.Stroke = model.Strokes.FirstOrDefault();
        model.Distance = model.Distances.FirstOrDefault();
        model.Gender = Views.Wpf.Enums.Gender.Male;
        // A pool length the calculator does not offer starts it at 50 m.
        model.PoolLength = model.PoolLengths.Contains(context.Competition.PoolLength) ? context.Competition.PoolLength : 50;
        model.Time = default(TimePeriod).ToString();
    }
}
