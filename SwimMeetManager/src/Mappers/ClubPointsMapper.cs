/*
 * Fills the dialog by listing every category and every numbered event as checkable items, then
 * ticking those whose ids the settings hold. Writing back turns the ticked ids into the
 * competition's objects again, dropping any id it cannot find. The two limit choices are folded
 * into single numbers, where 0 means all.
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
/// Maps a club points ranking to its dialog and back: the ticked events and categories, the
/// points type and the limits of competitors counted per event and of clubs ranked, where 0 means
/// all.
/// </summary>
public class ClubPointsMapper : MapperBase<PointsClubSettings, ClubPointsViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    /// <summary>
    /// Only the name, gender and points type are set; the lists, AllEvents and both limits keep
    /// their defaults.
    /// </summary>
    protected override PointsClubSettings CreateEmptyModel() => new PointsClubSettings
    {
        Name = string.Empty,
        Gender = DataModel.Gender.Mix,
        PointsType = PointsType.Position,
    };

    protected override ClubPointsViewModel MapFromModel(PointsClubSettings model, ClubPointsViewModel viewModel)
    {
        context.Categories.ForEach(x => viewModel.Categories.Add(new ClubPointsViewModel.CategoryItem(x.Id, x.ShortName, x.Name, (Gender)x.Gender)));
        // Events numbered 0 or below are never listed, so they cannot be ticked, and saving drops
        // them from the settings' events.
        context.Events.GetEventsSorted()
            .Where(x => x.EventNumber > 0)
            .ForEach(x => viewModel.Events.Add(new ClubPointsViewModel.EventItem(x.Id, x.EventNumber, x.Name, x.Session?.Name, (Gender)x.Gender)));

        viewModel.Name = model.Name;
        // The gender is set before the ticks, because a gender change unticks the categories it
        // hides.
        viewModel.Gender = (Gender)model.Gender;
        viewModel.Categories.ForEach(x => x.IsChecked = model.Categories.Any(c => c.Id == x.Id));
        viewModel.Events.ForEach(x => x.IsChecked = model.Events.Any(e => e.Id == x.Id));
        viewModel.AllEvents = model.AllEvents;
        viewModel.PointsType = (ClubPointsViewModel.PointsTypeEnum)model.PointsType;
        // Only a positive limit selects Best; e.g. 3 gives Best with value 3, while 0 gives All
        // with value 0.
        viewModel.CompetitorsLimit = model.EventCompetitorsLimit > 0 ? ClubPointsViewModel.CompetitorsLimitType.Best : ClubPointsViewModel.CompetitorsLimitType.All;
        viewModel.CompetitorsLimitValue = model.EventCompetitorsLimit;
        // Any nonzero clubs limit selects Best, a negative one included.
        viewModel.ClubsLimit = model.ClubsLimit != 0 ? ClubPointsViewModel.ClubsLimitType.Best : ClubPointsViewModel.ClubsLimitType.All;
        viewModel.ClubsLimitValue = model.ClubsLimit;

        return viewModel;
    }

    protected override PointsClubSettings MapFromViewModel(PointsClubSettings model, ClubPointsViewModel viewModel)
    {
        model.Name = viewModel.Name;
        model.Gender = (DataModel.Gender)viewModel.Gender;
        // Ticked items whose id TryFind no longer resolves are filtered out rather than saved as
        // nulls.
        model.Categories = viewModel.Categories.Where(x => x.IsChecked).Select(x => context.Categories.TryFind(x.Id)).Where(x => x != null).ToArray();
        model.Events = viewModel.Events.Where(x => x.IsChecked).Select(x => context.Events.TryFind(x.Id)).Where(x => x != null).ToList();
        model.AllEvents = viewModel.AllEvents;
        model.PointsType = (PointsType)viewModel.PointsType;
        // The value is saved only with Best; e.g. All with a value of 5 saves 0.
        model.EventCompetitorsLimit = viewModel.CompetitorsLimit == ClubPointsViewModel.CompetitorsLimitType.Best ? viewModel.CompetitorsLimitValue : 0;
        model.ClubsLimit = viewModel.ClubsLimit == ClubPointsViewModel.ClubsLimitType.Best ? viewModel.ClubsLimitValue : 0;

        return model;
    }
}
