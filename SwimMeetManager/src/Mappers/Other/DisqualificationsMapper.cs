using DataModel;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Copies the disqualification rules and reasons of the settings into the disqualifications dialog
/// and, when the dialog may edit them, back.
/// </summary>
public class DisqualificationsMapper
{
    private readonly Settings settings;

    public DisqualificationsMapper(Settings settings)
    {
        this.settings = settings;
    }

    public void MapToViewModel(DisqualificationsViewModel model, bool canEdit)
    {
        model.CanEdit = canEdit;
        foreach (var disqualification in settings.Disqualifications)
        {
            model.Disqualifications.Add(new DisqualificationItemViewModel { Rule = disqualification.Rule, Reason = disqualification.Reason });
        }
    }

    /// <summary>
    /// The list is rebuilt from the dialog, so rows removed there are removed from the settings.
    /// </summary>
    public void MapToSettings(DisqualificationsViewModel model)
    {
        settings.Disqualifications.Clear();
        settings.Disqualifications.AddRange(model.Disqualifications.Select(x => new Disqualification(x.Rule, x.Reason)));
    }
}
