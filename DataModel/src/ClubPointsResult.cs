/*
 * Holds one club's standing in a points ranking: its FINA and position point totals, its rank, and
 * the entries that count towards them.
 */
using System.Collections.Generic;

namespace DataModel
{
    public class ClubPointsResult
    {
        public ClubPointsResult(Club club)
        {
            Club = club;
        }

        public Club Club { get; }

        public int FinaPoints { get; set; }

        public int PositionPoints { get; set; }

        public int Position { get; set; }

        public List<EntryBase> Entries { get; } = new List<EntryBase>();
    }
}
