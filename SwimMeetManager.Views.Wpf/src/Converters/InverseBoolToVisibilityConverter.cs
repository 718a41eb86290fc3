/*
 * Hides an element when the bound bool is true and shows it otherwise, by fixing
 * BooleanConverter's pair to Collapsed and Visible.
 */
using System.Windows;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class InverseBoolToVisibilityConverter : BooleanConverter<Visibility>
    {
        public InverseBoolToVisibilityConverter() :
            base(Visibility.Collapsed, Visibility.Visible)
        { }
    }
}
