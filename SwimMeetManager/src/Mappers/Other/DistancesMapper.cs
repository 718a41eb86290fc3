using DataModel;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Copies the distances of the settings into the distances dialog, and one row of the dialog back
/// into a distance. A distance that already exists is changed in place, so events that swim it keep
/// it.
/// </summary>
public class DistancesMapper
{
    private readonly Settings settings;

    public DistancesMapper(Settings settings)
    {
        this.settings = settings;
    }

    public void Map(DistancesViewModel model)
    {
        foreach (var distance in settings.Distances)
        {
            model.Distances.Add(new DistanceItemViewModel
            {
                Id = distance.Id,
                IsSystem = distance.IsSystemObject,
                Name = distance.Name,
                Length = distance.Length,
                SplitLength = distance.SplitLength,
                UseDefaultSplitLength = distance.UseDefaultSplitLength,
                SectionCount = distance.SectionCount,
            });
        }
    }

    public Distance MapFromViewModelItem(DistanceItemViewModel item)
    {
        var distance = settings.Distances.TryFind(item.Id) ?? new Distance();
        distance.Name = item.Name;
        distance.Length = item.Length;
        distance.SplitLength = item.SplitLength;
        distance.UseDefaultSplitLength = item.UseDefaultSplitLength;
        distance.SectionCount = item.SectionCount;
        return distance;
    }
}
