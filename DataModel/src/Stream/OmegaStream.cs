/*
 * Reads per-heat result files from a folder and writes final times and splits into existing
 * entries of an event. LoadResults checks the folder and, for each heat with an unfinished entry,
 * builds the heat's file name from settings and passes the file to the reading overload. That
 * overload parses each line into lane, splits and final time and applies them to the matching
 * entry. The evt field is shared between calls because parsing needs the event's split length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataModel.Extensions;

namespace DataModel.Stream
{
    public class OmegaStream : StreamBase
    {
        private readonly string folderPath;
        /// <summary>
        /// Event whose split length drives line parsing; set by LoadResults, or taken from the heat
        /// when the reading overload runs with it unset.
        /// </summary>
        private Event evt;

        public OmegaStream(string folderPath, Settings settings) : base(settings)
        {
            this.folderPath = folderPath;
        }

        public void LoadResults(Event @event)
        {
            evt = @event;
            if (!Directory.Exists(folderPath))
            {
                throw new SweetException("Cesta '{0}' k výsledkům nenalezena.", folderPath);
            }
            
            var eventEntries = @event.GetEntries();
            // A heat is kept only if at least one entry in it has not finished; heats with no
            // entries or only finished ones are skipped.
            var eventHeats = @event.GetHeats().Where(h => eventEntries.Any(e => e.Heat?.Id == h.Id && !e.HasFinished));

            foreach (var heat in eventHeats)
            {
                LoadHeatResults(heat, eventEntries);
            }
        }

        public void LoadHeatResults(Heat heat, List<EntryBase> entries)
        {
            // An empty folder path or a missing heat file returns quietly, unlike LoadResults,
            // which throws for a missing folder.
            if (string.IsNullOrEmpty(folderPath))
            {
                return;
            }
            
            var fileName = Settings.GetOmegaFileName(heat);
            var filePath = Path.Combine(folderPath, fileName);
            if (!File.Exists(filePath))
            {
                return;
            }

            LoadHeatResults(heat, entries, filePath);
        }

        public void LoadHeatResults(Heat heat, List<EntryBase> entries, string filePath)
        {
            // Fills evt only when it is unset, so an event left from an earlier LoadResults call
            // is kept.
            evt ??= heat.Event;
            
            using (var reader = new StreamReader(filePath))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    var result = LoadResult(line);
                    if (result != null)
                    {
                        // Entries are matched by heat and lane. Disqualified entries and lanes
                        // with no entry keep their data, while a matched entry has its splits
                        // replaced, not merged.
                        var entry = entries.FirstOrDefault(e => e.Heat?.Id == heat.Id && e.LineNumber == result.LineNumber);
                        if (entry != null && !entry.IsDisqualified)
                        {
                            entry.FinalTime = result.FinalTime;
                            entry.SplitTimes.Clear();
                            result.Splits.ForEach(s => entry.SplitTimes.Add(s));
                        }
                    }
                }
            }
        }

        private Result LoadResult(string line)
        {
            var columns = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (columns.Length > 1)
            {
                var result = new Result();
                if (!int.TryParse(columns[0].TrimEnd('.'), out var lineNumber))
                {
                    return null;
                }
                result.LineNumber = lineNumber;
                var splitLength = evt.GetSplitLength();
                var totalLength = splitLength;
                for (var i = 1; i < columns.Length - 1; i++)
                {
                    var split = new Split(totalLength, columns[i]);
                    result.Splits.Add(split);
                    totalLength += splitLength;
                }

                result.FinalTime = new TimePeriod(columns.Last());

                return result;
            }

            return null;
        }

        private class Result
        {
            public int LineNumber { get; set; }
            public TimePeriod FinalTime { get; set; }
            public List<Split> Splits { get; }
    
            public Result()
            {
                Splits = new List<Split>();
            }
        }
    }
}
