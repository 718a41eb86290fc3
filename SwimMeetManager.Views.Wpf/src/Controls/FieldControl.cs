using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SwimMeetManager.Views.Wpf.Controls
{
    /// <summary>
    /// A lookless control whose template decides how Title, Value, Description, ToolTipText and
    /// Required are shown. The content written inside it in XAML lands in Children.
    /// </summary>
    [ContentProperty("Children")]
    public class FieldControl : Control
    {
        /// <summary>
        /// Holds a single UIElement. Setting it again replaces the previous element.
        /// </summary>
        public static readonly DependencyProperty ChildrenProperty =
            DependencyProperty.Register("Children", typeof(UIElement), typeof(FieldControl));

        // Using a DependencyProperty as the backing store for Title.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string), typeof(FieldControl), new FrameworkPropertyMetadata("Title"));

        // Using a DependencyProperty as the backing store for Value.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(object), typeof(FieldControl), new FrameworkPropertyMetadata("Text22"));

        // Using a DependencyProperty as the backing store for Description.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty DescriptionProperty =
                DependencyProperty.Register("Description",
                typeof(string), typeof(FieldControl), new FrameworkPropertyMetadata(null));

        // Using a DependencyProperty as the backing store for Tooltip.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty ToolTipTextProperty =
                DependencyProperty.Register("ToolTipText",
                typeof(string), typeof(FieldControl), new FrameworkPropertyMetadata(null));
        // Using a DependencyProperty as the backing store for Required.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty RequiredProperty =
                DependencyProperty.Register("Required",
                typeof(bool), typeof(FieldControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Points the default style key at this type so that its own template is applied. Without
        /// it, nothing is rendered.
        /// </summary>
        static FieldControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FieldControl), new FrameworkPropertyMetadata(typeof(FieldControl)));
        }

		/// <summary>
		/// Content serialization lets designers write the nested element instead of a reference.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIElement Children
		{
			get => (UIElement)GetValue(ChildrenProperty);
			set => SetValue(ChildrenProperty, value);
		}

        /// <summary>
        /// Shows "Title" until it is set or bound.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Holds any object. It shows its registered default text until it is set or bound.
        /// </summary>
        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Defaults to null, so a template that binds to it gets no text unless one is supplied.
        /// </summary>
        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// Defaults to null, meaning no tooltip text is supplied.
        /// </summary>
        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        /// <summary>
        /// Defaults to false. Only the template decides how a required field is marked.
        /// </summary>
        public bool Required
        {
            get => (bool)GetValue(RequiredProperty);
            set => SetValue(RequiredProperty, value);
        }
    }
}
