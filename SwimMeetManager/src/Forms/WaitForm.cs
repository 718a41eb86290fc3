namespace SwimMeetManager.Forms
{
    /// <summary>
    /// Small window with a message, shown while a long job runs; its caller shows it and closes it
    /// when the job ends.
    /// </summary>
    public partial class WaitForm : Form
    {
        public WaitForm(string message)
        {
            InitializeComponent();
            this.labelMessage.Text = message;
        }
    }
}
