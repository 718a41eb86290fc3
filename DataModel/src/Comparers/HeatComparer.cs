/*
 * Orders heats by Id, Name or HeatNumber, chosen once at construction through SortType. Name
 * compares ordinally by character code, so "Heat 10" sorts before "Heat 2"; HeatNumber compares
 * numerically and puts 2 before 10.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Comparers
{
    public class HeatComparer : IComparer<Heat>
    {
        public enum SortType
        {
            ById = 10,
            ByHeatName = 20,
            ByHeatNumber = 30
        }

        SortType SortBy { get; }

        public HeatComparer(SortType sortBy)
        {
            SortBy = sortBy;
        }

        public int Compare(Heat h1, Heat h2)
        {
            // A null on either side returns 0, so the pair counts as equal.
            if (h1 == null || h2 == null)
            {
                return 0;
            }

            switch (SortBy)
            {
                case SortType.ById:
                {
                    return h1.Id.CompareTo(h2.Id);
                }
                case SortType.ByHeatName:
                {
                    return string.Compare(h1.Name, h2.Name, StringComparison.Ordinal);
                }
                case SortType.ByHeatNumber:
                {
                    return h1.HeatNumber.CompareTo(h2.HeatNumber);
                }
                // An undefined SortType value makes every pair compare equal.
                default:
                {
                    return 0;
                }
            }
        }
    }
}
