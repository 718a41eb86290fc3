/*
 * Entry of one swimmer in one event. Gender, club and display name all come from the attached
 * Competitor, and points are computed from the final time through the FINA tables in settings or
 * through the Masters calculator, using the pool length of the current competition.
 */
using DataModel.Extensions;

using SwimMeetManager.Core;

using System;
using System.Linq;

namespace DataModel;

/// <summary>
/// Individual entry in competition
/// </summary>
public class EntryIndividual : EntryBase
{
    public Competitor Competitor { get; set; }

    public override int Points
    {
        get
        {
            if (FinalTime.Time > 0m && !IsDisqualified)
            {
                // Looks up the table for this event, the swimmer's gender and the pool length;
                // when no table is found the entry gets 0 points.
                FinaEventPoints p = Settings.Value.FinaPoints.GetPoints(Event, Competitor.Gender, Context.Value.Competition.PoolLength);
                if (p != null)
                {
                    return p.GetPoints(FinalTime);
                }
            }

            return 0;
        }
    }

    public override double MastersPoints
    {
        get
        {
            if (FinalTime.Time > 0m && !IsDisqualified)
            {
                var calc = new MastersPointsCalculator(Event, Competitor, FinalTime, Settings.Value.App.MastersPoints, Context.Value.Competition.PoolLength);
                return calc.Points;
            }

            return 0d;
        }
    }

    public override string MastersPointsValue
    {
        get
        {
            if (FinalTime.Time > 0m && !IsDisqualified)
            {
                // Two decimals, so 512.3456 becomes 512.35 with the current culture's separator;
                // disqualified or unfinished entries show a dash.
                return string.Format("{0:F2}", MastersPoints);
            }

            return "-";
        }
    }

    public override Gender Gender
    {
        get
        {
            return Competitor.Gender;
        }
    }

    public override Club Club
    {
        get
        {
            return Competitor.Club;
        }
        // Assignments are ignored; the club always follows Competitor.Club.
        set
        {
        }
    }

    public override string EntryName
    {
        get
        {
            return Competitor.FullName;
        }
    }

    internal EntryIndividual(long id, TimePeriod entryTime, Event evt, bool outOfCompetition, Competitor competitor) : base(id, entryTime, evt, outOfCompetition)
    {
        Competitor = competitor;
    }

    public EntryIndividual(TimePeriod entryTime, Event evt, bool outOfCompetition, Competitor competitor) : base(entryTime, evt, outOfCompetition)
    {
        Competitor = competitor;
    }

    public EntryIndividual() : base(new TimePeriod(0m), null, false)
    {

    }

    /// <summary>
    /// No categories means no restriction, so the entry matches.
    /// </summary>
    public override bool MatchCategory(params Category[] categories)
    {
        if (categories == null || categories.Length == 0)
        {
            return true;
        }

        return Competitor.CanEntry(categories);
    }

    public override bool MatchYear(string region, params int[] years)
    {
        // The birth year must be in the list, and the region test passes when either side has no
        // region or both match ignoring case, so "jm" and "JM" match.
        return years.Contains(Competitor.BirthYear)
            && (string.IsNullOrEmpty(region) || string.IsNullOrEmpty(Competitor.Club.Region)
                 || region.Equals(Competitor.Club.Region, StringComparison.OrdinalIgnoreCase));
    }

    public override string ToString()
    {
        return string.Format("{0} - {1}", Competitor.FullName, Event);
    }
}
