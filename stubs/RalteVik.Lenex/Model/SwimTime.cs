// Stand-in for the outside RalteVik.Lenex library: the swim time and time-of-day values of its
// Lenex object model, written from its callers (DataModel's LenexImporter and LenexExporter).
using System.Globalization;

namespace RalteVik.Lenex.Model;

/// <summary>
/// A swim time, written "HH:MM:SS.hh" as Lenex spells it; the default value is 00:00:00.00.
/// </summary>
public readonly struct SwimTime
{
    private readonly int hours;
    private readonly int minutes;
    private readonly int seconds;
    private readonly int hundredths;

    public SwimTime(int hours, int minutes, int seconds, int hundredths)
    {
        this.hours = hours;
        this.minutes = minutes;
        this.seconds = seconds;
        this.hundredths = hundredths;
    }

    public override string ToString() => $"{this.hours:00}:{this.minutes:00}:{this.seconds:00}.{this.hundredths:00}";

    /// <summary>
    /// "NT" (no time) and any text not in the "HH:MM:SS.hh" form give null.
    /// </summary>
    internal static SwimTime? Parse(string? text) =>
        TimeSpan.TryParseExact(text, @"hh\:mm\:ss\.ff", CultureInfo.InvariantCulture, out var time)
            ? new SwimTime(time.Hours, time.Minutes, time.Seconds, time.Milliseconds / 10)
            : null;
}

/// <summary>
/// A time of day, written "HH:MM" as Lenex spells it.
/// </summary>
public readonly struct Time
{
    public Time(int hours, int minutes)
    {
        this.Hours = hours;
        this.Minutes = minutes;
    }

    public int Hours { get; }

    public int Minutes { get; }

    public override string ToString() => $"{this.Hours:00}:{this.Minutes:00}";

    internal static Time? Parse(string? text) =>
        TimeSpan.TryParseExact(text, @"hh\:mm", CultureInfo.InvariantCulture, out var time)
            ? new Time(time.Hours, time.Minutes)
            : null;
}
