/*
 * Wraps a Club for the entries grid, passing through its name fields and adding a live count of
 * its active competitors and its formatted entry fee.
 */
using DataModel;
using DataModel.Extensions;

using SwimMeetManager.Core;

using System;

namespace SwimMeetManager.ViewModels.Entries;

public class ClubViewModel
{

    #region Fields

    private readonly DataContext context;

    #endregion


    #region Constructors

    public ClubViewModel(Club club)
    {
        Club = club ?? throw new ArgumentNullException(nameof(club));
        context = Repository.Resolve<DataContext>();
    }

    #endregion


    #region Properties

    public Club Club { get; }


    public string ShortName => Club.ShortName;

    public string Name => Club.Name;

    public string Country => Club.Country;

    public string Region => Club.Region;

    /// <summary>
    /// Queries the data context on every read and counts competitors whose club Id matches and who
    /// have not withdrawn.
    /// </summary>
    public int CompetitorsCount
        => context.Competitors.Count(x => x.Club.Id == Club.Id && !x.Withdrawn);

    /// <summary>
    /// Formats the entry fee with the Kč currency label.
    /// </summary>
    public string Fee => Club.EntryFee.FormatCurrency("Kč");

    #endregion


    #region Methods

    public override string ToString() => ShortName;

    #endregion
}
