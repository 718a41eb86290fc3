/*
 * Collects the non-empty Region values of all clubs and categories into one list without
 * duplicates, sorted with the default string ordering.
 */
namespace DataModel.Services
{
    using System.Collections.Generic;
    using System.Linq;

    public static class RegionHelper
    {
        public static List<string> GetRegions(DataContext context)
        {
            var regions = context.Clubs.Where(cl => !string.IsNullOrEmpty(cl.Region)).Select(c => c.Region).ToList();
            regions.AddRange(context.Categories.Where(cat => !string.IsNullOrEmpty(cat.Region)).Select(c => c.Region));
            return regions.Distinct().OrderBy(x => x).ToList();
        }
    }
}
