/*
 * Display wrapper over individual points settings that turns the point mode and limits into
 * readable text.
 */
using DataModel;
using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Competition;

public class IndividualPointsViewModel
{
    public PointsIndividualSettings Settings { get; }

    public IndividualPointsViewModel(PointsIndividualSettings settings)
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
    public string Limit
    {
        get
        {
            // Only the SpecificEventCount mode uses Settings.EventsNumber; Default and unknown modes
            // show an empty text.
            return Settings.IndividualPointsType switch
            {
                IndividualPoints.Default => "",
                IndividualPoints.AllCompetitorEvents => "Součet všech výkonů",
                IndividualPoints.SpecificEventCount => $"Součet nejlepších {Settings.EventsNumber}",
                IndividualPoints.AllFinishedEntries => "Výpis podle bodů",
                IndividualPoints.TimesSummary => "Součet všech časů",
                _ => "",
            };
        }
    }
    /// <summary>
    /// A limit of zero or less shows a placeholder meaning everyone. A positive limit such as 3
    /// gives "Nejlepších 3".
    /// </summary>
    public string CompetitorsLimit => Settings.CompetitorsLimit <= 0 ? "Všichni" : $"Nejlepších {Settings.CompetitorsLimit}";
}
