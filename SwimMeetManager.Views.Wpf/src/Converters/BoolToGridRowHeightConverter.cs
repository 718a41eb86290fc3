/*
 * Turns a bool into a grid row height. True gives one star share of the remaining space, false
 * collapses the row to zero, and converting back yields null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    [ValueConversion(typeof(bool), typeof(GridLength))]
    public class BoolToGridRowHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value makes the unboxing cast throw.
            return (bool)value ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
