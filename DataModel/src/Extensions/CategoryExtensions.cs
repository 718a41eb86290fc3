/*
 * Decides whether a competitor may enter a category. Gender and region are checked first, then
 * either an age range or a birth-year range applies, depending on whether TotalAgeTo is positive.
 */
namespace DataModel.Extensions;

public static class CategoryExtensions
{
    public static bool UseAgeLimit(this Category category)
    {
        return category.TotalAgeTo > 0;
    }

    public static bool UseBornLimit(this Category category)
    {
        // Birth-year limits apply exactly when no age limit is set, so the two modes never
        // overlap.
        return !UseAgeLimit(category);
    }

    public static bool CanEntry(this Category category, Competitor competitor)
    {
        var sameGender = category.Gender == Gender.Mix || category.Gender == competitor.Gender;
        // Region only excludes a competitor who has a club when both regions are non-empty and
        // differ, compared ignoring case.
        var sameRegion = competitor.Club == null || string.IsNullOrEmpty(category.Region) ||
            string.IsNullOrEmpty(competitor.Club.Region) || category.Region.Equals(competitor.Club.Region, StringComparison.OrdinalIgnoreCase);

        if (!sameGender || !sameRegion)
        {
            return false;
        }

        if (category.UseAgeLimit())
        {
            var competitorAge = competitor.Age;
            // Both bounds are inclusive: with TotalAgeFrom 10 and TotalAgeTo 12, ages 10, 11 and
            // 12 pass.
            return competitorAge >= category.TotalAgeFrom && competitorAge <= category.TotalAgeTo;
        }
        else if (category.UseBornLimit())
        {
            var competitorYear = competitor.BirthYear;
            return (competitorYear >= category.BornSince) && (competitorYear <= category.BornTo);
        }

        return false;
    }
}
