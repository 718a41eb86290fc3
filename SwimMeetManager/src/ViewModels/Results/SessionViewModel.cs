/*
 * Session filter option for results; a null session is the "all" option, with order -1 and the
 * label "Vše".
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Results;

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

    public int Order => Session?.Order ?? -1;

    public string Name => Session?.Name ?? "Vše";

    #endregion


    #region Methods

    public override string ToString() => Name;

    #endregion
}
