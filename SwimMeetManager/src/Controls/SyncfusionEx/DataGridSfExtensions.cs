/*
 * Provides chainable extension methods that configure a generic DataGridSf grid: they add text,
 * checkbox and image columns, build its record context menu and keyboard shortcuts, and replace
 * its filter and sort settings. Column and filter helpers return the grid so calls can be chained.
 * AddMainMenuItem instead returns the new menu item, so AddChildMenuItem and AddChildMenuSeparator
 * can then fill its submenu. Menu clicks and shortcuts both act on the grid's SelectedItem. They
 * share the grid's ShortcutActions map, which AddMainMenuItem fills through AddShortcutAction when
 * a shortcut is given.
 */
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System.ComponentModel;
using System.Windows.Forms;


namespace SwimMeetManager.Controls.SyncfusionEx
{
    /// <summary>
    /// Container for extension methods to start using a DataGrid in SwimMeetManager
    /// </summary>
    public static class DataGridSfExtensions
    {
        // Text column
        public static DataGridSf<T> AddTextColumn<T>(
            this DataGridSf<T> dataGrid,
            string header,
            string propertyName,
            bool? bold = null,
            bool wrapLines = false,
            AutoSizeColumnsMode autoSizeMode = AutoSizeColumnsMode.None,
            bool visible = true,
            HorizontalAlignment? horizontalAlignment = null,
            double? width = null)
        {
            var column = new GridTextColumn
            {
                MappingName = propertyName,
                HeaderText = header,
                AutoSizeColumnsMode = autoSizeMode,
                AllowTextWrapping = wrapLines,
                Visible = visible
            };
            // Width, alignment and bold are changed only when given, so a null argument keeps the
            // column's own default.
            if (width != null)
            {
                column.Width = (double)width;
            }
            if (horizontalAlignment is not null)
            {
                column.CellStyle.HorizontalAlignment = (HorizontalAlignment)horizontalAlignment;
            }
            if (bold is not null)
            {
                column.CellStyle.Font.Bold = (bool) bold;
            }
            dataGrid.Columns.Add(column);
            return dataGrid; // Enable method chaining
        }

        // Checkbox column
        public static DataGridSf<T> AddCheckboxColumn<T>(
            this DataGridSf<T> dataGrid,
            string header,
            string propertyName,
            bool editable = true,
            AutoSizeColumnsMode autoSizeMode = AutoSizeColumnsMode.LastColumnFill)
        {
            // Unlike text columns, checkbox columns default to LastColumnFill, so a checkbox added
            // last stretches to fill the remaining grid width.
            GridCheckBoxColumn column = new GridCheckBoxColumn
            {
                MappingName = propertyName,
                HeaderText = header,
                AutoSizeColumnsMode = autoSizeMode,
                AllowEditing = editable
            };
            dataGrid.Columns.Add(column);
            return dataGrid; // Enable method chaining
        }

        // Image column
        public static DataGridSf<T> AddImageColumn<T>(
            this DataGridSf<T> dataGrid, 
            string header, 
            string propertyName, 
                          string? description = null)
        {
            // Image columns get a fixed width of 30 with auto-sizing turned off.
            GridImageColumn column = new GridImageColumn
            {
                MappingName = propertyName,
                HeaderText = header,
                AutoSizeColumnsMode = AutoSizeColumnsMode.None,
                Width = 30.0
            };
            dataGrid.Columns.Add(column);
            return dataGrid; // Enable method chaining
        }
        public static DataGridSf<T> AddMenuItem<T>(
            this DataGridSf<T> dataGrid,
            string header,
            System.Drawing.Image? image = null,
            Shortcut? shortcut = null,
            Action<T>? onClickAction = null,
            Func<T, bool>? enabledFunc = null,
            Func<T, bool>? visibleFunc = null)

