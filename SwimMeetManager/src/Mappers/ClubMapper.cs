/*
 * Fills the club dialog by first building its country and region choice lists from the competition
 * data, then copying eleven club fields. Writing back copies the same eleven fields and does not
 * read the choice lists.
 */
using DataModel;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps a club to the club dialog and back. The country and region lists offer what the
/// competition's clubs already use.
/// </summary>
public class ClubMapper : MapperBase<Club, ClubViewModel>
{
    /// <summary>
    /// Resolved once, when the mapper is created; the choice lists show the clubs as they are when
    /// MapFromModel runs.
    /// </summary>
    private readonly DataContext context = Repository.Resolve<DataContext>();

    /// <summary>
    /// Every text field starts empty except Country, which starts as the default country.
    /// </summary>
    protected override Club CreateEmptyModel() => new Club(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { Country = Club.DefaultCountry };

    protected override ClubViewModel MapFromModel(Club model, ClubViewModel viewModel)
    {
        // Empty countries are dropped, duplicates merged and the rest sorted; e.g. clubs with
        // "SVK", "" and "SVK" give "SVK" plus the default country, which is listed even when no
        // club uses it.
        viewModel.Countries.AddRange(context.Clubs.Select(x => x.Country).Append(Club.DefaultCountry).Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x));
        viewModel.Regions.AddRange(RegionHelper.GetRegions(context));
        viewModel.Name = model.Name;
        viewModel.ShortName = model.ShortName;
        viewModel.Phone = model.Phone;
        viewModel.Region = model.Region;
        viewModel.Address = model.Address;
        viewModel.WebId = model.WebId;
        viewModel.Contact = model.Contact;
        viewModel.Country = model.Country;
        viewModel.Email = model.Email;
        viewModel.WebUrl = model.WebUrl;
        viewModel.PriorityEntries = model.PriorityEntries;

        return viewModel;
    }

    protected override Club MapFromViewModel(Club model, ClubViewModel viewModel)
    {
        model.Name = viewModel.Name;
        model.ShortName = viewModel.ShortName;
        model.Phone = viewModel.Phone;
        model.Region = viewModel.Region;
        model.Address = viewModel.Address;
        model.WebId = viewModel.WebId;
        model.Contact = viewModel.Contact;
        model.Country = viewModel.Country;
        model.Email = viewModel.Email;
        model.WebUrl = viewModel.WebUrl;
        model.PriorityEntries = viewModel.PriorityEntries;

        return model;
    }
}
