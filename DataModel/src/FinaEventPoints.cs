/*
 * Stores a base time for each event (distance, stroke, pool length, gender) and converts between
 * swim times and points with a cubic formula. FinaPoints is a named table of these entries.
 * Lookups match on distance name, stroke short name, pool length and gender, and return null when
 * nothing matches. Add throws ItemExistException for an event already present, while AddRange
 * appends without that check. A lookup that finds more than one match throws
 * MultipleItemException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel
{
    public class FinaEventPoints
    {
        public FinaEventPoints(Distance distance, Stroke stroke, int poolLength, Gender gender, int exponent, TimePeriod baseTime)
        {
            Distance = distance;
            Stroke = stroke;
            PoolLength = poolLength;
            Gender = gender;
            Exponent = exponent;
            BaseTime = baseTime;
        }

        public Distance Distance { get; }

        public Stroke Stroke { get; }

        public int PoolLength { get; }

        public Gender Gender { get; }

        public int Exponent { get; set; }

        public TimePeriod BaseTime { get; set; }

        public int GetPoints(TimePeriod time)
        {
            // A zero time scores 0, which also avoids dividing by zero below.
            if (time.Time == decimal.Zero) { return 0; }

            // A non-positive Exponent counts as 1. The value multiplies the result; the power
            // itself is fixed at 3.
            int exp = Exponent <= 0 ? 1 : Exponent;
            // Points are 1000 × (base / time)³ × exp, floored. For example, base 50.00 s, time
            // 55.00 s and exp 1 give 1000 × 0.7513 = 751.3, so 751 points.
            decimal points = (decimal)(1000.0 * Math.Pow((double)(BaseTime.Time / time.Time), 3.0) * exp);
            // Values above int.MaxValue, which come from very short times, return 0 instead of
            // overflowing the cast.
            if (points > int.MaxValue) { return 0; }
            else return (int)Math.Floor(points);
        }

        public TimePeriod GetTime(int points)
        {
            int exp = Exponent <= 0 ? 1 : Exponent;
            // Inverse of GetPoints: time = base × cube root of (1000 × exp / points). For example,
            // base 50.00 s and 751 points give 50 × 1.100 ≈ 55.0 s.
            decimal time = (decimal)(Math.Pow(1000 * exp, 1f / 3f) * (double)BaseTime.Time / Math.Pow(points, 1f / 3f));
            return new TimePeriod(time);
        }

        public override string ToString() =>
            $"{Distance.Name} {Stroke.Name} {Gender.GetName(true)} ({PoolLength}m) - {BaseTime}";
    }

    public class FinaPoints
    {
        /// <summary>
        /// Backing list kept in insertion order; it is private, so changes go through Add,
        /// AddRange, Remove and Clear.
        /// </summary>
        private List<FinaEventPoints> FinaEventPoints { get; } = new List<FinaEventPoints>();

        public string Name { get; set; }

        public int Count => FinaEventPoints.Count;

        /// <summary>
        /// Distance and stroke come from the event; gender and pool length come from the caller.
        /// </summary>
        public FinaEventPoints GetPoints(Event evt, Gender gender, int poolLength)
        {
            return GetItem(evt.Distance, evt.Stroke, poolLength, gender);
        }

        public FinaEventPoints GetPoints(Distance distance, Stroke stroke, int poolLength, Gender gender)
        {
            return GetItem(distance, stroke, poolLength, gender);
        }

        public void Add(FinaEventPoints finaEventPoints)
        {
            // A duplicate here means Equals on the Distance and Stroke objects plus the same pool
            // length and gender.
            if (!FinaEventPoints.Any(e => Equals(e.Distance, finaEventPoints.Distance) && Equals(e.Stroke, finaEventPoints.Stroke)
                && e.PoolLength == finaEventPoints.PoolLength && e.Gender == finaEventPoints.Gender))
            {
                FinaEventPoints.Add(finaEventPoints);
            }
            else throw new ItemExistException("Bodové výkony pro {0}m {1} {2} již existují",
                finaEventPoints.Distance.Length, finaEventPoints.Stroke.Name, finaEventPoints.Gender.GetName(true));
        }

        /// <summary>
        /// Appends without the duplicate check that Add performs.
        /// </summary>
        public void AddRange(IEnumerable<FinaEventPoints> finaEventPoints)
        {
            FinaEventPoints.AddRange(finaEventPoints);
        }

        public void Remove(FinaEventPoints finaEventPoints)
        {
            FinaEventPoints.Remove(finaEventPoints);
        }

        public void Clear()
        {
            // Removes the first item, through Remove, until the list is empty.
            while (Count > 0)
            {
                Remove(FinaEventPoints[0]);
            }
        }

        /// <summary>
        /// Vrací názvem tabulky FINA bodů.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Vrací bodové hodnoty pro zadanou disciplínu.
        /// </summary>
        private FinaEventPoints GetItem(Distance distance, Stroke stroke, int poolLength, Gender gender)
        {
            // Matches on Distance.Name and Stroke.ShortName rather than on object equality, so
            // separate instances with the same names still find the entry.
            var list = FinaEventPoints.Where(e => e.Distance.Name == distance.Name
                && e.Stroke.ShortName == stroke.ShortName
                && e.PoolLength == poolLength
                && e.Gender == gender)
                .ToList();

            // Several matches are treated as an error rather than picking one; zero matches fall
            // through to FirstOrDefault, which returns null.
            if (list.Count > 1)
            {
                throw new MultipleItemException("Nalezeny duplicitní bodové výkony pro {0}m {1} {2}",
                    distance.Length, stroke.Name, gender.GetName(true));
            }

            return list.FirstOrDefault();
        }
    }
}
