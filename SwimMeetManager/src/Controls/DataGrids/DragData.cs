/*
 * Holds one dragged item, passed untyped, during grid drag-and-drop.
 */
namespace SwimMeetManager.Controls.DataGrids
{
    public class DragData
    {
        public DragData(object item)
        {
            Item = item;
        }
        public object Item { get; }
    }
}
