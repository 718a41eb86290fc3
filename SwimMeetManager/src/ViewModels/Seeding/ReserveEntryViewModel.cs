/*
 * Row for an entry on the seeding reserve list. It holds the position text given by the caller and
 * shows the entry's gender image, name, club, birth year and entry time.
 */
using DataModel;

using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Seeding;

public class ReserveEntryViewModel
{

    #region Constructors

    public ReserveEntryViewModel(EntryBase entry, string position)
    {
        Entry = entry;
        Position = position;
    }

    #endregion


    #region Properties

    public EntryBase Entry { get; }

    public string Position { get; }

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(Entry.Gender.GetGenderImage());

    public string Name => Entry.EntryName;

    public string ClubShortName => Entry.Club.ShortName;

    /// <summary>
    /// Only individual entries have a competitor birth year; relay entries show an empty string.
    /// </summary>
    public string BirthYear
    {
        get
        {
            if (Entry is EntryIndividual entry)
            {
                return entry.Competitor.BirthYear.ToString();
            }

            return string.Empty;
        }
    }

    public string EntryTime => Entry.EntryTime.ToString();

    #endregion
}
