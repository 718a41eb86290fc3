namespace SwimMeetManager.Controls
{
    partial class CompetitionUserControl
    {
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddSession = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddEvent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddCategory = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddIndividualPoints = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddClubPoints = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonAddRecords = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemNewRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecordsFromFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnlineRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerSchedule = new System.Windows.Forms.SplitContainer();
            this.dataGridSchedule = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.EventViewModelBase>();
            this.tabControlLists = new System.Windows.Forms.TabControl();
            this.tabPageCategories = new System.Windows.Forms.TabPage();
            this.dataGridCategories = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.CategoryViewModel>();
            this.tabPageIndividualPoints = new System.Windows.Forms.TabPage();
            this.dataGridIndividualPoints = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.IndividualPointsViewModel>();
            this.tabPageClubPoints = new System.Windows.Forms.TabPage();
            this.dataGridClubPoints = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.ClubPointsViewModel>();
            this.tabPageRecords = new System.Windows.Forms.TabPage();
            this.dataGridRecords = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.RecordViewModel>();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSchedule)).BeginInit();
            this.splitContainerSchedule.Panel2.SuspendLayout();
            this.splitContainerSchedule.SuspendLayout();
            this.tabControlLists.SuspendLayout();
            this.tabPageCategories.SuspendLayout();
            this.tabPageIndividualPoints.SuspendLayout();
            this.tabPageClubPoints.SuspendLayout();
            this.tabPageRecords.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripButtonAddSession, this.toolStripButtonAddEvent, this.toolStripButtonAddPause, this.toolStripSeparator1, this.toolStripButtonAddCategory, this.toolStripButtonAddIndividualPoints, this.toolStripButtonAddClubPoints, this.toolStripDropDownButtonAddRecords });
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 1;
            // 
            // toolStripButtonAddSession
            // 
            this.toolStripButtonAddSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddSession.Name = "toolStripButtonAddSession";
            this.toolStripButtonAddSession.Text = "Přidat půlden";
            // 
            // toolStripButtonAddEvent
            // 
            this.toolStripButtonAddEvent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddEvent.Name = "toolStripButtonAddEvent";
            this.toolStripButtonAddEvent.Text = "Přidat disciplínu";
            // 
            // toolStripButtonAddPause
            // 
            this.toolStripButtonAddPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddPause.Name = "toolStripButtonAddPause";
            this.toolStripButtonAddPause.Text = "Přidat přestávku";
            // 
            // toolStripButtonAddCategory
            // 
            this.toolStripButtonAddCategory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddCategory.Name = "toolStripButtonAddCategory";
            this.toolStripButtonAddCategory.Text = "Přidat kategorii";
            // 
            // toolStripButtonAddIndividualPoints
            // 
            this.toolStripButtonAddIndividualPoints.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddIndividualPoints.Name = "toolStripButtonAddIndividualPoints";
            this.toolStripButtonAddIndividualPoints.Text = "Přidat bodování jednotlivců";
            // 
            // toolStripButtonAddClubPoints
            // 
            this.toolStripButtonAddClubPoints.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddClubPoints.Name = "toolStripButtonAddClubPoints";
            this.toolStripButtonAddClubPoints.Text = "Přidat bodování klubů";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripDropDownButtonAddRecords
            // 
            this.toolStripDropDownButtonAddRecords.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonAddRecords.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripMenuItemNewRecords, this.toolStripMenuItemRecordsFromFile, this.toolStripMenuItemOnlineRecords });
            this.toolStripDropDownButtonAddRecords.Name = "toolStripDropDownButtonAddRecords";
            this.toolStripDropDownButtonAddRecords.Text = "Přidat rekordy";
            // 
            // toolStripMenuItemNewRecords
            // 
            this.toolStripMenuItemNewRecords.Name = "toolStripMenuItemNewRecords";
            this.toolStripMenuItemNewRecords.Text = "Nové";
            // 
            // toolStripMenuItemRecordsFromFile
            // 
            this.toolStripMenuItemRecordsFromFile.Name = "toolStripMenuItemRecordsFromFile";
            this.toolStripMenuItemRecordsFromFile.Text = "Ze souboru";
            // 
            // toolStripMenuItemOnlineRecords
            // 
            this.toolStripMenuItemOnlineRecords.Name = "toolStripMenuItemOnlineRecords";
            this.toolStripMenuItemOnlineRecords.Text = "Online";
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerSchedule);
            this.splitContainerMain.Size = new System.Drawing.Size(1468, 782);
            this.splitContainerMain.SplitterDistance = 420;
            this.splitContainerMain.TabIndex = 0;
            this.splitContainerMain.Tag = "CompetitionMain";
            // 
            // splitContainerSchedule
            // 
            this.splitContainerSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSchedule.Name = "splitContainerSchedule";
            this.splitContainerSchedule.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerSchedule.Panel1.Controls.Add(this.dataGridSchedule);
            this.splitContainerSchedule.Panel2.Controls.Add(this.tabControlLists);
            this.splitContainerSchedule.Size = new System.Drawing.Size(1044, 782);
            this.splitContainerSchedule.SplitterDistance = 480;
            this.splitContainerSchedule.TabIndex = 0;
            this.splitContainerSchedule.Tag = "CompetitionSchedule";
            // 
            // dataGridSchedule
            // 
            this.dataGridSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridSchedule.Name = "dataGridSchedule";
            this.dataGridSchedule.TabIndex = 0;
            // 
            // tabControlLists
            // 
            this.tabControlLists.Controls.Add(this.tabPageCategories);
            this.tabControlLists.Controls.Add(this.tabPageIndividualPoints);
            this.tabControlLists.Controls.Add(this.tabPageClubPoints);
            this.tabControlLists.Controls.Add(this.tabPageRecords);
            this.tabControlLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlLists.Name = "tabControlLists";
            this.tabControlLists.SelectedIndex = 0;
            this.tabControlLists.TabIndex = 0;
            // 
            // tabPageCategories
            // 
            this.tabPageCategories.Controls.Add(this.dataGridCategories);
            this.tabPageCategories.Name = "tabPageCategories";
            this.tabPageCategories.TabIndex = 0;
            this.tabPageCategories.Text = "Kategorie";
            this.tabPageCategories.UseVisualStyleBackColor = true;
            // 
            // dataGridCategories
            // 
            this.dataGridCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridCategories.Name = "dataGridCategories";
            this.dataGridCategories.TabIndex = 0;
            // 
            // tabPageIndividualPoints
            // 
            this.tabPageIndividualPoints.Controls.Add(this.dataGridIndividualPoints);
            this.tabPageIndividualPoints.Name = "tabPageIndividualPoints";
            this.tabPageIndividualPoints.TabIndex = 1;
            this.tabPageIndividualPoints.Text = "Bodování jednotlivců";
            this.tabPageIndividualPoints.UseVisualStyleBackColor = true;
            // 
            // dataGridIndividualPoints
            // 
            this.dataGridIndividualPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridIndividualPoints.Name = "dataGridIndividualPoints";
            this.dataGridIndividualPoints.TabIndex = 0;
            // 
            // tabPageClubPoints
            // 
            this.tabPageClubPoints.Controls.Add(this.dataGridClubPoints);
            this.tabPageClubPoints.Name = "tabPageClubPoints";
            this.tabPageClubPoints.TabIndex = 2;
            this.tabPageClubPoints.Text = "Bodování klubů";
            this.tabPageClubPoints.UseVisualStyleBackColor = true;
            // 
            // dataGridClubPoints
            // 
            this.dataGridClubPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridClubPoints.Name = "dataGridClubPoints";
            this.dataGridClubPoints.TabIndex = 0;
            // 
            // tabPageRecords
            // 
            this.tabPageRecords.Controls.Add(this.dataGridRecords);
            this.tabPageRecords.Name = "tabPageRecords";
            this.tabPageRecords.TabIndex = 3;
            this.tabPageRecords.Text = "Rekordy";
            this.tabPageRecords.UseVisualStyleBackColor = true;
            // 
            // dataGridRecords
            // 
            this.dataGridRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridRecords.Name = "dataGridRecords";
            this.dataGridRecords.TabIndex = 0;
            // 
            // CompetitionUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStrip);
            this.Name = "CompetitionUserControl";
            this.Size = new System.Drawing.Size(1468, 807);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tabPageCategories.ResumeLayout(false);
            this.tabPageIndividualPoints.ResumeLayout(false);
            this.tabPageClubPoints.ResumeLayout(false);
            this.tabPageRecords.ResumeLayout(false);
            this.tabControlLists.ResumeLayout(false);
            this.splitContainerSchedule.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSchedule)).EndInit();
            this.splitContainerSchedule.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddSession;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddEvent;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddPause;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddCategory;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddIndividualPoints;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddClubPoints;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAddRecords;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNewRecords;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRecordsFromFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOnlineRecords;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerSchedule;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.EventViewModelBase> dataGridSchedule;
        private System.Windows.Forms.TabControl tabControlLists;
        private System.Windows.Forms.TabPage tabPageCategories;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.CategoryViewModel> dataGridCategories;
        private System.Windows.Forms.TabPage tabPageIndividualPoints;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.IndividualPointsViewModel> dataGridIndividualPoints;
        private System.Windows.Forms.TabPage tabPageClubPoints;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.ClubPointsViewModel> dataGridClubPoints;
        private System.Windows.Forms.TabPage tabPageRecords;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Competition.RecordViewModel> dataGridRecords;
    }
}
