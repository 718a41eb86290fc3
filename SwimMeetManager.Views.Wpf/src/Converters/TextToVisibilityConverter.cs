/*
 * Collapses an element when the bound value is null or an empty string and shows it for anything
 * else, so blank optional content takes no space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class TextToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;

            var text = value as string;
            // Whitespace-only text counts as content and stays visible.
            if(text != null)
                return string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;

            // Non-string values such as numbers are always shown.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