        {
            // The created menu item is discarded so this overload can return the grid for
            // chaining; use AddMainMenuItem when a submenu must be attached.
            AddMainMenuItem<T>(dataGrid, header, image, shortcut, onClickAction, enabledFunc, visibleFunc); 
            return dataGrid;
        }
        public static ToolStripMenuItemEx<T> AddMainMenuItem<T>(
            this DataGridSf<T> dataGrid,
            string header,
            System.Drawing.Image? image = null,
            Shortcut? shortcut = null,
            Action<T>? onClickAction = null,
            Func<T, bool>? enabledFunc = null,
            Func<T, bool>? visibleFunc = null)
        {
            // SelectedItem is read when the item is clicked, not when the menu is built. With no
            // selection, or no action given, the click does nothing.
            var menuItem = new ToolStripMenuItemEx<T>(header, image, (s, e) =>
            {
                T? item = dataGrid.SelectedItem;
                if (item != null)
                    onClickAction?.Invoke(item);
            }, enabledFunc, visibleFunc);

            // The shortcut is both shown on the menu item and stored in the grid's
            // ShortcutActions, so the same action is reached from the keyboard.
            if (shortcut != null)
            {
                // Shortcut enum values are defined as Keys combinations, so this cast keeps the
                // same key chord.
                menuItem.ShortcutKeys = (Keys)shortcut;
                dataGrid.AddShortcutAction((Shortcut)shortcut, onClickAction);
            }

            dataGrid.RecordContextMenu.Items.Add(menuItem);
            return menuItem;
        }
        public static ToolStripMenuItemEx<T> AddChildMenuItem<T>(
            this ToolStripMenuItemEx<T> menuItem,
            DataGridSf<T> dataGrid,
            string header,
            System.Drawing.Image? image = null,
            Action<T>? onClickAction = null,
            Func<T, bool>? enabledFunc = null,
            Func<T, bool>? visibleFunc = null)
        {
            var childMenuItem = new ToolStripMenuItemEx<T>(header, image, (s, e) =>
            {
                T? item = dataGrid.SelectedItem;
                if (item != null)
                    onClickAction?.Invoke(item);
            }, enabledFunc, visibleFunc);

            menuItem.DropDownItems.Add(childMenuItem);
            // The parent is returned, not the child, so several AddChildMenuItem calls can be
            // chained onto one submenu.
            return menuItem;
        }


        public static ToolStripMenuItemEx<T> AddChildMenuSeparator<T>(
            this ToolStripMenuItemEx<T> menuItem,
            DataGridSf<T> dataGrid)
        {
            // The "-" text entry serves as the separator between groups in the submenu.
            menuItem.DropDownItems.Add("-");
            return menuItem;
        }

        public static DataGridSf<T> AddMenuSeparator<T>(this DataGridSf<T> dataGrid)
        {
            dataGrid.RecordContextMenu.Items.Add("-");
            return dataGrid;
        }

        public static DataGridSf<T> AddShortcutAction<T>(
            this DataGridSf<T> dataGrid,
            Shortcut shortcut,
            Action<T>? onClickAction)
        {
            // The indexer overwrites any action already stored for this shortcut, so the last
            // registration wins. A null action is stored as given.
            dataGrid.ShortcutActions[shortcut] = onClickAction;
            return dataGrid;
        }


        public static DataGridSf<T> UpdateFilter<T>(
            this DataGridSf<T> dataGrid,
            string columnName,
            object? filterValue)
        {
            var column = dataGrid.Columns[columnName];
            // Existing predicates are cleared first, so the column keeps a single Equals filter on
            // filterValue rather than adding to earlier ones.
            column.FilterPredicates.Clear();
            column.FilterPredicates.Add(new FilterPredicate
            {
                FilterType = FilterType.Equals,
                FilterValue = filterValue
            });
            return dataGrid; // Enable method chaining
        }

        public static DataGridSf<T> UpdateSorting<T>(
            this DataGridSf<T> dataGrid,
            string columnName)
        {
            // All previous sort columns are removed, so the grid ends up sorted by this one column
            // only, using the default direction of SortColumnDescription.
            dataGrid.SortColumnDescriptions.Clear();
            dataGrid.SortColumnDescriptions.Add(new SortColumnDescription
            {
                ColumnName = columnName
            });
            return dataGrid; // Enable method chaining
        }
    }
}
