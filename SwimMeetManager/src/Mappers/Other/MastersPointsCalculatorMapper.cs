using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Fills the masters points calculator and gives it the function that counts the points, with the
/// masters points table chosen in the settings, as the results count them.
/// </summary>
public class MastersPointsCalculatorMapper
{
    private readonly Settings settings = Repository.Resolve<Settings>();
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public void MapToViewModel(MastersPointsCalculatorViewModel model)
    {
        settings.Strokes.ForEach(x => model.Strokes.Add(new ListItem<long>(x.Id, x.Name)));
        settings.Distances.Where(x => x.SectionCount == 1).ForEach(x => model.Distances.Add(new ListItem<long>(x.Id, x.Name)));
        model.Stroke = model.Strokes.FirstOrDefault();
        model.Distance = model.Distances.FirstOrDefault();
        model.Gender = Views.Wpf.Enums.Gender.Male;
        model.PoolLength = model.PoolLengths.Contains(context.Competition.PoolLength) ? context.Competition.PoolLength : 50;
        model.Time = default(TimePeriod).ToString();
        model.CalculatePointsFunc = CalculateMastersPoints;
    }

    /// <summary>
    /// Returns 0 when the stroke or distance is not found. The age is the one reached this year, as
    /// for a competitor born in the given year.
    /// </summary>
    private double CalculateMastersPoints(string time, long strokeId, long distanceId, int genderId, int birthYear, int poolLength)
    {
        var distance = settings.Distances.TryFind(distanceId);
        var stroke = settings.Strokes.TryFind(strokeId);
        if (distance is null || stroke is null)
            return 0d;

        var evt = new Event { Distance = distance, Stroke = stroke };
        var competitor = new Competitor(string.Empty, string.Empty, null, (Gender)genderId, birthYear, null);
        return new MastersPointsCalculator(evt, competitor, TimePeriod.ParseExact(time), settings.App.MastersPoints, poolLength).Points;
    }
}
