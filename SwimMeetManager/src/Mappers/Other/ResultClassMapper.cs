/*
 * Copies the names and point limits of three result classes between the application settings and
 * the view model, one direction per method, field by field.
 */
namespace SwimMeetManager.Mappers.Other;

public class ResultClassMapper
{
    public void MapFromSettings(Views.Wpf.ViewModels.Other.ResultsClassViewModel model, DataModel.Settings settings)
    {
        model.FirstClassName = settings.App.ResultClass1Name;
        model.SecondClassName = settings.App.ResultClass2Name;
        model.ThirdClassName = settings.App.ResultClass3Name;
        // The view model's points values come from the settings' limit fields, and MapToSettings
        // writes them back to the same fields.
        model.FirstClassPoints = settings.App.ResultClass1Limit;
        model.SecondClassPoints = settings.App.ResultClass2Limit;
        model.ThirdClassPoints = settings.App.ResultClass3Limit;
    }

    public void MapToSettings(Views.Wpf.ViewModels.Other.ResultsClassViewModel model, DataModel.Settings settings)
    {
        settings.App.ResultClass1Name = model.FirstClassName;
        settings.App.ResultClass2Name = model.SecondClassName;
        settings.App.ResultClass3Name = model.ThirdClassName;
        settings.App.ResultClass1Limit = model.FirstClassPoints;
        settings.App.ResultClass2Limit = model.SecondClassPoints;
        settings.App.ResultClass3Limit = model.ThirdClassPoints;
    }
}
