/*
 * Links an enum property to a group of toggle buttons. The converter parameter names one enum
 * member, Convert reports whether the bound value equals it, and ConvertBack writes that member
 * back when a button is checked.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;

            // With no string parameter there is nothing to compare, so the binding falls back to
            // UnsetValue.
            if (enumString == default)
                return DependencyProperty.UnsetValue;

            // The enum type comes from the bound value itself, so a null value throws here.
            var enumType = value.GetType();

            // A value that is not a defined member, such as an unnamed flag combination, yields
            // UnsetValue instead of false.
            if (!Enum.IsDefined(enumType, value))
                return DependencyProperty.UnsetValue;

            // Enum.Parse throws ArgumentException if the parameter is neither a member name nor a
            // number of enumType.
            var enumValue = Enum.Parse(enumType, enumString);

            return enumValue.Equals(value);
        }

        /// <summary>
        /// Parses the parameter into targetType when the button is checked; an unchecked button
        /// leaves the bound value as it is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;

            if (enumString == default)
                return DependencyProperty.UnsetValue;
            
            return value is true ? Enum.Parse(targetType, enumString) : Binding.DoNothing;
        }
    }
}
