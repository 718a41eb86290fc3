/*
 * Presents one record for a records table under the given records-list name, formatting the
 * holder's name differently for relays and individuals.
 */
using DataModel;


namespace SwimMeetManager.ViewModels.Results;

public class RecordViewModel
{

    #region Constructors

    public RecordViewModel(string recordsName, Record record, bool isRelay)
    {
        RecordsName = recordsName;
        Record = record;
        IsRelay = isRelay;
    }

    #endregion


    #region Properties

    public Record Record { get; }

    public bool IsRelay { get; }

    public string RecordsName { get; }

    /// <summary>
    /// For relays, LastName holds the comma-separated swimmers, so each name goes on its own line;
    /// individuals show last name then first name.
    /// </summary>
    public string FullName => IsRelay ? Record.LastName.Replace(", ", Environment.NewLine) : Record.LastName + " " + Record.FirstName;

    /// <summary>
    /// Zero or negative birth years, used when none is known, show as blank.
    /// </summary>
    public string BirthYear => Record.BirthYear <= 0 ? "" : Record.BirthYear.ToString();

    public string Club => Record.Club;

    public string SwimTime => Record.Time.ToString();

    public string Place => Record.Place;

    public string SwimYear => Record.Year.ToString();
    #endregion
}
