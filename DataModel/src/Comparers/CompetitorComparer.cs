/*
 * Orders competitors by one field fixed at construction through SortType; SortBy is private and
 * get-only, so the choice cannot change later. Numeric fields use CompareTo, and text fields use
 * ordinal comparison, where a null value sorts first.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Comparers
{
    public class CompetitorComparer : IComparer<Competitor>
    {
        public enum SortType
        {
            ById = 10,
            ByFirstName = 20,
            ByLastName = 30,
            ByFullName = 31,
            ByGender = 40,
            ByBirthYear = 50,
            ByRegistration = 60
        }

        SortType SortBy { get; }

        public CompetitorComparer(SortType sortBy)
        {
            SortBy = sortBy;
        }

        public int Compare(Competitor c1, Competitor c2)
        {
            // A null on either side returns 0, so the pair is treated as equal.
            if (c1 == null || c2 == null)
            {
                return 0;
            }

            switch (SortBy)
            {
                case SortType.ById:
                {
                    return c1.Id.CompareTo(c2.Id);
                }
                case SortType.ByFirstName:
                {
                    return string.Compare(c1.FirstName, c2.FirstName, StringComparison.Ordinal);
                }
                case SortType.ByLastName:
                {
                    return string.Compare(c1.LastName, c2.LastName, StringComparison.Ordinal);
                }
                case SortType.ByFullName:
                {
                    // FullName is compared as one ordinal string, not as LastName then FirstName.
                    return string.Compare(c1.FullName, c2.FullName, StringComparison.Ordinal);
                }
                case SortType.ByGender:
                {
                    return c1.Gender.CompareTo(c2.Gender);
                }
                case SortType.ByBirthYear:
                {
                    // Ascending numbers: BirthYear 1990 sorts before 2001.
                    return c1.BirthYear.CompareTo(c2.BirthYear);
                }
                case SortType.ByRegistration:
                {
                    // Registration IDs compare as text, so "100" sorts before "99".
                    return string.Compare(c1.RegistrationId, c2.RegistrationId, StringComparison.Ordinal);
                }
                default:
                {
                    return 0;
                }
            }
        }
    }
}
