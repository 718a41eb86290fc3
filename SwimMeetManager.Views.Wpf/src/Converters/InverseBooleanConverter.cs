/*
 * Negates a bool in both directions, for binding a property such as IsEnabled to the opposite of a
 * flag.
 */
using System;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    [ValueConversion(typeof(Nullable<bool>), typeof(Nullable<bool>))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null target type short-circuits to false before the value is examined.
            if (targetType == null)
                return false;

            if (value is bool)
            {
                return !(bool)value;
            }
            // Null or non-bool input throws instead of passing through.
            throw new InvalidOperationException("The target must be a boolean");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == null)
                return false;

            // This checks only the target type; a null value still throws at the cast below.
            if (targetType != typeof(Nullable<bool>) && targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }
    }
}
