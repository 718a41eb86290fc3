/*
 * Orders clubs by one field chosen through SortType, for use wherever an IComparer<Club> is
 * accepted, such as List.Sort. Because ClubSortType has a public setter, one instance can switch
 * to another field between sorts. Id uses CompareTo, and text fields compare ordinally by
 * character code, so "ABC" sorts before "abc" and a null field sorts before any non-null one.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Comparers
{
    public class ClubComparison : IComparer<Club>
    {
        public enum SortType
        {
            ById = 10,
            ByShortName = 20,
            ByName = 30,
            ByAddress = 40,
            ByPhone = 50,
            ByEmail = 60,
            ByWebUrl = 70
        }

        public ClubComparison(SortType sortType)
        {
            ClubSortType = sortType;
        }

        public SortType ClubSortType { get; set; }

        public int Compare(Club c1, Club c2)
        {
            // If either club is null, the pair counts as equal, so nulls are not pushed to either
            // end.
            if (c1 == null || c2 == null)
            {
                return 0;
            }
            switch (ClubSortType)
            {
                case SortType.ById:
                {
                    return c1.Id.CompareTo(c2.Id);
                }
                case SortType.ByShortName:
                {
                    return string.Compare(c1.ShortName, c2.ShortName, StringComparison.Ordinal);
                }
                case SortType.ByName:
                {
                    return string.Compare(c1.Name, c2.Name, StringComparison.Ordinal);
                }
                case SortType.ByAddress:
                {
                    return string.Compare(c1.Address, c2.Address, StringComparison.Ordinal);
                }
                case SortType.ByPhone:
                {
                    return string.Compare(c1.Phone, c2.Phone, StringComparison.Ordinal);
                }
                case SortType.ByEmail:
                {
                    return string.Compare(c1.Email, c2.Email, StringComparison.Ordinal);
                }
                case SortType.ByWebUrl:
                {
                    return string.Compare(c1.WebUrl, c2.WebUrl, StringComparison.Ordinal);
                }
                // A SortType value cast from an integer that matches no member makes every pair
                // compare equal.
                default:
                {
                    return 0;
                }
            }
        }
    }
}
