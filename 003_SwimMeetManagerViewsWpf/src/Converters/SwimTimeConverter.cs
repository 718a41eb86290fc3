using System;
using System.Windows.Data;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class SwimTimeConverter : IValueConverter
    {
        /// <summary>
        /// Null or a non-SwimTime value is shown as "00:00:00".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var value1 = value as SwimTime;
            if (value1 == default)
                value1 = SwimTime.Default;

            return value1.ToString();
        }

        /// <summary>
        /// Never returns null. Null or malformed text becomes a zero time.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var value1 = value as string;
            if (value1 == default)
                return SwimTime.Default;

            return SwimTime.FromString(value1);
        }
    }
}
