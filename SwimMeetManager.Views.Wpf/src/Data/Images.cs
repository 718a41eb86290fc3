/*
 * Holds the gender icons as pack-URI bitmaps from this assembly's Resources folder. They are
 * created once, when the class is first used, and each caller such as GenderToImageConverter
 * shares the same instances.
 */
using System;
using System.Windows.Media.Imaging;

namespace SwimMeetManager.Views.Wpf.Data
{
    public static class Images
    {
        public static BitmapImage Male { get; } = new BitmapImage(new Uri("pack://application:,,,/SwimMeetManager.Views.Wpf;component/Resources/Male.png"));
        public static BitmapImage Female { get; } = new BitmapImage(new Uri("pack://application:,,,/SwimMeetManager.Views.Wpf;component/Resources/Female.png"));
        public static BitmapImage Mix { get; } = new BitmapImage(new Uri("pack://application:,,,/SwimMeetManager.Views.Wpf;component/Resources/Mix.png"));
    }
}
