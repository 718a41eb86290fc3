/*
 * An attached property that shows HTML text in a WebBrowser. Each change of the bound value
 * navigates the browser to the new text.
 */
using System.Windows;
using System.Windows.Controls;

namespace SwimMeetManager.Views.Wpf.Extensions
{
    /// <summary>
    /// Html lets a WebBrowser show an HTML text that is bound from a view model.
    /// </summary>
    public static class WebBrowserExtensions
    {
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached("Html", typeof(string), typeof(WebBrowserExtensions), new PropertyMetadata(null, OnHtmlChanged));

        public static string GetHtml(DependencyObject obj)
        {
            return (string)obj.GetValue(HtmlProperty);
        }

        public static void SetHtml(DependencyObject obj, string value)
        {
            obj.SetValue(HtmlProperty, value);
        }

        private static void OnHtmlChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Null or empty text shows an empty page, which clears the previous content. The cast
            // throws if the property is set on anything other than a WebBrowser.
            var html = e.NewValue as string;
            ((WebBrowser)obj).NavigateToString(string.IsNullOrEmpty(html) ? "<html></html>" : html);
        }
    }
}
