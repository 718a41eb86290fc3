namespace SwimMeetManager.Controls
{
    partial class ResultsUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.sessionLabel = new System.Windows.Forms.ToolStripLabel();
            this.sessionComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.genderLabel = new System.Windows.Forms.ToolStripLabel();
            this.genderComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.categoryLabel = new System.Windows.Forms.ToolStripLabel();
            this.categoryComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.birthYearLabel = new System.Windows.Forms.ToolStripLabel();
            this.birthYearComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadResultsButton = new System.Windows.Forms.ToolStripButton();
            this.printResultsButton = new System.Windows.Forms.ToolStripButton();
            this.printDiplomasButton = new System.Windows.Forms.ToolStripButton();
            this.printPointsDiplomasButton = new System.Windows.Forms.ToolStripButton();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerEvents = new System.Windows.Forms.SplitContainer();
            this.splitContainerHeat = new System.Windows.Forms.SplitContainer();
            this.splitContainerEntries = new System.Windows.Forms.SplitContainer();
            this.tabControlResults = new System.Windows.Forms.TabControl();
            this.tabPageResults = new System.Windows.Forms.TabPage();
            this.tabPageRecords = new System.Windows.Forms.TabPage();
            this.tabPageClubPoints = new System.Windows.Forms.TabPage();
            this.clubPointsToolStrip = new System.Windows.Forms.ToolStrip();
            this.clubPointsComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.tabPageIndividualPoints = new System.Windows.Forms.TabPage();
            this.individualPointsToolStrip = new System.Windows.Forms.ToolStrip();
            this.individualPointsComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEvents)).BeginInit();
            this.splitContainerEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeat)).BeginInit();
            this.splitContainerHeat.Panel1.SuspendLayout();
            this.splitContainerHeat.Panel2.SuspendLayout();
            this.splitContainerHeat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEntries)).BeginInit();
            this.splitContainerEntries.SuspendLayout();
            this.tabControlResults.SuspendLayout();
            this.tabPageClubPoints.SuspendLayout();
            this.clubPointsToolStrip.SuspendLayout();
            this.tabPageIndividualPoints.SuspendLayout();
            this.individualPointsToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sessionLabel,
            this.sessionComboBox,
            this.toolStripSeparator1,
            this.genderLabel,
            this.genderComboBox,
            this.categoryLabel,
            this.categoryComboBox,
            this.birthYearLabel,
            this.birthYearComboBox,
            this.toolStripSeparator2,
            this.loadResultsButton,
            this.printResultsButton,
            this.printDiplomasButton,
            this.printPointsDiplomasButton});
            this.toolStrip.Name = "toolStrip";
            // 
            // sessionLabel
            // 
            this.sessionLabel.Name = "sessionLabel";
            this.sessionLabel.Text = "Část:";
            // 
            // sessionComboBox
            // 
            this.sessionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sessionComboBox.Name = "sessionComboBox";
            this.sessionComboBox.Size = new System.Drawing.Size(160, 25);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // genderLabel
            // 
            this.genderLabel.Name = "genderLabel";
            this.genderLabel.Text = "Pohlaví:";
            // 
            // genderComboBox
            // 
            this.genderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.genderComboBox.Name = "genderComboBox";
            this.genderComboBox.Size = new System.Drawing.Size(90, 25);
            // 
            // categoryLabel
            // 
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Text = "Kategorie:";
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.Size = new System.Drawing.Size(140, 25);
            // 
            // birthYearLabel
            // 
            this.birthYearLabel.Name = "birthYearLabel";
            this.birthYearLabel.Text = "Ročník:";
            // 
            // birthYearComboBox
            // 
            this.birthYearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.birthYearComboBox.Name = "birthYearComboBox";
            this.birthYearComboBox.Size = new System.Drawing.Size(110, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // loadResultsButton
            // 
            this.loadResultsButton.Name = "loadResultsButton";
            this.loadResultsButton.Text = "Načíst časy";
            // 
            // printResultsButton
            // 
            this.printResultsButton.Name = "printResultsButton";
            this.printResultsButton.Text = "Tisk výsledků";
            // 
            // printDiplomasButton
            // 
            this.printDiplomasButton.Name = "printDiplomasButton";
            this.printDiplomasButton.Text = "Diplomy";
            // 
            // printPointsDiplomasButton
            // 
            this.printPointsDiplomasButton.Name = "printPointsDiplomasButton";
            this.printPointsDiplomasButton.Text = "Diplomy bodování";
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerEvents);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerHeat);
            this.splitContainerMain.Tag = "ResultsMain";
            // 
            // splitContainerEvents
            // 
            this.splitContainerEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEvents.Name = "splitContainerEvents";
            this.splitContainerEvents.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerEvents.Tag = "ResultsEvents";
            // 
            // splitContainerHeat
            // 
            this.splitContainerHeat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerHeat.Name = "splitContainerHeat";
            this.splitContainerHeat.Panel1.Controls.Add(this.splitContainerEntries);
            this.splitContainerHeat.Panel2.Controls.Add(this.tabControlResults);
            this.splitContainerHeat.Tag = "ResultsHeat";
            // 
            // splitContainerEntries
            // 
            this.splitContainerEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEntries.Name = "splitContainerEntries";
            this.splitContainerEntries.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerEntries.Tag = "ResultsEntries";
            // 
            // tabControlResults
            // 
            this.tabControlResults.Controls.Add(this.tabPageResults);
            this.tabControlResults.Controls.Add(this.tabPageRecords);
            this.tabControlResults.Controls.Add(this.tabPageClubPoints);
            this.tabControlResults.Controls.Add(this.tabPageIndividualPoints);
            this.tabControlResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlResults.Name = "tabControlResults";
            this.tabControlResults.SelectedIndex = 0;
            // 
            // tabPageResults
            // 
            this.tabPageResults.Name = "tabPageResults";
            this.tabPageResults.Text = "Výsledky";
            this.tabPageResults.UseVisualStyleBackColor = true;
            // 
            // tabPageRecords
            // 
            this.tabPageRecords.Name = "tabPageRecords";
            this.tabPageRecords.Text = "Rekordy";
            this.tabPageRecords.UseVisualStyleBackColor = true;
            // 
            // tabPageClubPoints
            // 
            this.tabPageClubPoints.Controls.Add(this.clubPointsToolStrip);
            this.tabPageClubPoints.Name = "tabPageClubPoints";
            this.tabPageClubPoints.Text = "Body družstev";
            this.tabPageClubPoints.UseVisualStyleBackColor = true;
            // 
            // clubPointsToolStrip
            // 
            this.clubPointsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clubPointsComboBox});
            this.clubPointsToolStrip.Name = "clubPointsToolStrip";
            // 
            // clubPointsComboBox
            // 
            this.clubPointsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clubPointsComboBox.Name = "clubPointsComboBox";
            this.clubPointsComboBox.Size = new System.Drawing.Size(200, 25);
            // 
            // tabPageIndividualPoints
            // 
            this.tabPageIndividualPoints.Controls.Add(this.individualPointsToolStrip);
            this.tabPageIndividualPoints.Name = "tabPageIndividualPoints";
            this.tabPageIndividualPoints.Text = "Body jednotlivců";
            this.tabPageIndividualPoints.UseVisualStyleBackColor = true;
            // 
            // individualPointsToolStrip
            // 
            this.individualPointsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.individualPointsComboBox});
            this.individualPointsToolStrip.Name = "individualPointsToolStrip";
            // 
            // individualPointsComboBox
            // 
            this.individualPointsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.individualPointsComboBox.Name = "individualPointsComboBox";
            this.individualPointsComboBox.Size = new System.Drawing.Size(200, 25);
            // 
            // ResultsUserControl
            // 
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStrip);
            this.Name = "ResultsUserControl";
            this.Size = new System.Drawing.Size(1400, 760);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEvents)).EndInit();
            this.splitContainerEvents.ResumeLayout(false);
            this.splitContainerHeat.Panel1.ResumeLayout(false);
            this.splitContainerHeat.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeat)).EndInit();
            this.splitContainerHeat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEntries)).EndInit();
            this.splitContainerEntries.ResumeLayout(false);
            this.tabControlResults.ResumeLayout(false);
            this.tabPageClubPoints.ResumeLayout(false);
            this.tabPageClubPoints.PerformLayout();
            this.clubPointsToolStrip.ResumeLayout(false);
            this.clubPointsToolStrip.PerformLayout();
            this.tabPageIndividualPoints.ResumeLayout(false);
            this.tabPageIndividualPoints.PerformLayout();
            this.individualPointsToolStrip.ResumeLayout(false);
            this.individualPointsToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel sessionLabel;
        private System.Windows.Forms.ToolStripComboBox sessionComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel genderLabel;
        private System.Windows.Forms.ToolStripComboBox genderComboBox;
        private System.Windows.Forms.ToolStripLabel categoryLabel;
        private System.Windows.Forms.ToolStripComboBox categoryComboBox;
        private System.Windows.Forms.ToolStripLabel birthYearLabel;
        private System.Windows.Forms.ToolStripComboBox birthYearComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton loadResultsButton;
        private System.Windows.Forms.ToolStripButton printResultsButton;
        private System.Windows.Forms.ToolStripButton printDiplomasButton;
        private System.Windows.Forms.ToolStripButton printPointsDiplomasButton;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerEvents;
        private System.Windows.Forms.SplitContainer splitContainerHeat;
        private System.Windows.Forms.SplitContainer splitContainerEntries;
        private System.Windows.Forms.TabControl tabControlResults;
        private System.Windows.Forms.TabPage tabPageResults;
        private System.Windows.Forms.TabPage tabPageRecords;
        private System.Windows.Forms.TabPage tabPageClubPoints;
        private System.Windows.Forms.ToolStrip clubPointsToolStrip;
        private System.Windows.Forms.ToolStripComboBox clubPointsComboBox;
        private System.Windows.Forms.TabPage tabPageIndividualPoints;
        private System.Windows.Forms.ToolStrip individualPointsToolStrip;
        private System.Windows.Forms.ToolStripComboBox individualPointsComboBox;
    }
}
