/*
 * Writes the competition schedule as a text file with one value per line. The file starts with the
 * start date as yyMMdd and the lane count, then has seven lines for each event in sorted order:
 * number, distance and stroke, name, type, heat count, gender and split count.
 */
using DataModel.Extensions;

namespace DataModel.Stream.Export;

public class OtherExporter
{
    private readonly DataContext context;

    private CompetitionInfo Competition => context.Competition;

    public OtherExporter(DataContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// The file is written anew, replacing what it held.
    /// </summary>
    public void ExportSchedulePlav09(string filePath)
    {
        using (var sw = new StreamWriter(filePath, false))
        {
            sw.WriteLine(Competition.DateSince.ToString("yyMMdd"));
            sw.WriteLine(Competition.Lines.ToString());

            foreach (var evt in context.Events.GetEventsSorted())
            {
                // Semifinal and final become S and F, and every other event type is written as R.
                var evtType = evt.EventType == EventType.Semifinal ? "S" :
                         evt.EventType == EventType.Final ? "F" : "R";
                var evtGender = evt.Gender.GetShortNameInvariant();
                var heats = context.Heats.Count(h => h.Event.Id == evt.Id);
                // Events without their own split length use the competition's. The count of
                // intermediate splits uses integer division and never goes below zero: 400 with
                // 50-metre splits gives 400/50-1 = 7.
                var origSplitLen = evt.OriginalSplitLength <= 0 ? Competition.SplitLength : evt.OriginalSplitLength;
                var splits = Math.Max(evt.Distance.Length / origSplitLen - 1, 0);

                // The event number is padded to two digits, so 5 is written as 05.
                sw.WriteLine(evt.EventNumber.ToString("D2"));
                sw.WriteLine("{0} {1}", evt.Distance.Name, evt.Stroke.ShortName);
                sw.WriteLine(evt.Name);
                sw.WriteLine(evtType);
                sw.WriteLine(heats.ToString());
                sw.WriteLine(evtGender);
                sw.WriteLine(splits);
            }
        }
    }
}
