/*
 * Converts between SwimTime and its mm:ss:hh text for a text box. Neither direction yields null.
 */
using System;
using System.Windows.Data;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class SwimTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var swimTime = value as SwimTime;
            // Null or non-SwimTime values display as 00:00:00.
            if (swimTime == default)
                swimTime = SwimTime.Default;

            return swimTime.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var text = value as string;
            if (text == default)
                return SwimTime.Default;

            // Text of the wrong length becomes a zero time rather than an error, as
            // SwimTime.FromString handles it.
            return SwimTime.FromString(text);
        }
    }
}
