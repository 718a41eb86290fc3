/*
 * Groups a club's results for printing: relay entries sit directly on the club, and individual
 * entries are grouped per competitor. Each entry is wrapped in an EntryResult, which fixes its
 * position text and entry-time ratio once, in its constructor.
 */
using System.Collections.Generic;

namespace DataModel
{
    public class ClubResults
    {
        public ClubResults(Club club)
        {
            this.Club = club;
        }

        public List<EntryResult> RelayResults { get; } = new List<EntryResult>();

        public List<CompetitorResults> CompetitorResults { get; } = new List<CompetitorResults>();

        public Club Club { get; }
    }

    public class CompetitorResults
    {
        public CompetitorResults(Competitor competitor)
        {
            this.Competitor = competitor;
        }

        public Competitor Competitor { get; }

        public List<EntryResult> Results { get; } = new List<EntryResult>();
    }

    public class EntryResult
    {
        public EntryResult(EntryBase entry, int position)
        {
            this.Entry = entry;
            this.Position = position;
            this.PositionText = $"{position}.";

            if (entry.OutOfCompetition)
            {
                this.PositionText = "MS";
                this.Position = 0;
            }
            // Disqualification is checked after out-of-competition, so an entry with both flags
            // shows "-". In either case Position becomes 0.
            if (entry.IsDisqualified)
            {
                this.PositionText = "-";
                this.Position = 0;
            }

            // An entry time of zero or TimePeriod.Max, an unfinished entry and a disqualified
            // entry all get "-" instead of a ratio.
            if (entry.EntryTime.Time > decimal.Zero
                && entry.HasFinished
                && !entry.IsDisqualified
                && entry.EntryTime.Time != TimePeriod.Max)
            {
                // Entry time as a percentage of final time. For example, entry 60.00 s and final
                // 58.00 s give 103.45%, so values above 100 mean the swimmer beat the entry time.
                decimal improovement = entry.EntryTime.Time / entry.FinalTime.Time * 100M;
                Improvement = $"{(double)improovement:F2}%";
            }
            else this.Improvement = "-";
        }

        public EntryBase Entry { get; }

        public string PositionText { get; }

        public int Position { get; }

        public string Improvement { get; }
    }
}
