/*
 * Display wrapper over a relay entry, with text for times, heat and lane, team members and the
 * out-of-competition flag.
 */
using DataModel;
using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Entries;

public class RelayViewModel
{
    public EntryRelay Relay { get; }
    public RelayViewModel(EntryRelay relay)
    {
        Relay = relay;
    }

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(EnumToBitmapConverter.GetGenderImage(Relay.Gender));
    public string Name => Relay.Name;
    public long EventId => Relay.Event.Id;
    public string ClubShortName => Relay.Club.ShortName;
    public string EntryTime => Relay.EntryTime.ToString();    
    public string FinalTime => Relay.FinalTime.ToString();
    /// <summary>
    /// Heat and lane appear only for accepted relays, as heat text and lane, for example "2/4".
    /// Otherwise this shows "-".
    /// </summary>
    public string HeatLane => Relay.IsAccepted ? $"{Relay.Heat.HeatNumberText}/{Relay.LineNumber}" : "-";   
    public string Competitors
    {
        get
        {
            // If every member belongs to the relay's own club, the lines give name and birth year.
            // Otherwise each line also gives that member's club short name. The lines are joined
            // with CRLF.
            if (Relay.Competitors.All(x => x.Club == Relay.Club))
                return string.Join("\r\n", Relay.Competitors.Select(c => $"{c.FullName} ({c.BirthYear})"));
            else
                return string.Join("\r\n", Relay.Competitors.Select(c => $"{c.FullName} - {c.Club.ShortName} ({c.BirthYear})"));
        }
    }   
    public string OutOfCompetition => Relay.OutOfCompetition ? "MS" : "";
}
