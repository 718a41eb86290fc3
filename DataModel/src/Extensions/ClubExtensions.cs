/*
 * Queries the data context for a club's relays and competitors and computes the club's entry fee
 * from the competition's fee settings. The context is read through a static lazy holder on each
 * access, not passed in by callers.
 */
namespace DataModel.Extensions;

public static class ClubExtensions
{
    private static DataContext Context => LazyContext.Value;
    private static SwimMeetManager.Core.Data.Lazy<DataContext> LazyContext { get; } = new SwimMeetManager.Core.Data.Lazy<DataContext>();

    public static List<EntryRelay> GetRelays(this Club club)
    {
        return Context.RelayEntries.Where(r => r.Club.Id == club.Id).ToList();
    }

    /// <summary>
    /// The fee is the flat club fee plus per-competitor, per-individual-entry and per-relay-entry
    /// charges, and each part is added only when its rate is positive.
    /// </summary>
    public static int CalcFee(this Club club)
    {
        var comp = Context.Competition;
        var fee = comp.FeeClub;
        var competitors = Context.Competitors.Where(c => c.Club.Id == club.Id).ToList();

        // poplatek za zaplavané závodníky
        if (comp.FeeCompetitor > 0)
        {
            // With FeeOnlyAccepted set, only competitors with at least one accepted entry count: 5
            // competitors, 3 of them accepted, at rate 100 add 300.
            fee += competitors.Count(x => !comp.FeeOnlyAccepted || x.IsAccepted()) * comp.FeeCompetitor;
        }

        // poplatek za individuální disciplíny
        if (comp.FeeIndividual > 0)
        {
            foreach (var competitor in competitors)
            {
                // Finals are charged only when FeeFinals is set; otherwise only entries in
                // heat-type events count.
                var count = Context.IndividualEntries.Count(e => (e.Competitor.Id == competitor.Id) && (comp.FeeFinals || (e.Event.EventType == EventType.Heat)) && (e.IsAccepted || !comp.FeeOnlyAccepted));
                fee += count * comp.FeeIndividual;
            }
        }

        // poplatek za estafetové disciplíny
        if (comp.FeeRelay > 0)
        {
            // Relay entries are counted per relay event for this club, under the same finals and
            // acceptance filters as individual entries.
            foreach (var evt in Context.Events.GetEventsSorted().Where(e => e.IsRelay))
            {
                var count = Context.RelayEntries.Count(e => (e.Event.Id == evt.Id) && (e.Club.Id == club.Id) && (comp.FeeFinals || (e.Event.EventType == EventType.Heat)) && (e.IsAccepted || !comp.FeeOnlyAccepted));
                fee += count * comp.FeeRelay;
            }
        }

        return fee;
    }

    public static string CalcFeeFormated(this Club club)
    {
        var fee = club.CalcFee();
        return fee.FormatCurrency("Kč");
    }

    public static List<Competitor> GetCompetitors(this Club club)
    {
        return Context.Competitors.Where(c => c.Club.Id == club.Id).ToList();
    }
}
