/*
 * Display wrapper over a Records set. It turns boolean flags into check marks and the age range
 * into a category label.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Competition;

public class RecordViewModel
{
    public Records Records { get; }

    public RecordViewModel(Records records)
    {
        Records = records;
    }

    public string ShortName => Records.ShortName;
    public string Name => Records.Name;
    public int PoolLength => Records.PoolLength;
    public int? AgeFrom => Records.AgeFrom;
    public int? AgeTo => Records.AgeTo;
    public string CheckRecordBroken => Records.CheckRecordBroken ? "✓" : "";
    /// <summary>
    /// If either age bound is missing, this shows "-". Equal bounds give one age, for example 12
    /// gives "12 let". Otherwise 10 and 12 give "10 - 12 let".
    /// </summary>
    public string Category => !AgeFrom.HasValue || !AgeTo.HasValue
        ? "-"
        : AgeFrom.Value == AgeTo.Value
            ? $"{AgeFrom.Value} let"
            : $"{AgeFrom.Value} - {AgeTo.Value} let";
    public string Print => Records.Print ? "✓" : "";
}
