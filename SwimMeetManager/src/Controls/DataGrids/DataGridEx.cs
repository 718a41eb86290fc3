using System.Windows.Forms;

namespace SwimMeetManager.Controls.DataGrids
{
    /// <summary>
    /// DataGridView over a list of T, bound through its own BindingSource, whose Position is the
    /// current row.
    /// </summary>
    public class DataGridEx<T> : DataGridView
    {
        public DataGridEx(bool fullRowSelect, bool multiSelect, bool editable)
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = fullRowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
            MultiSelect = multiSelect;
            ReadOnly = !editable;
        }

        public BindingSource BindingSource { get; } = new();

        /// <summary>
        /// The rows, each shown by the columns' DataPropertyName.
        /// </summary>
        public new IList<T>? DataSource
        {
            get => BindingSource.DataSource as IList<T>;
            set
            {
                BindingSource.DataSource = value;
                // Bound once the rows' type is known, so the columns find their properties.
                base.DataSource = BindingSource;
            }
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            // An editing control of its own, such as the time box, does not tell the grid that the
            // cell changed, and the grid writes back only a changed cell.
            e.Control.TextChanged -= OnEditingControlTextChanged;
            e.Control.TextChanged += OnEditingControlTextChanged;
        }

        private void OnEditingControlTextChanged(object? sender, EventArgs e)
        {
            if (IsCurrentCellInEditMode)
                NotifyCurrentCellDirty(true);
        }
    }
}
