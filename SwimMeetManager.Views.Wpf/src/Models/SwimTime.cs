/*
 * Immutable swim time made of minutes, seconds and hundredths, each clamped to 0..99. It can be
 * parsed from or printed as mm:ss:hh text, or built from a decimal number of seconds.
 */
using System;

namespace SwimMeetManager.Views.Wpf.Models
{
    public class SwimTime
    {
        public SwimTime(int minutes, int seconds, int hundreds)
        {
            // Clamping applies to each field on its own; seconds of 75 stay 75 and are not carried
            // into minutes.
            Minutes = GetFixedValue(minutes);
            Seconds = GetFixedValue(seconds);
            Hundreds = GetFixedValue(hundreds);
        }

        public static readonly SwimTime Default = new SwimTime(0, 0, 0);

        public int Minutes { get;} 
        public int Seconds { get;}
        public int Hundreds { get;}

        public static SwimTime FromString(string time)
        {
            // Only character positions are checked. Characters 2 and 5 are skipped whatever they
            // are, so 01.02.03 parses the same as 01:02:03.
            if (time?.Length == 8)
            {
                var minutes = new string(new[] {time[0], time[1]});
                var seconds = new string(new[] {time[3], time[4]});
                var hundreds = new string(new[] {time[6], time[7]});

                // A part that fails to parse is left at 0 by TryParse instead of rejecting the
                // whole string; for example, 0x:30:50 gives 00:30:50.
                int.TryParse(minutes, out var parsedMinutes);
                int.TryParse(seconds, out var parsedSeconds);
                int.TryParse(hundreds, out var parsedHundreds);

                return new SwimTime(parsedMinutes, parsedSeconds, parsedHundreds);
            }

            // Any other length, including null, gives a zero time.
            return new SwimTime(0, 0, 0);
        }

        public static SwimTime FromDecimal(decimal seconds)
        {
            int GetMinutes(decimal s) => (int) Math.Floor(s) / 60;
            int GetSeconds(decimal s) => (int) Math.Floor(s) % 60;
            // For example, 125.456 gives 2 minutes, 5 seconds and Round(45.6) = 46 hundredths. A
            // fraction of .995 or more rounds to 100 and is then clamped to 99.
            int GetHundredths(decimal s) => (int) Math.Round((s - (int) Math.Floor(s)) * 100);

            var minutes = GetMinutes(seconds);
            var secs = GetSeconds(seconds);
            var hundreds = GetHundredths(seconds);

            return new SwimTime(GetFixedValue(minutes), secs, hundreds);
        }

        public override string ToString()
        {
            return $"{Minutes:D2}:{Seconds:D2}:{Hundreds:D2}";
        }

        private static int GetFixedValue(int value)
        {
            if(value > 99)
            {
                return 99;
            }
            
            if(value < 0 )
            {
                return 0;
            }

            return value;
        }
    }
}
