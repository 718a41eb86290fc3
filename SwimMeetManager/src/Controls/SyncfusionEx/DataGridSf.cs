using Syncfusion.WinForms.DataGrid;
using System.Windows.Forms;

namespace SwimMeetManager.Controls.SyncfusionEx
{
    /// <summary>
    /// SfDataGrid whose records are view models of type T: the columns show their properties by
    /// MappingName, the record menu's items are enabled and shown by their rules for the selected
    /// record, and the shortcut keys run their actions on it.
    /// </summary>
    public class DataGridSf<T> : SfDataGrid
    {
        public DataGridSf()
        {
            // The rows are shown by the grid's only child, a DataGridView.
            ((DataGridView)Controls[0]).SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            RecordContextMenu.Opening += (s, e) => UpdateMenuItems(RecordContextMenu.Items);
        }

        /// <summary>
        /// Raised when another record is selected, or the selection is cleared.
        /// </summary>
        public event EventHandler? SelectionChanged;

        /// <summary>
        /// The actions run on the selected record when their shortcut is pressed in the grid.
        /// </summary>
        public Dictionary<Shortcut, Action<T>?> ShortcutActions { get; } = new();

        /// <summary>
        /// The selected record, or the default when none is selected.
        /// </summary>
        public new T? SelectedItem
        {
            get => base.SelectedItem is T item ? item : default;
            set => base.SelectedItem = value;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ShortcutActions.TryGetValue((Shortcut)keyData, out var action))
            {
                // As from the menu, nothing runs without a selected record.
                T? item = SelectedItem;
                if (item != null)
                    action?.Invoke(item);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks each item's rules about the selected record as the menu opens; an item without a
        /// rule stays enabled and shown.
        /// </summary>
        private void UpdateMenuItems(ToolStripItemCollection items)
        {
            T? item = SelectedItem;
            if (item == null)
                return;
            foreach (var menuItem in items.OfType<ToolStripMenuItemEx<T>>())
            {
                menuItem.Enabled = menuItem.EnabledFunc?.Invoke(item) ?? true;
                menuItem.Visible = menuItem.VisibleFunc?.Invoke(item) ?? true;
                UpdateMenuItems(menuItem.DropDownItems);
            }
        }
    }
}
