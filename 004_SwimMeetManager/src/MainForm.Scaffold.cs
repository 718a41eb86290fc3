// TEMPORARY BUILD SCAFFOLD, not part of the program. It stands for the main form (MainForm.cs and
// MainForm.Designer.cs) only so that the files which reach the main form (Forms/ViewExtensions,
// Forms/MainFormExtensionMethods, Services/CompetitionLoaderService) compile while MainForm's own
// dependencies are brought into the build. It is deleted when MainForm.cs enters the build; its
// members have MainForm.cs's signatures, and those that need the real form throw.
namespace SwimMeetManager
{
    public partial class MainForm : Form
    {
        internal SwimMeetManager.Forms.WaitForm WaitForm { get; set; }

        public NotifyIcon NotifyIcon { get; } = new NotifyIcon();

        internal string CurrentCompetitionPath { get; set; } = string.Empty;

        internal void InvokeInitCompetition() => throw new NotImplementedException("Build scaffold: MainForm is not in the build yet.");

        internal void InitCompetition() => throw new NotImplementedException("Build scaffold: MainForm is not in the build yet.");

        internal void RefreshSelectedTab() => throw new NotImplementedException("Build scaffold: MainForm is not in the build yet.");

        internal bool CheckDemoVersion() => throw new NotImplementedException("Build scaffold: MainForm is not in the build yet.");
    }
}
