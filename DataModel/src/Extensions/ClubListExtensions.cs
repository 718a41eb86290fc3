/*
 * Sorts clubs by short name in ascending order without changing the list.
 */
namespace DataModel.Extensions;

public static class ClubListExtensions
{
    public static IEnumerable<Club> OrderByShortName(this IList<Club> clubs)
    {
        return clubs.OrderBy(x => x.ShortName);
    }
}
