using System.Windows.Forms;

namespace SwimMeetManager.Controls.DataGrids
{
    public class DataGridEditing<T> : DataGridEx<T>
    {
        public event EventHandler<EventArgs> MoveNextRow;
        public event EventHandler<EventArgs> MovePrevRow;
        /// <summary>
        /// Editable grid that starts editing as soon as a writable cell is entered and raises
        /// MoveNextRow and MovePrevRow at the ends of the rows.
        /// </summary>
        public DataGridEditing() : base(false, false, true)
        {
        }
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellEnter(e);
            if (!Columns[e.ColumnIndex].ReadOnly)
            {
                // Editing begins on entry so typing goes straight into the cell without an extra
                // click.
                BeginEdit(false);
                // Before adding we remove in case it was already added.
                // This prevents from adding the same handler twice.
                if (EditingControl != null)
                {
                    EditingControl.PreviewKeyDown -= OnKeyPressed;
                    EditingControl.PreviewKeyDown += OnKeyPressed;
                }
            }
        }

        protected override void OnCellLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellLeave(e);
            if (EditingControl != null)
            {
                // Detaching on leave keeps a reused editing control from reacting to keys for a
                // cell that is no longer current.
                EditingControl.PreviewKeyDown -= OnKeyPressed;
            }
        }

        private void OnKeyPressed(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.IsInputKey = true;
                // We do not 'EndEdit' here.
                // If we do, the enter will cause the value to be sent to the server immediately.
                MoveNextRow?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyData == Keys.Down)
            {
                // In order for the ProcessDataGridViewKey to be called to simulate the enter when down is pressed, we need to set IsInputKey to true
                e.IsInputKey = true;
                EndEdit();
                // The postfix increment leaves pos at the old position; with 5 rows, pos equals 4
                // only when the move started on the last row, which raises MoveNextRow.
                int pos = BindingSource.Position++;
                if (pos == Rows.Count - 1)
                    MoveNextRow?.Invoke(this, EventArgs.Empty);
                // Editing restarts on the new current row so arrow navigation stays in edit mode.
                BeginEdit(false);
            }
            else if (e.KeyData == Keys.Up)
            {
                // In order for the ProcessDataGridViewKey to be called to simulate the enter when up is pressed, we need to set IsInputKey to true
                e.IsInputKey = true;
                EndEdit();
                // pos keeps the position before the decrement, so MovePrevRow fires only when the
                // move started on the first row.
                int pos = BindingSource.Position--;
                if (pos == 0)
                    MovePrevRow?.Invoke(this, EventArgs.Empty);
                BeginEdit(false);
            }
        }
    }
}
