/*
 * Copies a relay member's full name and birth year into text for a relay row of the start list.
 */
namespace DataModel.Pdf.Data
{
    public class StartListRelayCompetitor
    {
        public string FullName { get; }

        public string BirthYear { get; }

        public StartListRelayCompetitor(Competitor competitor)
        {
            this.FullName = competitor.FullName;
            this.BirthYear = competitor.BirthYear.ToString();
        }
    }
}
