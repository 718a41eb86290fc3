/*
 * Wraps a Competitor for the entries grid. It passes through identity fields and adds a status
 * image and a count of the competitor's active individual entries, both recomputed on each read.
 */
using DataModel;

using SwimMeetManager.Converters;
using SwimMeetManager.Core;

namespace SwimMeetManager.ViewModels.Entries;

public class CompetitorViewModel
{

    #region Fields

    private readonly DataContext context;

    #endregion


    #region Constructors

    public CompetitorViewModel(Competitor competitor)
    {
        Competitor = competitor ?? throw new ArgumentNullException(nameof(competitor));
        context = Repository.Resolve<DataContext>();
    }

    #endregion


    #region Properties

    public Competitor Competitor { get; }

    /// <summary>
    /// A withdrawn competitor shows the Withdrawn resource image instead of the gender image;
    /// either bitmap is converted to bytes for the grid.
    /// </summary>
    public byte[] GenderImage => Withdrawn
        ? EnumToBitmapConverter.ToByteArray(Properties.Resources.Withdrawn)
        : EnumToBitmapConverter.ToByteArray(Competitor.Gender.GetGenderImage());

    public string FullName => Competitor.FullName;

    public int BirthYear => Competitor.BirthYear;

    public int Age => Competitor.Age;

    public string ClubShortName => Competitor.Club.ShortName;

    /// <summary>
    /// Counts only non-withdrawn individual entries whose competitor Id matches, querying the
    /// context each time.
    /// </summary>
    public int EntriesCount
        => context.IndividualEntries.Count(x => x.Competitor.Id == Competitor.Id && !x.Withdrawn);

    public string RegistrationId => Competitor.RegistrationId;

    public bool Withdrawn => Competitor.Withdrawn;

    #endregion


    #region Methods

    public override string ToString() => FullName;

    #endregion
}
