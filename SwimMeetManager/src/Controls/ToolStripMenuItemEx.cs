/*
 * A menu item that stores its click handler together with two predicates over a T value. The item
 * never calls the predicates itself; callers use them to decide whether the item is enabled and
 * visible.
 */
#nullable disable
namespace SwimMeetManager.Controls
{
    public class ToolStripMenuItemEx<T> : ToolStripMenuItem
    {
        public ToolStripMenuItemEx(string text, Image image, EventHandler onClick, Func<T, bool> enabledFunc, Func<T, bool> visibleFunc) : 
            base(text, image, onClick)
        {
            // The same handler is also passed to the base constructor, so clicking the item runs
            // it.
            this.ClickAction = onClick;
            this.EnabledFunc = enabledFunc;
            this.VisibleFunc = visibleFunc;
        }

        public EventHandler ClickAction { get; }
        public Func<T, bool> EnabledFunc { get; }
        public Func<T, bool> VisibleFunc { get; }
    }
}
