/*
 * Orders results for ranking, by masters points when the sort is MastersPoints and by final time
 * otherwise. Both orders place regular finishers first, then out-of-competition finishers ranked
 * among themselves by time, then disqualified entries, then entries that have not finished;
 * entries in the same group with no further rule compare as equal.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DataModel.Comparers;

namespace DataModel;

public class ResultComparison : IComparer<Result>
{
    private readonly ResultsSort sort;

    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public ResultComparison(ResultsSort sort)
    {
        this.sort = sort;
    }

    public int Compare(Result r1, Result r2)
    {
        if (this.sort == ResultsSort.MastersPoints)
        {
            return this.CompareMastersPoints(r1, r2);
        }
        return this.CompareFinalTime(r1, r2);
    }

    private int CompareMastersPoints(Result r1, Result r2)
    {
        var e1 = r1.Entry;
        var e2 = r2.Entry;
        if (!e1.HasFinished && !e2.HasFinished)
            return 0;
        if (!e1.HasFinished)
            return 1;
        if (!e2.HasFinished)
            return -1;
        if (e1.IsDisqualified &&
            e2.IsDisqualified)
            return 0;
        if (e1.IsDisqualified)
            return 1;
        if (e2.IsDisqualified)
            return -1;
        if (e1.OutOfCompetition &&
            e2.OutOfCompetition)
            return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
        if (e1.OutOfCompetition)
            return 1;
        if (e2.OutOfCompetition)
            return -1;
        // Higher points rank first because e2 is compared to e1; equal points fall back to the
        // final-time rules, e.g. two entries with 850 points go by time.
        if (!e2.MastersPoints.Equals(e1.MastersPoints))
            return e2.MastersPoints.CompareTo(e1.MastersPoints);
        return this.CompareFinalTime(r1, r2);
    }

    private int CompareFinalTime(Result r1, Result r2)
    {
        var e1 = r1.Entry;
        var e2 = r2.Entry;
        if (!e1.HasFinished && !e2.HasFinished)
            return 0;
        if (!e1.HasFinished)
            return 1;
        if (!e2.HasFinished)
            return -1;
        if (e1.IsDisqualified &&
            e2.IsDisqualified)
            return 0;
        if (e1.IsDisqualified)
            return 1;
        if (e2.IsDisqualified)
            return -1;
        if (e1.OutOfCompetition && e2.OutOfCompetition)
        {
            return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
        }
        if (e1.OutOfCompetition)
            return 1;
        if (e2.OutOfCompetition)
            return -1;
        // A zero final time counts as no time and goes behind any timed entry.
        if (e1.FinalTime.Time == 0)
            return 1;
        if (e2.FinalTime.Time == 0)
            return -1;
        //compare on times
        if (e1.FinalTime.Time == e2.FinalTime.Time)
        {
            // Equal times are split by SubPosition and then by ordinal entry name, so the order is
            // fixed, e.g. equal times with SubPosition 1 and 2 put the 1 first.
            var result = e1.SubPosition.CompareTo(e2.SubPosition);
            return result == 0
                ? string.CompareOrdinal(e1.EntryName, e2.EntryName)
                : result;
        }
        // Otherwise the lower time ranks first, e.g. 6050 before 6120.
        return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
    }
}
