using DataModel;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other;

/// <summary>
/// Copies the list of known clubs of the settings into the clubs list dialog, and one row of the
/// dialog back into a club of the list.
/// </summary>
public class ClubCountersMapper
{
    private readonly Settings settings = Repository.Resolve<Settings>();

    public void Map(ClubsCounterViewModel model)
    {
        foreach (var club in settings.Clubs)
        {
            model.Clubs.Add(new ClubCounterViewModel
            {
                ShortName = club.ShortName,
                Name = club.Name,
                Address = club.Address,
                Phone = club.Phone,
                Email = club.Email,
                Web = club.Web,
                WebId = club.WebId,
                Person = club.Person,
                Country = club.Country,
                Region = club.Region,
            });
        }
    }

    public ClubCounter MapFromViewModelItem(ClubCounterViewModel item) => new ClubCounter
    {
        ShortName = item.ShortName,
        Name = item.Name,
        Address = item.Address,
        Phone = item.Phone,
        Email = item.Email,
        Web = item.Web,
        WebId = item.WebId,
        Person = item.Person,
        Country = item.Country,
        Region = item.Region,
    };
}
