/*
 * Makes a TextBoxTime usable as the in-cell editor of a DataGridView by implementing
 * IDataGridViewEditingControl. The grid reads and writes the cell value through Text, copies the
 * cell's font and colours onto the control, and asks EditingControlWantsInputKey which keys the
 * control keeps for itself. Shift with Down, Up, Home or End raises one of four navigation events,
 * but only when a handler is attached.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace SwimMeetManager.Controls
{
    public class TimeEditingControl : TextBoxTime, IDataGridViewEditingControl
    {
        public event EventHandler KeyNextKeyPressed;
        public event EventHandler KeyPrewKeyPressed;
        public event EventHandler KeyFirstEntryKeyPressed;
        public event EventHandler KeyLastEntryKeyPressed;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            BackColor = dataGridViewCellStyle.BackColor;
            ForeColor = dataGridViewCellStyle.ForeColor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridView? EditingControlDataGridView { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditingControlFormattedValue
        {
            // Null text is returned as an empty string, so the grid never receives null as the
            // formatted value.
            get { return Text ?? string.Empty; }
            [param: AllowNull]
            set
            {
                // Handle only nonnull strings; null is not a valid string here.
                if (value is string s)
                {
                    Text = s;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int EditingControlRowIndex { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EditingControlValueChanged { get; set; }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode removes the modifier bits, so Left and Right stay with the
            // control even with Shift or Ctrl held.
            Keys key = (keyData & Keys.KeyCode);

            if (key == Keys.Left || key == Keys.Right)
            {
                return true;
            }

            // The sender passed is the boxed row index, not this control. Without a handler the
            // key is not consumed here and falls through to the later checks.
            if (keyData == (Keys.Shift | Keys.Down) && KeyNextKeyPressed is not null)
            {
                KeyNextKeyPressed(EditingControlRowIndex, EventArgs.Empty);
                return true;
            }

            if (keyData == (Keys.Shift | Keys.Up) && KeyPrewKeyPressed is not null)
            {
                KeyPrewKeyPressed(EditingControlRowIndex, EventArgs.Empty);
                return true;
            }

            if (keyData == (Keys.Shift | Keys.Home) && KeyFirstEntryKeyPressed is not null)
            {
                KeyFirstEntryKeyPressed(EditingControlRowIndex, EventArgs.Empty);
                return true;
            }

            if (keyData == (Keys.Shift | Keys.End) && KeyLastEntryKeyPressed is not null)
            {
                KeyLastEntryKeyPressed(EditingControlRowIndex, EventArgs.Empty);
                return true;
            }

            // This is an exact comparison, so only unmodified Down, Up, Enter and Tab match.
            if (keyData == Keys.Down || keyData == Keys.Up || keyData == Keys.Enter || keyData == Keys.Tab)
            {
                return true;
            }

            // The char cast keeps only the low 16 bits, which drops the modifier bits: D5 (0x35)
            // becomes '5', and Shift+D5 (0x10035) also becomes '5'. Back (8) becomes a control
            // character.
            if (char.IsNumber((char)keyData) || char.IsControl((char)keyData))
            {
                return true;
            }

            // Any other key goes to the control only when the grid does not want it.
            return !dataGridViewWantsInputKey;
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// Does nothing, so selectAll is ignored and the text and caret stay as they are.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange => false;
    }
}
