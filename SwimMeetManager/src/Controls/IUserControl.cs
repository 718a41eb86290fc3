namespace SwimMeetManager.Controls
{
    /// <summary>
    /// A tab's user control as MainForm drives it: InitData and RefreshAll each time the tab is
    /// shown or a competition is loaded, ClearAll when the competition is closed.
    /// </summary>
    public interface IUserControl
    {
        /// <summary>
        /// Reads the data the control shows from the open competition.
        /// </summary>
        void InitData();

        /// <summary>
        /// Shows the data read by InitData.
        /// </summary>
        void RefreshAll();

        /// <summary>
        /// Empties the control.
        /// </summary>
        void ClearAll();
    }
}
