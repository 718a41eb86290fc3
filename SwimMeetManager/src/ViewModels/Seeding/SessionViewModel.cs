/*
 * Session filter option for seeding; a null session is the "all" option, with label "Vše" and both
 * Order and Id equal to 0.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Seeding;

public class SessionViewModel
{

    #region Constructors

    public SessionViewModel(Session session)
    {
        Session = session;
    }

    #endregion


    #region Properties

    public Session Session { get; }

    public int Order => Session?.Order ?? 0;

    public long Id => Session?.Id ?? 0;

    public string Name => Session?.Name ?? "Vše";

    #endregion


    #region Methods

    public override string ToString() => Name;

    #endregion
}
