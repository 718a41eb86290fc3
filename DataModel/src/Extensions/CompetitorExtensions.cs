/*
 * Derives a competitor's entries, acceptance, eligibility and best results from the individual
 * entries in a lazily held data context. It can also withdraw a competitor together with all of
 * their entries. Every query rebuilds the entry list by matching the competitor's Id.
 */
namespace DataModel.Extensions;

public static class CompetitorExtensions
{
    private static SwimMeetManager.Core.Data.Lazy<DataContext> LazyContext { get; } = new SwimMeetManager.Core.Data.Lazy<DataContext>();

    public static bool IsAccepted(this Competitor competitor)
    {
        // A competitor counts as accepted if any one individual entry is accepted, so with no
        // entries the result is false.
        return competitor.GetEntries().Any(e => e.IsAccepted);
    }

    public static List<EntryIndividual> GetEntries(this Competitor competitor)
    {
        return LazyContext.Value.IndividualEntries.Where(e => e.Competitor.Id == competitor.Id).ToList();
    }

    public static bool CanEntry(this Competitor competitor, params Category[] categories)
    {
        // Giving no categories means no restriction; otherwise one matching category is enough.
        if ((categories == null) || (categories.Length == 0))
        {
            return true;
        }

        foreach (var category in categories)
        {
            if (category.CanEntry(competitor))
            {
                return true;
            }
        }

        return false;
    }

    public static List<EntryIndividual> GetBestResults(this Competitor competitor)
    {
        return competitor.GetBestResults(0);
    }

    public static List<EntryIndividual> GetBestResults(this Competitor competitor, int limit)
    {
        var results = competitor.GetEntries();
        // Entries are put in points order before filtering, so a positive limit keeps the first
        // ones in that order. Unfinished and disqualified entries are dropped, and a limit of zero
        // or less keeps all of them.
        results.Sort(new Comparers.EntryComparer(Comparers.EntryComparer.SortType.ByPoints));

        if (limit > 0)
        {
            return results.Where(e => e.HasFinished && !e.IsDisqualified).Take(limit).ToList();
        }

        return results.Where(e => e.HasFinished && !e.IsDisqualified).ToList();
    }

    public static void Withdraw(this Competitor competitor)
    {
        foreach (var entry in competitor.GetEntries())
        {
            // Each entry is withdrawn before the competitor's own flag is set.
            entry.Withdraw();
        }

        competitor.Withdrawn = true;
    }

    public static bool HasEntry(this Competitor competitor, long eventId)
    {
        return competitor.GetEntries().Any(e => e.Event.Id == eventId);
    }
}
