/*
 * One competitor's row in an individual points ranking for a given settings set and category: the
 * counted entries, FINA and masters point totals, summed time and rank.
 */
using System.Collections.Generic;

namespace DataModel
{
    public class IndividualPointsResult
    {
        public IndividualPointsResult(PointsIndividualSettings settings, Competitor competitor, string categoryName)
        {
            Settings = settings;
            Competitor = competitor;
            CategoryName = categoryName;
        }

        public PointsIndividualSettings Settings { get; }

        public Competitor Competitor { get; }

        public string CategoryName { get; }

        public List<EntryIndividual> Entries { get; } = new List<EntryIndividual>();

        public int FinaPoints { get; set; }

        public double MastersPoints { get; set; }

        /// <summary>
        /// Two decimals in the current culture; for example, 512.346 becomes 512.35.
        /// </summary>
        public string MastersPointsText => MastersPoints.ToString("F2");

        public int Position { get; set; }

        public TimePeriod TimeSummary { get; set; }
    }
}
