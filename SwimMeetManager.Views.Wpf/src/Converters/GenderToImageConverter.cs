/*
 * Picks the shared bitmap for a Gender value from Images so a view can show a male, female or
 * mixed icon. The static instances are returned, so no new images are created per call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using SwimMeetManager.Views.Wpf.Data;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.Converters
{
    [ValueConversion(typeof(Gender), typeof(BitmapImage))]
    public class GenderToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-Gender input, including null, yields null, so the image shows nothing.
            if(value is Gender)
            {
                var gender = (Gender)value;
                BitmapImage resultImage = null;
            
                // A Gender value outside the three cases leaves resultImage null.
                switch(gender)
                {
                    case Gender.Male:
                        resultImage = Images.Male;
                        break;
                    case Gender.Female:
                        resultImage = Images.Female;
                        break;
                    case Gender.Mix:
                        resultImage = Images.Mix;
                        break;
                }
                
                return resultImage;
            }
            
            return null;
        }

        /// <summary>
        /// Conversion is one-way only; a TwoWay binding would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
