/*
 * Points awarded for one finishing position, with separate values for individual and relay events.
 */
namespace DataModel
{
    public class PointsPair
    {
        /// <summary>
        /// Default is position 0 with no points.
        /// </summary>
        public PointsPair() : this(0, 0, 0) { }

        public PointsPair(int position, int individual, int relay)
        {
            Position = position;
            IndividualPoints = individual;
            RelayPoints = relay;
        }

        public int Position { get; set; }

        public int IndividualPoints { get; set; }

        public int RelayPoints { get; set; }

        public override string ToString()
        {
            // Multi-line text with CRLF line breaks.
            return string.Format("Position: {0}\r\nIndividual: {1}\r\nRelay: {2}", Position, IndividualPoints, RelayPoints);
        }
    }
}
