using System;

namespace DataModel
{
    /// <summary>
    /// Reprezentuje jeden rekord.
    /// </summary>
    [Serializable]
    public class Record : IIdentity
    {
        public Record()
        {
            // Random Id from a Guid hash; CopyOf keeps it.
            Id = Guid.NewGuid().GetHashCode();
        }

        /// <summary>
        /// Id rekordu
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Název kategorie závodu - distance.
        /// </summary>
        public string Distance { get; set; }

        /// <summary>
        /// Název disciplíny.
        /// </summary>
        public string Stroke { get; set; }

        /// <summary>
        /// Křestní jméno.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Příjmení závodníka.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Rok narození.
        /// </summary>
        public int BirthYear { get; set; }

        /// <summary>
        /// Krátký název oddílu.
        /// </summary>
        public string Club { get; set; }

        /// <summary>
        /// Časový výsledek.
        /// </summary>
        public TimePeriod Time { get; set; }

        /// <summary>
        /// Rok konání závodu kde vznikl rekord.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Místo kde byl rekord uplaven.
        /// </summary>
        public string Place { get; set; }

        /// <summary>
        /// Field by field copy; TimePeriod is assigned as is.
        /// </summary>
        public Record CopyOf()
        {
            return new Record
            {
                Id = this.Id,
                Distance = this.Distance,
                Stroke = this.Stroke,
                FirstName = this.FirstName,
                LastName = this.LastName,
                BirthYear = this.BirthYear,
                Club = this.Club,
                Time = this.Time,
                Year = this.Year,
                Place = this.Place
            };
        }
    }
}
