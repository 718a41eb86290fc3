namespace DataModel;

/// <summary>
/// Time of day in hours and minutes, as used for session and warm-up starts. The text form is
/// "HH:mm", and the string constructor reads it back; the default value is 00:00.
/// </summary>
public struct Time
{
    public Time(int hours, int minutes)
    {
        this.Hours = hours;
        this.Minutes = minutes;
    }

    /// <summary>
    /// Reads "H:mm" or "HH:mm"; an empty or unreadable text gives 00:00.
    /// </summary>
    public Time(string time)
    {
        string[] parts = (time ?? string.Empty).Split(':');
        int.TryParse(parts[0], out int hours);
        int minutes = 0;
        if (parts.Length > 1)
        {
            int.TryParse(parts[1], out minutes);
        }

        this.Hours = hours;
        this.Minutes = minutes;
    }

    public int Hours { get; }

    public int Minutes { get; }

    public string TimeValue => $"{this.Hours:D2}:{this.Minutes:D2}";

    public override string ToString() => this.TimeValue;
}
