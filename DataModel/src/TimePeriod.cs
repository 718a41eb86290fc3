/*
 * Holds a swim time as decimal seconds, such as 65.47 for one minute, five seconds and 47
 * hundredths, and converts it to and from mm:ss,hh text. Parse and ParseExact read strings into
 * seconds, the static ToString overloads format seconds back, and GetDifference renders signed
 * splits. CompareTo treats a zero time as Max so that missing times sort last, while the equality
 * operators compare the raw value.
 */
using System;

namespace DataModel;

public struct TimePeriod(decimal time) : IComparable<TimePeriod>
{
    /// <summary>
    /// 6040 minus one hundredth, which is 6039.99, is the value CompareTo uses in place of a zero
    /// time.
    /// </summary>
    public static decimal Max => 6040 - (decimal)0.01;
    public decimal Time { get; set; } = time;
    /// <summary>
    /// Whole minutes of the floored total: 65.47 gives 1, and Seconds gives the remainder, 5.
    /// </summary>
    public int Minutes => (int)Math.Floor(Time) / 60;

    public int Seconds => (int)Math.Floor(Time) % 60;

    /// <summary>
    /// Hundredths of the second: 65.47 gives 47.
    /// </summary>
    public int Hundredths => (int)Math.Round((Time - (int)Math.Floor(Time)) * 100);

    public TimePeriod(string time) : this(Parse(time))
    {
    }

    /// <summary>
    /// Only the Minutes, Seconds and Milliseconds components are used, so hours and days are
    /// dropped: 1:05.478 becomes "01:05,47" and then 65.47.
    /// </summary>
    public TimePeriod(TimeSpan timeSpan) : this(ParseExact($"{timeSpan.Minutes:D2}:{timeSpan.Seconds:D2},{(timeSpan.Milliseconds/10):D2}").Time)
    {
    }

    public override string ToString()
    {
        return ToString(Time);
    }

    public string ToString(char tenthsSeparator)
    {
        return ToString(Time, tenthsSeparator);
    }
    public string ToString(int timeAccuracy)
    {
        return ToString(Time, ',', timeAccuracy: timeAccuracy);
    }

    /// <summary>
    /// Formats a signed difference without zero-padding the leading unit: 5.3 gives "+5,30", or
    /// "+5,3" with accuracy 1, and -65.47 gives "-1:05,47"; zero gives an empty string.
    /// </summary>
    public string GetDifference(int timeAccuracy, char tenthsSeparator)
    {
        if (Time == 0) return string.Empty;
        string strTime;
        TimePeriod abs = new TimePeriod(Math.Abs(Time));
        if (abs.Time < 60)
        {
            string pattern = timeAccuracy == 1 ? "{0}{2}{1:D1}" : "{0}{2}{1:D2}";
            // Accuracy 1 truncates to tenths, so 47 hundredths becomes 4.
            int tenths = timeAccuracy == 1 ? abs.Hundredths/10 : abs.Hundredths;
            strTime = string.Format(pattern, abs.Seconds, tenths, tenthsSeparator);
        }
        else
        {
            string pattern = timeAccuracy == 1 ? "{0}:{1:D2}{2}{3:D1}" : "{0}:{1:D2}{2}{3:D2}";
            int tenths = timeAccuracy == 1 ? abs.Hundredths/10 : abs.Hundredths;
            strTime = string.Format(pattern, abs.Minutes, abs.Seconds, tenthsSeparator , tenths);
        }

        // Positive differences get a plus sign, negative ones a minus sign.
        if (Time > 0) strTime = "+" + strTime;
        if (Time < 0) strTime = "-" + strTime;
        return strTime;
    }

    public static bool operator ==(TimePeriod t1, TimePeriod t2)
    {
        return t1.Time == t2.Time;
    }

    public static bool operator !=(TimePeriod t1, TimePeriod t2)
    {
        return t1.Time != t2.Time;
    }
    public static TimePeriod operator +(TimePeriod t1, TimePeriod t2)
    {
        return new TimePeriod(t1.Time + t2.Time);
    }
    public static TimePeriod operator -(TimePeriod t1, TimePeriod t2)
    {
        // Subtraction stops at zero instead of going negative.
        if ((t1.Time - t2.Time) < 0) return new TimePeriod();
        return new TimePeriod(t1.Time - t2.Time);
    }

