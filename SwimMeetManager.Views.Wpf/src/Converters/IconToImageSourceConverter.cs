/*
 * Turns a System.Drawing icon into a WPF BitmapSource by reading the icon's native handle, so
 * Windows Forms icons can serve as WPF image sources.
 */
using System;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class IconToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-icon value, including null, yields null.
            var icon = value as System.Drawing.Icon;

            if (icon == default)
                return null;

            // Int32Rect.Empty takes the whole icon, and the empty size options keep the icon's own
            // size.
            return System.Windows.Interop
                             .Imaging
                             .CreateBitmapSourceFromHIcon(icon.Handle,
                                    System.Windows.Int32Rect.Empty,
                                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
