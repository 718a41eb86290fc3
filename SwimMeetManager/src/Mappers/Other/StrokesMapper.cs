using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Copies the strokes of the settings into the strokes dialog and the user's strokes back. A stroke
/// that already exists is changed in place, so events that swim it keep it.
/// </summary>
public class StrokesMapper
{
    private readonly Settings settings = Repository.Resolve<Settings>();

    public void MapToViewModel(StrokesViewModel model)
    {
        foreach (var stroke in settings.Strokes)
        {
            model.Strokes.Add(new StrokeItemViewModel
            {
                Id = stroke.Id,
                IsSystem = stroke.IsSystemObject,
                Name = stroke.Name,
                ShortName = stroke.ShortName,
                CstvShortName = stroke.CstvShortName,
            });
        }
    }

    /// <summary>
    /// System strokes are never replaced; the user's strokes are rebuilt from the dialog, so
    /// strokes removed there are removed from the settings too.
    /// </summary>
    public void MapFromViewModel(StrokesViewModel model)
    {
        var strokes = model.Strokes.Where(x => !x.IsSystem).Select(MapFromViewModelItem).ToList();
        settings.Strokes.RemoveWhere(x => !x.IsSystemObject);
        settings.Strokes.AddRange(strokes);
    }

    private Stroke MapFromViewModelItem(StrokeItemViewModel item)
    {
        var stroke = settings.Strokes.TryFind(item.Id) ?? new Stroke();
        stroke.Name = item.Name;
        stroke.ShortName = item.ShortName;
        stroke.CstvShortName = item.CstvShortName;
        return stroke;
    }
}