    public override bool Equals(object? obj)
    {
        // Any object that is not a TimePeriod yields null here, so the comparison is false.
        return Time == (obj as TimePeriod?)?.Time;
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public static string ToString(decimal time)
    {
        return ToString(time, ',');
    }

    public static string ToString(decimal time, bool showZeroTime)
    {
        return ToString(time, ',', showZeroTime);
    }
    
    /// <summary>
    /// Times of 6000 seconds or more print as 99:99 with the separator; zero or negative times
    /// print "-" unless showZeroTime asks for all zeros.
    /// </summary>
    public static string ToString(decimal time, char tenthsSeparator, bool showZeroTime = false, int timeAccuracy = 2)
    {
        if (time >= 6000)
        {
            return $"99:99{tenthsSeparator}99";
        }

        if (time <= 0)
        {
            return showZeroTime ? $"00:00{tenthsSeparator}00" : "-";
        }

        int timeSeconds = (int)Math.Floor(time);

        int minutes = timeSeconds / 60;
        int seconds = timeSeconds % 60;
        int hundredths = (int)Math.Round((time - timeSeconds) * 100);

        // Rounding can produce 100 hundredths: 12.999 floors to 12, 0.999 rounds to 100, and the
        // carry prints "00:13,00".
        if (hundredths == 100)
        {
            seconds++;
            hundredths = 0;
        }

        // Accuracy 1 truncates rather than rounds, so 65.47 prints "01:05,4".
        return timeAccuracy == 1
             ? $"{minutes:D2}:{seconds:D2}{tenthsSeparator}{hundredths/10:D1}"
             : $"{minutes:D2}:{seconds:D2}{tenthsSeparator}{hundredths:D2}";
    }

    public static TimePeriod ParseExact(string time)
    {
        decimal d = 0;
        // Only strings of exactly eight characters are read, by fixed positions, without checking
        // the separator characters: "01:05,47" gives 65.47, and a field that fails to parse counts
        // as zero. Null or any other length gives zero.
        if (time?.Length == 8)
        {
            string strMin = new string(new[] { time[0], time[1] });
            string strSec = new string(new[] { time[3], time[4] });
            string strHundredths = new string(new[] { time[6], time[7] });
            int iMin;
            int iSec;
            int iHundredths;
            int.TryParse(strMin, out iMin);
            int.TryParse(strSec, out iSec);
            int.TryParse(strHundredths, out iHundredths);
            d = (decimal)iMin * 60 + iSec + ((decimal)iHundredths / 100);
        }

        return new TimePeriod(d);
    }

    /// <summary>
    /// Accepts looser forms than ParseExact: "65.47" gives 65.47 and "1:05,5" gives 65.50, because
    /// the fraction is right-padded to two digits. Empty input, "-", text without a decimal
    /// separator and text with both a comma and a dot all give zero.
    /// </summary>
    private static decimal Parse(string time)
    {
        decimal d = 0;

        if (string.IsNullOrEmpty(time) || string.Equals(time, "-")) return d;


        if (time.Length == 8) return ParseExact(time).Time;

        if (time.StartsWith(":,")) return 0;
        // A missing minute part before the colon is filled with "00".
        if (time.StartsWith(":")) time = "00" + time;

        if (time.Length < 3) return 0;

        int headerPosition = time.IndexOf(':');
        int decimalCommaPosition = time.IndexOf(',');
        int decimalDotPosition = time.IndexOf('.');

        int decimalPosition = -1;

        if (decimalCommaPosition >= 0 && decimalDotPosition >= 0) return 0;

        if (decimalCommaPosition >= 0) decimalPosition = decimalCommaPosition;
        if (decimalDotPosition >= 0) decimalPosition = decimalDotPosition;

        if (decimalPosition < 0) return 0;

        int minutes = 0;
        int seconds = 0;
        int hundredths = 0;

        // Without a colon, everything before the separator is seconds; with a colon, that part is
        // split into minutes and seconds.
        if (headerPosition <= 0)
        {
            if (decimalPosition > 0)
            {
                int.TryParse(time.Substring(0, decimalPosition), out seconds);
            }
        }
        else
        {
            int.TryParse(time.Substring(0, headerPosition), out minutes);
            int tmpLength = decimalPosition - (headerPosition + 1);
            if (tmpLength > 0)
            {
                int.TryParse(time.Substring(headerPosition + 1, tmpLength), out seconds);
            }
        }

        int dec = time.Length - (decimalPosition + 1);
        if (dec > 0)
        {
            int.TryParse(time.Substring(decimalPosition + 1, dec).PadRight(2, '0'), out hundredths);
        }

        return ((decimal)minutes * 60 + seconds + ((decimal)hundredths / 100));
    }

    /// <summary>
    /// Strips leading colons and uses the first match of optional one- or two-digit minutes, one-
    /// or two-digit seconds, a comma or dot and a one- or two-digit fraction: "1:05.5" gives 65.50,
    /// and no match gives zero.
    /// </summary>
    public static decimal ParseOld(string time)
    {
        decimal d = 0;

        if (string.IsNullOrEmpty(time) || string.Equals(time, "-")) return d;


        if (time.Length == 8) return ParseExact(time).Time;

        time = time.TrimStart(':');

        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(\d{1,2}:)?(\d{1,2})[.,](\d{1,2})", System.Text.RegularExpressions.RegexOptions.Compiled);
        System.Text.RegularExpressions.Match m = r.Match(time);


        if (m.Success)
        {
            // The pattern always defines three groups, so these counts always hold; an unmatched
            // minutes group is empty, fails to parse and counts as zero.
            string strMinutes = m.Groups.Count > 1 ? m.Groups[1].Value.TrimEnd(':') : "0";
            string strSeconds = m.Groups.Count > 2 ? m.Groups[2].Value : "0";
            string strHundredths = m.Groups.Count > 3 ? m.Groups[3].Value : "0";

            if (strHundredths.Length == 1) strHundredths = strHundredths + "0";

            int minutes;
            int seconds;
            int hundredths;

            int.TryParse(strMinutes, out minutes);
            int.TryParse(strSeconds, out seconds);
            int.TryParse(strHundredths, out hundredths);

            d = (decimal)minutes * 60 + seconds + ((decimal)hundredths / 100);
        }

        return d;
    }


    public int CompareTo(TimePeriod other)
    {
        // Comparing 0 with 65.47 compares 6039.99 with 65.47, so the result is positive.
        decimal thisTime = Time == 0 ? Max : Time;
        decimal otherTime = other.Time == 0 ? Max : other.Time;
        return thisTime.CompareTo(otherTime);
    }
}
