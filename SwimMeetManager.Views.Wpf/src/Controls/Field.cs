/*
 * A lookless WPF control that carries one content element, a label string and a label column
 * width. Its visuals come entirely from a default style keyed by typeof(Field), which the static
 * constructor registers; that template decides where Children, Label and LabelWidth appear.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SwimMeetManager.Views.Wpf.Controls
{
    /// <summary>
    /// ContentProperty sends a single XAML child element into Children; despite the plural name,
    /// the property holds one UIElement.
    /// </summary>
    [ContentProperty("Children")]
    public class Field : Control
    {
        public static readonly DependencyProperty ChildrenProperty =
            DependencyProperty.Register("Children", typeof(UIElement), typeof(Field));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIElement Children
        {
            get => (UIElement)GetValue(ChildrenProperty);
            set => SetValue(ChildrenProperty, value);
        }

        /// <summary>
        /// Label defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label",
                typeof(string), typeof(Field), new FrameworkPropertyMetadata(""));

        // Using a DependencyProperty as the backing store for LabelWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.Register("LabelWidth", typeof(GridLength), typeof(Field), new FrameworkPropertyMetadata(new GridLength(120)));

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        /// <summary>
        /// LabelWidth defaults to a fixed 120 device-independent pixels.
        /// </summary>
        public GridLength LabelWidth
        {
            get => (GridLength)GetValue(LabelWidthProperty);
            set => SetValue(LabelWidthProperty, value);
        }

        /// <summary>
        /// Without this override the control keeps the base Control style key, and WPF would not
        /// look up a style keyed by typeof(Field).
        /// </summary>
        static Field()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Field), new FrameworkPropertyMetadata(typeof(Field)));
        }
    }
}
