/*
 * Display wrapper over club points settings that turns settings values into readable text.
 */
using DataModel;
using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Competition;

public class ClubPointsViewModel
{
    public PointsClubSettings Settings { get; }

    public ClubPointsViewModel(PointsClubSettings settings)
    {
        Settings = settings;
    }

    public System.Drawing.Image GenderImage => EnumToBitmapConverter.GetGenderImage(Settings.Gender);
    public string Name => Settings.Name;
    /// <summary>
    /// Null or empty categories show a single fixed text. Otherwise the categories' short names are
    /// joined with ", ".
    /// </summary>
    public string Category => Settings.Categories is null || !Settings.Categories.Any()
        ? "Vše"
        : string.Join(", ", Settings.Categories.Select(x => x.ShortName));
    public string Events => Settings.AllEvents ? "Všechny" : "Vybrané";
    public string PointsTypeText => Settings.PointsType switch
    {
        DataModel.PointsType.Fina => "FINA",
        DataModel.PointsType.Position => "Umístění",
        _ => "",
    };
    /// <summary>
    /// A limit of zero or less means no limit and shows a placeholder. For example, ClubsLimit 5
    /// becomes "Nejlepších 5".
    /// </summary>
    public string EventEntriesLimit => Settings.EventCompetitorsLimit <= 0 ? "-" : Settings.EventCompetitorsLimit.ToString();
    public string ClubsLimit => Settings.ClubsLimit <= 0 ? "Všichni" : $"Nejlepších {Settings.ClubsLimit}";
}
