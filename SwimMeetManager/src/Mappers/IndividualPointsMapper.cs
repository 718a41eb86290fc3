/*
 * Converts individual points ranking settings to and from the dialog's view model. On the way in,
 * the category and event rows are first built from the competition's data context, and then ticked
 * by matching ids against the settings. On the way back, each ticked row's id is looked up again
 * in the context, and ids it no longer holds are dropped. The competitors limit doubles as the
 * choice between all and best competitors. Every enum crosses between the data model and the view
 * model by numeric cast, so each pair must keep matching values.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;
using Gender = SwimMeetManager.Views.Wpf.Enums.Gender;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps an individual points ranking to its dialog and back: the ticked individual events and
/// categories, the scoring and the competitors limit, where 0 means all competitors.
/// </summary>
public class IndividualPointsMapper : MapperBase<PointsIndividualSettings, IndividualPointsViewModel>
{
    /// <summary>
    /// Resolved once per mapper from the Repository; both directions read the categories and events
    /// from this context.
    /// </summary>
    private readonly DataContext context = Repository.Resolve<DataContext>();

    /// <summary>
    /// A new ranking starts mixed, counting all competitor events with FINA scoring; its name is
    /// empty rather than null, so the dialog gets a string.
    /// </summary>
    protected override PointsIndividualSettings CreateEmptyModel() => new PointsIndividualSettings
    {
        Name = string.Empty,
        Gender = DataModel.Gender.Mix,
        IndividualPointsType = IndividualPoints.AllCompetitorEvents,
        IndividualScorePoints = PointsType.Fina,
    };

    protected override IndividualPointsViewModel MapFromModel(PointsIndividualSettings model, IndividualPointsViewModel viewModel)
    {
        // Rows are appended, not replaced, so the view model's lists are expected to arrive empty.
        context.Categories.ForEach(x => viewModel.Categories.Add(new IndividualPointsViewModel.CategoryItem(x.Id, x.ShortName, x.Name, (Gender)x.Gender)));
        // Only events with a positive number that are not relays are offered, so pauses (negative
        // numbers) and relay events get no row; an event without a session passes a null session
        // name.
        context.Events.GetEventsSorted()
            .Where(x => x.EventNumber > 0 && !x.IsRelay)
            .ForEach(x => viewModel.Events.Add(new IndividualPointsViewModel.EventItem(x.Id, x.EventNumber, x.Name, x.Session?.Name, (Gender)x.Gender)));

        viewModel.Name = model.Name;
        // The gender is set before the ticks, because a gender change unticks the categories it
        // hides.
        viewModel.Gender = (Gender)model.Gender;
        // A category or event held by the settings but missing from the context has no row to
        // tick, so it is left out when the dialog is saved.
        viewModel.Categories.ForEach(x => x.IsChecked = model.Categories.Any(c => c.Id == x.Id));
        viewModel.Events.ForEach(x => x.IsChecked = model.Events.Any(e => e.Id == x.Id));
        viewModel.AllEvents = model.AllEvents;
        viewModel.PointsType = (IndividualPointsViewModel.IndividualPointsType)model.IndividualPointsType;
        viewModel.ScoreType = (IndividualPointsViewModel.PointsScoreType)model.IndividualScorePoints;
        viewModel.EventsLimit = model.EventsNumber;
        // A stored limit of 8 opens as Best with 8 in the box; a stored 0 opens as All.
        viewModel.CompetitorsType = model.CompetitorsLimit != 0 ? IndividualPointsViewModel.CompetitorsTypeEnum.Best : IndividualPointsViewModel.CompetitorsTypeEnum.All;
        viewModel.CompetitorsLimit = model.CompetitorsLimit;

        return viewModel;
    }

    protected override PointsIndividualSettings MapFromViewModel(PointsIndividualSettings model, IndividualPointsViewModel viewModel)
    {
        model.Name = viewModel.Name;
        model.Gender = (DataModel.Gender)viewModel.Gender;
        // Unticked rows are skipped and TryFind results of null are filtered out, so only objects
        // still in the context are stored; categories go back as an array, events as a list.
        model.Categories = viewModel.Categories.Where(x => x.IsChecked).Select(x => context.Categories.TryFind(x.Id)).Where(x => x != null).ToArray();
        model.Events = viewModel.Events.Where(x => x.IsChecked).Select(x => context.Events.TryFind(x.Id)).Where(x => x != null).ToList();
        model.AllEvents = viewModel.AllEvents;
        model.IndividualPointsType = (IndividualPoints)viewModel.PointsType;
        model.IndividualScorePoints = (PointsType)viewModel.ScoreType;
        model.EventsNumber = viewModel.EventsLimit;
        // Choosing All discards the typed limit: All with 5 in the box saves 0, and the dialog
        // reopens as All.
        model.CompetitorsLimit = viewModel.CompetitorsType == IndividualPointsViewModel.CompetitorsTypeEnum.Best ? viewModel.CompetitorsLimit : 0;

        return model;
    }
}
