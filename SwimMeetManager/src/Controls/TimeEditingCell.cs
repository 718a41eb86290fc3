namespace SwimMeetManager.Controls
{
    /// <summary>
    /// Grid cell typed into with TimeEditingControl; set it as a text column's CellTemplate.
    /// </summary>
    public class TimeEditingCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(TimeEditingControl);

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Mono's text box cell would put its own text box in the time box's place.
            if (Type.GetType("Mono.Runtime") is null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ((TimeEditingControl)DataGridView.EditingControl).EditingControlFormattedValue = initialFormattedValue;
        }
    }
}
