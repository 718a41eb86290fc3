/*
 * Entry of a relay team: a named team with its own Club and an array of Competitors whose genders,
 * ages and birth years decide the relay's gender and which categories and years it fits. It also
 * splits the relay's recorded split times into per-swimmer leg times. FINA points use the relay's
 * derived gender, while Masters points are always 0 for relays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DataModel.Extensions;

using SwimMeetManager.Core;

namespace DataModel;

/// <summary>
/// Entry of a team
/// </summary>
public class EntryRelay : EntryBase
{
    /// <summary>
    /// Relay name field, used when generating pdf
    /// </summary>
    public override string EntryName
    {
        get
        {
            return Name;
        }
    }

    /// <summary>
    /// Relay name eg. AC Brno 1
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Name of the relay's team
    /// </summary>
    public override Club Club { get; set; }

    /// <summary>
    /// Array position is taken as the leg number by GetCompetitorSplits.
    /// </summary>
    public Competitor[] Competitors { get; set; }

    public override int Points
    {
        get
        {
            if (FinalTime.Time > 0m && !IsDisqualified)
            {
                FinaEventPoints p = Settings.Value.FinaPoints.GetPoints(Event, Gender, Context.Value.Competition.PoolLength);
                if (p != null)
                {
                    return p.GetPoints(FinalTime);
                }
            }

            return 0;
        }
    }

    public override Gender Gender
    {
        get
        {
            // Mix unless every swimmer has the same gender; with an empty array the first All is
            // vacuously true, so the result is Male.
            Gender gender = Gender.Mix;
            if (Competitors.All(c => c.Gender == Gender.Male))
            {
                gender = Gender.Male;
            }
            else if (Competitors.All(c => c.Gender == Gender.Female))
            {
                gender = Gender.Female;
            }

            return gender;
        }
    }

    public override double MastersPoints
    {
        get { return 0d; }
    }

    public override string MastersPointsValue
    {
        get { return "-"; }
    }

    internal EntryRelay(long id, TimePeriod entryTime, Event evt, bool outOfCompetition, string name, Club club, Competitor[] competitors) : base(id, entryTime, evt, outOfCompetition)
    {
        Name = name;
        Club = club;
        Competitors = competitors;
    }

    public EntryRelay(TimePeriod entryTime, Event evt, bool outOfCompetition, string name, Club club, Competitor[] competitors) : base(entryTime, evt, outOfCompetition)
    {
        Name = name;
        Club = club;
        Competitors = competitors;
    }

    public EntryRelay() : base(default(TimePeriod), null, false)
    {
        Competitors = new Competitor[0];
    }

    public override bool MatchCategory(params Category[] categories)
    {
        if (categories == null || categories.Length == 0)
        {
            return true;
        }

        // First pass: categories with an age limit and the default relay type compare the sum of
        // ages. Swimmers aged 30, 35, 40 and 45 total 150 and fit a 120 to 159 category, provided
        // the gender is Mix or shared by all swimmers.
        var sumAge = Competitors.Sum(x => x.Age);
        var relayCategories = categories.Where(x => x.UseAgeLimit() && x.RelayCategory == RelayCategoryType.Default);
        foreach (var category in relayCategories)
        {
            if ((category.Gender == Gender.Mix || Competitors.All(x => x.Gender == category.Gender))
                && category.TotalAgeFrom <= sumAge && category.TotalAgeTo >= sumAge)
            {
                return true;
            }
        }

        // MaxBy and MinBy return null on an empty array, which the null checks below cover; the
        // next two passes let the oldest or the youngest swimmer alone decide the category.
        var oldestCompetitor = Competitors.MaxBy(x => x.Age);
        var youngestCompetitor = Competitors.MinBy(x => x.Age);

        foreach (var category in categories.Where(x => x.RelayCategory == RelayCategoryType.ByOldestCompetitor))
        {
            if (oldestCompetitor != null
                && (category.Gender == Gender.Mix || Competitors.All(x => x.Gender == category.Gender))
                && oldestCompetitor.CanEntry(category))
            {
                return true;
            }
        }

        foreach (var category in categories.Where(x => x.RelayCategory == RelayCategoryType.ByYoungestCompetitor))
        {
            if (youngestCompetitor != null
                && (category.Gender == Gender.Mix || Competitors.All(x => x.Gender == category.Gender))
                && youngestCompetitor.CanEntry(category))
            {
                return true;
            }
        }

        // Fallback when no pass matched: every swimmer must fit the categories individually.
        return Competitors.All(com => com.CanEntry(categories));
    }

    public override bool MatchYear(string region, params int[] years)
    {
        // Every swimmer's birth year must be in the list; unlike the individual entry, the region
        // comparison here is case-sensitive.
        return Competitors.All(com => years.Contains(com.BirthYear))
            && (string.IsNullOrEmpty(region) || string.IsNullOrEmpty(Club.Region) || region.Equals(Club.Region));
    }

    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Získá kategorie do kterých závodník vyhovuje
    /// </summary>
    /// <returns></returns>
    public Category[] GetCategory()
    {
        return Event.Categories.Where(x => MatchCategory(x)).ToArray();
    }

    public List<TimePeriod> GetCompetitorSplits(Competitor competitor)
    {
        int splitLength = Event.GetSplitLength();
        int index = Competitors.ToList().IndexOf(competitor);
        // Integer division: a 400 m relay with 4 swimmers and 50 m splits gives 400 / 200 = 2
        // sections each. Swimmer index 2 then starts at 2 * 2 * 50 = 200 and gets the legs 200–250
        // and 250–300.
        int sectionsPerCompetitor = Event.Distance.Length / (Competitors.Length * splitLength);
        int firstSplit = index * sectionsPerCompetitor * splitLength;
        var splits = new List<TimePeriod>();
        // A swimmer who is not in the team has index -1 and gets an empty list.
        if (index < 0)
        {
            return splits;
        }

        for (int sectionId = 1; sectionId <= sectionsPerCompetitor; sectionId++)
        {
            int secondSplit = firstSplit + sectionId * splitLength;
            TimePeriod time = GetRelaySplit(secondSplit - splitLength, secondSplit);
            splits.Add(time);
        }

        return splits;
    }

    public TimePeriod GetRelaySplit(int firstSplit, int currentSplit)
    {
        // Distance 0 is the start and is taken as an empty Split; the full event length is taken
        // from FinalTime instead of SplitTimes.
        Split firstSplitTime = firstSplit == 0 ? new Split() : SplitTimes[firstSplit];
        Split secondSplitTime = currentSplit == Event.Distance.Length ? new Split(currentSplit, FinalTime) : SplitTimes[currentSplit];
        // A missing split at either end yields an empty TimePeriod rather than a wrong difference.
        if (firstSplitTime == null || secondSplitTime == null)
        {
            return new TimePeriod();
        }

        // Leg time is the later cumulative time minus the earlier one, so 191.2 − 160.5 = 30.7.
        return new TimePeriod(secondSplitTime.Time.Time - firstSplitTime.Time.Time);
    }
}
