/*
 * Applies timing results from a LstRslt.txt file to heats already seeded in the context.
 * LoadResults reads every parseable line into a ResultItem, sorts the items by event, lap, heat
 * and lane, and applies them in that order through ParseResult. ParseResult finds the event, heat
 * and lane entry and sets a disqualification, final time, split or reaction time depending on the
 * lap. A missing folder or file throws; rows that match nothing are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataModel.Extensions;
using SwimMeetManager.Core.Extensions;

namespace DataModel.Stream;

public class QuantumParser(DataContext context)
{
    public void LoadResults(string directory)
    {
        if (!Directory.Exists(directory))
        {
            throw new DirectoryNotFoundException("Složka " + directory + " nenalezena!");
        }

        var resultsFilePath = Path.Combine(directory, "LstRslt.txt");
        if (!File.Exists(resultsFilePath))
        {
            throw new FileNotFoundException("Neexistuje soubor s výsledky!");
        }

        var results = GetResults(resultsFilePath);
        // Within an event, lower laps are applied before higher ones, so reaction rows at lap 0
        // and intermediate splits come before the finish lap.
        results.Sort(new ResultComparer());
        ParseResults(results);
    }

    private List<ResultItem> GetResults(string filePath)
    {
        var results = new List<ResultItem>();
        using (var reader = new StreamReader(filePath))
        {
            while (!reader.EndOfStream)
            {
                var result = ResultItem.Parse(reader.ReadLine());
                // Lines that Parse rejects come back null and are left out.
                results.AddIf(result, result != null);
            }
        }

        return results;
    }

    private void ParseResults(List<ResultItem> results)
    {
        foreach (var result in results)
        {
            ParseResult(result);   
        }
    }

    private void ParseResult(ResultItem result)
    {
        var evt = context.Events.FirstOrDefault(e => e.EventNumber == result.EventId);
        // Only events in the Seeded state take results; a missing event also returns here because
        // null is not Seeded.
        if (evt?.EventStatus != EventStatus.Seeded)
        {
            return;
        }
        
        // Heat numbers in the file count from 0, so file heat 0 matches heat number 1.
        var heat = context.Heats.FirstOrDefault(h => h.Event.Id == evt.Id && h.HeatNumber == result.Heat + 1);
        if (heat == null)
        {
            return;
        }

        var entries = heat.GetEntries();
        // A heat whose entries have all finished is left untouched; an empty heat also returns,
        // since All is true for no entries.
        if (entries.All(e => e.HasFinished))
        {
            return;
        }

        // Lanes map to LineNumber; a missing or already disqualified entry is skipped, so later
        // rows cannot overwrite a disqualification.
        var entry = entries.FirstOrDefault(e => e.LineNumber == result.Lane);
        if (entry is not { IsDisqualified: false })
        {
            return;
        }

        // A disqualification wins over any time in the row. Otherwise the lap decides: lap equal
        // to the race distance sets the final time, a lap between 0 and the distance adds or
        // replaces that split, and lap 0 with reaction text sets the reaction time; laps past the
        // distance are ignored.
        if (result.Disqualified)
        {
            entry.DisqualificationRule = "DSQ";
            entry.DisqualificationReason = "DSQ";
        }
        else if (evt.Distance.Length == result.Lap)
        {
            entry.FinalTime = new TimePeriod(result.Time);
        }
        else if (result.Lap > 0 && result.Lap < evt.Distance.Length)
        {
            entry.SplitTimes.AddOrReplace(new Split(result.Lap, result.Time));
        }
        else if (result.Lap == 0 && result.ReactionResult != null)
        {
            entry.ReactionTime = result.ReactionResult;
        }
    }

    private class ResultItem
    {
        public int EventId { get; set; }
        public int Round { get; set; }
        public int Heat { get; set; }
        public int Lap { get; set; }
        public int Lane { get; set; }
        
        public bool Disqualified { get; set; }
        public int Rank { get; set; }
        
        public decimal Time { get; set; }
        
        public string ResultText { get; set; }

        public string Mod { get; set; }

        public string BabkupTime { get; set; }
        public string BabkupResult { get; set; }
        public string BabkupMod { get; set; }
        
        public int ReactionTime { get; set; }
        
        public string ReactionResult { get; set; }
        
        public string ReactionMod { get; set; }

        /// <summary>
        /// An empty line, or one with fewer than eight semicolon columns, yields null. Numeric
        /// columns that are missing or non-numeric read as 0.
        /// </summary>
        public static ResultItem Parse(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }

            var columns = line.Split(';');
            if (columns.Length < 8)
            {
                return null;
            }

            var result = new ResultItem
            {
                EventId = GetNumber(columns, 0),
                Round = GetNumber(columns, 1),
                Heat = GetNumber(columns, 2),
                Lap = GetNumber(columns, 3),
                Lane = GetNumber(columns, 4)
            };

            var mod = GetNumber(columns, 5);

            result.Rank = GetNumber(columns, 6);
            var resultNumber = GetNumber(columns, 7);

            // Column 14 is the reaction text with surrounding quotes removed; it is null when the
            // row has fewer than 15 columns.
            result.ReactionResult = GetText(columns, 14);
            
            // Only a mod value of exactly 128 flags a disqualification.
            result.Disqualified = mod == 128;
            // Column 7 holds milliseconds, turned into seconds and rounded to hundredths: 61234
            // becomes 61.234 and then 61.23.
            var timeInSeconds = TimeSpan.FromMilliseconds(resultNumber).TotalSeconds;
            result.Time = (decimal)Math.Round(timeInSeconds, 2);

            return result;
        }

        private static int GetNumber(string[] columns, int index)
        {
            return index < columns.Length ? GetValue(columns[index]) : 0;
        }

        private static string GetText(string[] columns, int index)
        {
            if (index >= columns.Length)
            {
                return null;
            }

            return columns[index].Trim('"');
        }

        private static int GetValue(string text)
        {
            if (!int.TryParse(text, out var result))
            {
                result = 0;
            }

            return result;
        }
    }

    private class ResultComparer : IComparer<ResultItem>
    {
        /// <summary>
        /// Orders by event, lap, heat, then lane; a null on either side compares as equal.
        /// </summary>
        public int Compare(ResultItem? x, ResultItem? y)
        {
            if (x == null || y == null)
            {
                return 0;
            }

            var eventCompareResult = x.EventId.CompareTo(y.EventId);
            var lapCompareResult = x.Lap.CompareTo(y.Lap);
            var heatCompareResult = x.Heat.CompareTo(y.Heat);
            var laneCompareResult = x.Lane.CompareTo(y.Lane);

            if (eventCompareResult != 0)
            {
                return eventCompareResult;
            }

            if (lapCompareResult != 0)
            {
                return lapCompareResult;
            }

            if (heatCompareResult != 0)
            {
                return heatCompareResult;
            }

            return laneCompareResult;
        }
    }
}
