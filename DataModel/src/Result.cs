/*
 * Presentation wrapper around one entry's result: position, position points, delay and split
 * times, each with a text form for printing. The constructor indexes the entry's recorded splits
 * by distance, and GetSplits turns them into times per interval. DelayText uses the DataContext
 * for the competition's time accuracy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataModel
{
    public class Result
    {
        /// <summary>
        /// Read only by DelayText; the constructor does not check it for null.
        /// </summary>
        private readonly DataContext context;

        public Result(EntryBase entry, DataContext context)
        {
            this.Entry = entry ?? throw new ArgumentNullException(nameof(entry));
            this.context = context;

            // Splits with zero time are skipped. A repeated distance makes Dictionary.Add throw.
            foreach (Split split in entry.SplitTimes.Where(s => s.Time.Time > 0))
            {
                Splits.Add(split.Distance, new SplitResult(split));
            }
        }

        public int? Position { get; set; }

        public EntryBase Entry { get; }

        /// <summary>
        /// Zda se má tisknout pozice.
        /// </summary>
        public bool PrintPosition { get; set; }

        /// <summary>
        /// Zpoždění.
        /// </summary>
        public decimal? Delay { get; set; }

        /// <summary>
        /// Zpoždění v textové podobě.
        /// </summary>
        public string DelayText
        {
            get
            {
                if (!Delay.HasValue) return "-";

                // Formatted with the competition's time accuracy and a comma separator.
                return new TimePeriod(Delay.Value).GetDifference(context.Competition.TimeAccuracy, ',');
            }
        }

        public string PositionText
        {
            get
            {
                // Disqualification takes precedence over out-of-competition, and neither depends
                // on PrintPosition.
                if (Entry.IsDisqualified) return "-";
                if (Entry.OutOfCompetition) return "MS";

                string position = string.Empty;
                // A position prints only when set and PrintPosition is true. A SubPosition above 0
                // adds a star prefix, for example "*3.".
                if (Position.HasValue && PrintPosition)
                {
                    position = Position.Value + ".";

                    if (Entry.SubPosition > 0) position = "*" + position;
                }

                return position;
            }
        }

        public int? PositionPoints { get; set; }

        public string PositionPointsText
        {
            get
            {
                // Null shows as empty text, whereas DelayText shows "-".
                if (!PositionPoints.HasValue) return string.Empty;

                return PositionPoints.ToString();
            }
        }

        public Dictionary<int, SplitResult> Splits { get; } = new Dictionary<int, SplitResult>();

        public List<SplitResult> GetSplits(int splitDistance)
        {
            // A zero or negative interval returns the recorded cumulative split times, in the
            // dictionary's enumeration order.
            if (splitDistance <= 0)
            {
                return Splits.Values.ToList();
            }
            else
            {
                List<SplitResult> splits = new List<SplitResult>();
                Split? lastSplit = null;

                // Walks distances 0, d, 2d and so on up to the event length; the first pass only
                // seeds lastSplit at 0 m with time zero.
                for (int distance = 0; distance <= Entry.Event.Distance.Length; distance += splitDistance)
                {
                    if (lastSplit == null)
                    {
                        lastSplit = new Split(distance, decimal.Zero);
                        continue;
                    }

                    // Interval points with no recorded split are skipped, so the next split found
                    // covers the gap. For example, 200 m at interval 50 with splits 30.0, 62.0 and
                    // 95.0 gives legs of 30.0, 32.0 and 33.0.
                    if (Splits.TryGetValue(distance, out var splitResult))
                    {
                        var diff = splitResult.Split.Time - lastSplit.Time;
                        splits.Add(new SplitResult(new Split(distance, diff)));
                        lastSplit = splitResult.Split;
                    }
                }

                // Adds the closing leg from the last used split to the final time, labelled with
                // the full event distance. In the example above, a final time of 127.5 adds 32.5.
                if (lastSplit != null)
                {
                    var diff = Entry.FinalTime - lastSplit.Time;
                    splits.Add(new SplitResult(new Split(Entry.Event.Distance.Length, diff)));
                }

                return splits;
            }
        }

        public override string ToString() => this.Entry.ToString();
    }
}
