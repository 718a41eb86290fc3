using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SwimMeetManager.Views.Wpf.Controls
{
    [ContentProperty("Control")]
    public partial class DataField : UserControl
    {
        // Using a DependencyProperty as the backing store for Control.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ControlProperty =
            DependencyProperty.Register("Control",
            typeof(UIElement), typeof(DataField), new FrameworkPropertyMetadata(OnControlChanged));

        // Using a DependencyProperty as the backing store for Title.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string), typeof(DataField), new FrameworkPropertyMetadata("Title"));

        // Using a DependencyProperty as the backing store for Value.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(object), typeof(DataField), new FrameworkPropertyMetadata("Text22"));

        // Using a DependencyProperty as the backing store for Description.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty DescriptionProperty =
                DependencyProperty.Register("Description",
                typeof(string), typeof(DataField), new FrameworkPropertyMetadata(null));

        // Using a DependencyProperty as the backing store for Tooltip.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty ToolTipTextProperty =
                DependencyProperty.Register("ToolTipText",
                typeof(string), typeof(DataField), new FrameworkPropertyMetadata(null));
        // Using a DependencyProperty as the backing store for Required.  This enables animation, styling, binding, etc...        
        public static readonly DependencyProperty RequiredProperty =
                DependencyProperty.Register("Required",
                typeof(bool), typeof(DataField), new FrameworkPropertyMetadata(false));               
        /// <summary>
        /// InitializeComponent must create ContentControl before the Control property is assigned
        /// from XAML, because OnControlChanged writes into it.
        /// </summary>
        public DataField()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because Control is the content property, the element written inside a DataField in XAML
        /// ends up here.
        /// </summary>
        public UIElement Control
        {
            get => (UIElement)GetValue(ControlProperty);
            set => SetValue(ControlProperty, value);
        }

        /// <summary>
        /// Shows the registered default text until it is set or bound.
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

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        public bool Required
        {
            get => (bool)GetValue(RequiredProperty);
            set => SetValue(RequiredProperty, value);
        }

        /// <summary>
        /// Runs on every change of Control. Clearing first keeps the panel to a single child. The
        /// new control must not already have another parent, or Add throws.
        /// </summary>
        private static void OnControlChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            var thisClass = (DataField) o;

            thisClass.ContentControl.Children.Clear();
            thisClass.ContentControl.Children.Add(thisClass.Control);
        }        
    }
}
