/*
 * Orders swimming entries for sorting. Each static factory builds a comparer fixed to one
 * SortType. Compare rejects null arguments and then sends each pair to an inline comparison or a
 * private helper chosen by that sort type. The results-style helpers first split entries into
 * groups and return early inside each group before they look at times, points or names. Masters
 * points falls back to the full final-time ordering, and the only state is the sort type set at
 * construction.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Comparers
{
    /// <summary>
    /// Entry sort orders. Unlike the other comparers, a null entry throws instead of comparing
    /// equal.
    /// </summary>
    public class EntryComparer : IComparer<EntryBase>
    {
        /// <summary>
        /// Each member has an explicit value, so an int cast to SortType maps to the same member
        /// even if the members are reordered in source.
        /// </summary>
        public enum SortType
        {
            ById = 10,
            ByEntryTime = 20,
            ByEntryTimeDesc = 21,
            ByFinalTime = 30,
            ByPoints = 40,
            ByHeatLine = 50,
            ByEventNumber = 60,
            ByLine = 70,
            ByMastersPoints = 80,
            /// <summary>
            /// By entry name (the swimmer's or relay's name), ordinal.
            /// </summary>
            AthleteName = 90
        }

        /// <summary>
        /// Every factory call allocates a new comparer. Nothing is cached, but instances hold no
        /// mutable state and can be reused.
        /// </summary>
        static public EntryComparer ById()
        {
            return new EntryComparer(SortType.ById);
        }

        static public EntryComparer ByEntryTime()
        {
            return new EntryComparer(SortType.ByEntryTime);
        }

        static public EntryComparer ByEntryTimeDesc()
        {
            return new EntryComparer(SortType.ByEntryTimeDesc);
        }

        static public EntryComparer ByFinalTime()
        {
            return new EntryComparer(SortType.ByFinalTime);
        }

        static public EntryComparer ByPoints()
        {
            return new EntryComparer(SortType.ByPoints);
        }

        static public EntryComparer ByHeatLine()
        {
            return new EntryComparer(SortType.ByHeatLine);
        }

        static public EntryComparer ByEventNumber()
        {
            return new EntryComparer(SortType.ByEventNumber);
        }

        static public EntryComparer ByLine()
        {
            return new EntryComparer(SortType.ByLine);
        }

        static public EntryComparer ByMastersPoints()
        {
            return new EntryComparer(SortType.ByMastersPoints);
        }

        /// <summary>
        /// Set only by the constructor, so a comparer's order cannot change between calls to
        /// Compare during a sort.
        /// </summary>
        SortType SortBy { get; }

        /// <summary>
        /// Any SortType value is accepted, including an int cast to no named member; such a value
        /// reaches the default branch and makes all non-null entries compare equal.
        /// </summary>
        public EntryComparer(SortType sortBy)
        {
            SortBy = sortBy;
        }

        public int Compare(EntryBase e1, EntryBase e2)
        {
            // The null checks run before the switch, so even the default branch throws on a null
            // entry.
            if (e1 == null)
            {
                throw new ArgumentNullException(nameof(e1));
            }

            if (e2 == null)
            {
                throw new ArgumentNullException(nameof(e2));
            }

            switch (SortBy)
            {
                // Arguments swapped: higher Ids come first.
                case SortType.ById:
                {
                    return e2.Id.CompareTo(e1.Id);
                }
                // ByEntryTimeDesc below reuses this helper with ascending false, which flips only
                // the time comparison; entries without a time stay last either way.
                case SortType.ByEntryTime:
                {
                    return CompareEntryTime(e1, e2, true);
                }
                case SortType.ByFinalTime:
                {
                    return CompareFinalTime(e1, e2);
                }
                // Swapped as well: most points first.
                case SortType.ByPoints:
                {
                    return e2.Points.CompareTo(e1.Points);
                }
                case SortType.ByMastersPoints:
                {
                    return CompareMastersPoints(e1, e2);
                }
                case SortType.ByHeatLine:
                {
                    return CompareByHeatLine(e1, e2);
                }
                case SortType.ByEventNumber:
                {
                    return CompareByEventNumber(e1, e2);
                }
                case SortType.ByLine:
                {
                    return CompareByLine(e1, e2);
                }
                case SortType.ByEntryTimeDesc:
                {
                    return CompareEntryTime(e1, e2, false);
                }
                case SortType.AthleteName:
                {
                    // Ordinal comparison uses character codes, so any uppercase letter sorts
                    // before any lowercase one; "B" comes before "a".
                    return string.CompareOrdinal(e1.EntryName, e2.EntryName);
                }
                default:
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Session number first, then event number within it.
        /// </summary>
        private int CompareByEventNumber(EntryBase e1, EntryBase e2)
        {
            // Uses SessionNumber, while CompareByLine uses Session.Order. For example, session 1
            // event 9 sorts before session 2 event 1.
            if (e1.Event.Session.SessionNumber != e2.Event.Session.SessionNumber)
            {
                return e1.Event.Session.SessionNumber.CompareTo(e2.Event.Session.SessionNumber);
            }

            return e1.Event.EventNumber.CompareTo(e2.Event.EventNumber);
        }

        /// <summary>
        /// Accepted entries first, by heat then lane; unaccepted ones all compare equal and are
        /// never ordered among themselves.
        /// </summary>
        private int CompareByHeatLine(EntryBase e1, EntryBase e2)
        {
            if (e1.IsAccepted && !e2.IsAccepted)
            {
                return -1;
            }

            if (!e1.IsAccepted && e2.IsAccepted)
            {
                return 1;
            }

            if (!e1.IsAccepted && !e2.IsAccepted)
            {
                return 0;
            }

            // Heat is read only once both entries are accepted, so an unaccepted entry's Heat is
            // never touched. For example, heat 1 lane 8 comes before heat 2 lane 1, which comes
            // before heat 2 lane 3.
            if (e1.Heat.HeatNumber > e2.Heat.HeatNumber)
            {
                return 1;
            }

            if (e1.Heat.HeatNumber < e2.Heat.HeatNumber)
            {
                return -1;
            }

            return e1.LineNumber.CompareTo(e2.LineNumber);
        }

        /// <summary>
        /// Groups by lane first, then by event position, then heat.
        /// </summary>
        private int CompareByLine(EntryBase e1, EntryBase e2)
        {
            if (e1.IsAccepted && !e2.IsAccepted)
            {
                return -1;
            }

            if (!e1.IsAccepted && e2.IsAccepted)
            {
                return 1;
            }

            if (!e1.IsAccepted && !e2.IsAccepted)
            {
                return 0;
            }

            // Session and event order packed into one key; session 2, event 5 gives 2005. Assumes
            // event order stays below 1000, or sessions overlap.
            var val1 = (e1.Event.Session.Order * 1000) + e1.Event.Order;
            var val2 = (e2.Event.Session.Order * 1000) + e2.Event.Order;

            // Lane is compared before the event key, so the packed values only matter when lanes
            // are equal. For example, lane 3 with key 1004 sorts before lane 4 with key 1001.
            if (e1.LineNumber != e2.LineNumber)
            {
                return e1.LineNumber.CompareTo(e2.LineNumber);
            }

            if (val1 != val2)
            {
                return val1.CompareTo(val2);
            }

            // Heat breaks ties only when lane, session and event order are all equal.
            return e1.Heat.HeatNumber.CompareTo(e2.Heat.HeatNumber);
        }

        /// <summary>
        /// Zero entry time means no time and always sorts last in both directions; ties fall back
        /// to ordinal entry name.
        /// </summary>
        private int CompareEntryTime(EntryBase e1, EntryBase e2, bool ascending)
        {
            int x;

            // Two entries without a time return 0 here, before the name tie-break, so they keep no
            // name order among themselves. Zero against 65.2 gives 1, which places the untimed
            // entry last.
            if (e1.EntryTime.Time == 0M)
            {
                if (e2.EntryTime.Time == 0M)
                {
                    return 0;
                }
            }

            if (e1.EntryTime.Time == 0M)
            {
                return 1;
            }

            if (e2.EntryTime.Time == 0M)
            {
                return -1;
            }

            // The descending branch swaps operands, so 70.1 comes before 65.2. The name tie-break
            // below stays ascending in both directions.
            x = !ascending ? e2.EntryTime.Time.CompareTo(e1.EntryTime.Time) : e1.EntryTime.Time.CompareTo(e2.EntryTime.Time);
            if (x != 0)
            {
                return x;
            }

            x = string.CompareOrdinal(e1.EntryName, e2.EntryName);
            return x;
        }

        /// <summary>
        /// Order: finished before unfinished, then disqualified last, out-of-competition after the
        /// valid times, zero time last, ties by sub-position then name.
        /// </summary>
        private int CompareFinalTime(EntryBase e1, EntryBase e2)
        {
            // Each stage returns 0 for a pair in the same excluded group, so unfinished pairs and
            // disqualified pairs get no time or name order. A disqualified entry that has finished
            // still sorts before an unfinished one, because that check runs first.
            if (!e1.HasFinished && !e2.HasFinished)
            {
                return 0;
            }
            if (!e1.HasFinished)
            {
                return 1;
            }
            if (!e2.HasFinished)
            {
                return -1;
            }

            if (e1.IsDisqualified && e2.IsDisqualified)
            {
                return 0;
            }
            if (e1.IsDisqualified)
            {
                return 1;
            }
            if (e2.IsDisqualified)
            {
                return -1;
            }

            if (e1.OutOfCompetition && e2.OutOfCompetition)
            {
                // Out-of-competition entries still rank by time among themselves.
                return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
            }

            if (e1.OutOfCompetition)
            {
                return 1;
            }

            if (e2.OutOfCompetition)
            {
                return -1;
            }

            // A finished entry with zero time sorts after every timed one.
            if (e1.FinalTime.Time == 0M)
            {
                return e2.FinalTime.Time == 0M ? 0 : 1;
            }

            if (e2.FinalTime.Time == 0M)
            {
                return -1;
            }

            if (e1.FinalTime.Time == e2.FinalTime.Time)
            {
                // On equal times, the lower SubPosition comes first, and entry name is used only
                // when SubPosition also ties.
                var val = e1.SubPosition.CompareTo(e2.SubPosition);
                if (val == 0)
                {
                    return string.CompareOrdinal(e1.EntryName, e2.EntryName);
                }

                return val;
            }

            return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
        }

        /// <summary>
        /// Same grouping as final time, but valid entries rank by most masters points, falling back
        /// to final time on equal points.
        /// </summary>
        private int CompareMastersPoints(EntryBase e1, EntryBase e2)
        {
            if (!e1.HasFinished && !e2.HasFinished)
            {
                return 0;
            }
            if (!e1.HasFinished)
            {
                return 1;
            }
            if (!e2.HasFinished)
            {
                return -1;
            }

            if (e1.IsDisqualified && e2.IsDisqualified)
            {
                return 0;
            }
            if (e1.IsDisqualified)
            {
                return 1;
            }
            if (e2.IsDisqualified)
            {
                return -1;
            }

            if (e1.OutOfCompetition && e2.OutOfCompetition)
            {
                return e1.FinalTime.Time.CompareTo(e2.FinalTime.Time);
            }

            if (e1.OutOfCompetition)
            {
                return 1;
            }

            if (e2.OutOfCompetition)
            {
                return -1;
            }

            // Operands are swapped so that more points rank first: 500 against 420 returns
            // negative. Equal points go to CompareFinalTime, which repeats the group checks. Those
            // checks pass again here, so it ends in time, sub-position and then name.
            if (!e2.MastersPoints.Equals(e1.MastersPoints))
            {
                return e2.MastersPoints.CompareTo(e1.MastersPoints);
            }

            return CompareFinalTime(e1, e2);
        }
    }
}
