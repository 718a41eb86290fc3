using DataModel;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Offers the FINA points tables and writes the chosen one into the settings and the competition,
/// so the entries' points are counted with it.
/// </summary>
public class PointsSelectionMapper
{
    private readonly CompetitionInfo competition;

    public PointsSelectionMapper(CompetitionInfo competition)
    {
        this.competition = competition;
    }

    /// <summary>
    /// The competition's table is selected, else the one of the settings.
    /// </summary>
    public void MapToViewModel(List<FinaPoints> points, Settings settings, PointsSelectionViewModel model)
    {
        points.ForEach(x => model.PointsTables.Add(x.Name));
        model.SelectedPointsTable = model.PointsTables.FirstOrDefault(x => x == competition.FinaPointsName)
            ?? model.PointsTables.FirstOrDefault(x => x == settings.FinaPoints.Name);
    }

    /// <summary>
    /// An unknown or empty choice changes nothing.
    /// </summary>
    public void MapFromViewModel(List<FinaPoints> points, Settings settings, PointsSelectionViewModel model)
    {
        var table = points.FirstOrDefault(x => x.Name == model.SelectedPointsTable);
        if (table != null)
        {
            settings.FinaPoints = table;
            settings.App.FinaPointsName = table.Name;
            competition.FinaPointsName = table.Name;
        }
    }
}
