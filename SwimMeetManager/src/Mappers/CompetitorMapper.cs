using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a competitor to the competitor dialog and back. A new competitor belongs to the club the
/// mapper is made for; the dialog can move the competitor to another club.
/// </summary>
public class CompetitorMapper : MapperBase<Competitor, CompetitorViewModel>
{
    private readonly DataContext context = Repository.Resolve<DataContext>();

    public CompetitorMapper(Club club)
    {
        Club = club;
    }

    public Club Club { get; }

    /// <summary>
    /// The birth year starts empty (0), so the dialog asks for it.
    /// </summary>
    protected override Competitor CreateEmptyModel() => new Competitor(string.Empty, string.Empty, null, Gender.Male, 0, string.Empty) { Club = Club };

    protected override CompetitorViewModel MapFromModel(Competitor model, CompetitorViewModel viewModel)
    {
        context.Clubs.ForEach(x => viewModel.Clubs.Add(new ListItem<long>(x.Id, x.FullName)));
        viewModel.FirstName = model.FirstName;
        viewModel.LastName = model.LastName;
        viewModel.Gender = (CompetitorViewModel.GenderType)model.Gender;
        viewModel.BirthYear = model.BirthYear;
        viewModel.RegistrationId = model.RegistrationId;
        viewModel.Club = viewModel.Clubs.FirstOrDefault(x => x.Id == model.Club?.Id);

        return viewModel;
    }

    protected override Competitor MapFromViewModel(Competitor model, CompetitorViewModel viewModel)
    {
        model.FirstName = viewModel.FirstName;
        model.LastName = viewModel.LastName;
        model.Gender = (Gender)viewModel.Gender;
        model.BirthYear = viewModel.BirthYear;
        model.RegistrationId = viewModel.RegistrationId;
        model.Club = context.Clubs.TryFind(viewModel.Club?.Id ?? 0) ?? model.Club;

        return model;
    }
}
