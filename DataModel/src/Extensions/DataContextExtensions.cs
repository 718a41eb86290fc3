/*
 * Updates every club in the context in bulk. It either stores each club's computed entry fee or
 * copies contact details from settings entries whose short name matches.
 */
using SwimMeetManager.Core.Data;

namespace DataModel.Extensions;

public static class DataContextExtensions
{
    public static void CalculateFees(this DataContext context)
    {
        foreach (var club in context.Clubs)
        {
            // CalcFee reads the static lazy context in ClubExtensions, not this context parameter,
            // so the fees come from that holder's data.
            club.EntryFee = club.CalcFee();
        }
    }

    public static void LoadClubsInfo(this DataContext context, Settings settings)
    {
        foreach (var club in context.Clubs)
        {
            // Short names match ignoring case, and SingleOrDefault throws if settings hold two
            // clubs whose names match this one.
            var configClub = settings.Clubs.SingleOrDefault(c => c.ShortName.Equals(club.ShortName, StringComparison.OrdinalIgnoreCase));
            if (configClub != null)
            {
                // Only non-empty settings values overwrite, so blank entries keep what the club
                // already has; WebId is copied only when positive.
                if (!String.IsNullOrEmpty(configClub.Name)) { club.Name = configClub.Name; }
                if (!String.IsNullOrEmpty(configClub.Address)) { club.Address = configClub.Address; }
                if (!String.IsNullOrEmpty(configClub.Person)) { club.Contact = configClub.Person; }
                if (!String.IsNullOrEmpty(configClub.Country)) { club.Country = configClub.Country; }
                if (!String.IsNullOrEmpty(configClub.Email)) { club.Email = configClub.Email; }
                if (!String.IsNullOrEmpty(configClub.Phone)) { club.Phone = configClub.Phone; }
                if (configClub.WebId > 0) { club.WebId = configClub.WebId; }
                if (!String.IsNullOrEmpty(configClub.Web)) { club.WebUrl = configClub.Web; }
                if (!String.IsNullOrEmpty(configClub.Region)) { club.Region = configClub.Region; }
            }
        }
    }
}
