/*
 * Describes one column of a printed table as bindable values: Position orders it among the
 * columns, Title is its header text, Width and MarginRight size it, and Align and HeaderAlign
 * align its cells and its header separately. Nothing here checks that Position values are unique
 * or that Width is positive.
 */
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// One printed column: its place, header, width and right margin, and the alignment of its
    /// cells and of its header.
    /// </summary>
    public class ColumnViewModel : PropertyChangedNotification
    {
        public int Position
        {
            get => GetValue(() => Position);
            set => SetValue(() => Position, value);
        }

        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public double Width
        {
            get => GetValue(() => Width);
            set => SetValue(() => Width, value);
        }

        public double MarginRight
        {
            get => GetValue(() => MarginRight);
            set => SetValue(() => MarginRight, value);
        }

        public TextAlignment Align
        {
            get => GetValue(() => Align);
            set => SetValue(() => Align, value);
        }

        public TextAlignment HeaderAlign
        {
            get => GetValue(() => HeaderAlign);
            set => SetValue(() => HeaderAlign, value);
        }

        /// <summary>
        /// Hiding a column leaves its Position, Width and margin untouched, so showing it again
        /// restores its layout.
        /// </summary>
        public bool Visible
        {
            get => GetValue(() => Visible);
            set => SetValue(() => Visible, value);
        }
    }
}
