/*
 * Holds one deregistration read from an import line, keeping the raw line next to the swimmer,
 * club, event and date fields. ToString formats the name, club, event number and event name for
 * display.
 */
using System;
using DataModel.Stream.Import;

namespace DataModel.Stream;

public class DeregistrationItem
{
    public string OriginalLine { get; set; }
    public string CompetitorRegistrationId { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public int BirthYear { get; set; }
    public string ClubShortName { get; set; }
    public Gender Gender { get; set; }
    public int EventNumber { get; set; }
    public string EventName { get; set; }
    public DateTime Date { get; set; }

    public override string ToString()
    {
        return $"{FirstName} {LastName} ({ClubShortName}) - {EventNumber}) {EventName}";
    }
}
