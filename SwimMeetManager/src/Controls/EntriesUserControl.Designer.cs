namespace SwimMeetManager.Controls
{
    partial class EntriesUserControl
    {
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddClub = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveAllClubs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddCompetitor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddEntry = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddRelay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRemoveReserves = new System.Windows.Forms.ToolStripButton();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerClubs = new System.Windows.Forms.SplitContainer();
            this.dataGridClubs = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.ClubViewModel>();
            this.splitContainerCompetitors = new System.Windows.Forms.SplitContainer();
            this.dataGridCompetitors = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.CompetitorViewModel>();
            this.dataGridEntries = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.IndividualEntryViewModel>();
            this.splitContainerRelays = new System.Windows.Forms.SplitContainer();
            this.dataGridRelayEvents = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.RelayEventViewModel>();
            this.dataGridRelays = new SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.RelayViewModel>();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerClubs)).BeginInit();
            this.splitContainerClubs.Panel1.SuspendLayout();
            this.splitContainerClubs.Panel2.SuspendLayout();
            this.splitContainerClubs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerCompetitors)).BeginInit();
            this.splitContainerCompetitors.Panel1.SuspendLayout();
            this.splitContainerCompetitors.Panel2.SuspendLayout();
            this.splitContainerCompetitors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRelays)).BeginInit();
            this.splitContainerRelays.Panel1.SuspendLayout();
            this.splitContainerRelays.Panel2.SuspendLayout();
            this.splitContainerRelays.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddClub,
            this.toolStripButtonRemoveAllClubs,
            this.toolStripSeparator1,
            this.toolStripButtonAddCompetitor,
            this.toolStripButtonAddEntry,
            this.toolStripSeparator2,
            this.toolStripButtonAddRelay,
            this.toolStripSeparator3,
            this.toolStripButtonRemoveReserves});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1468, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripButtonAddClub
            // 
            this.toolStripButtonAddClub.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddClub.Name = "toolStripButtonAddClub";
            this.toolStripButtonAddClub.Text = "Přidat klub";
            // 
            // toolStripButtonRemoveAllClubs
            // 
            this.toolStripButtonRemoveAllClubs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRemoveAllClubs.Name = "toolStripButtonRemoveAllClubs";
            this.toolStripButtonRemoveAllClubs.Text = "Smazat všechny kluby";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButtonAddCompetitor
            // 
            this.toolStripButtonAddCompetitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddCompetitor.Name = "toolStripButtonAddCompetitor";
            this.toolStripButtonAddCompetitor.Text = "Přidat závodníka";
            // 
            // toolStripButtonAddEntry
            // 
            this.toolStripButtonAddEntry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddEntry.Name = "toolStripButtonAddEntry";
            this.toolStripButtonAddEntry.Text = "Přidat přihlášku";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButtonAddRelay
            // 
            this.toolStripButtonAddRelay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddRelay.Name = "toolStripButtonAddRelay";
            this.toolStripButtonAddRelay.Text = "Přidat štafetu";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripButtonRemoveReserves
            // 
            this.toolStripButtonRemoveReserves.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRemoveReserves.Name = "toolStripButtonRemoveReserves";
            this.toolStripButtonRemoveReserves.Text = "Odstranit náhradníky...";
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 25);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerClubs);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerRelays);
            this.splitContainerMain.Size = new System.Drawing.Size(1468, 782);
            this.splitContainerMain.SplitterDistance = 500;
            this.splitContainerMain.TabIndex = 1;
            this.splitContainerMain.Tag = "EntriesMain";
            // 
            // splitContainerClubs
            // 
            this.splitContainerClubs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerClubs.Location = new System.Drawing.Point(0, 0);
            this.splitContainerClubs.Name = "splitContainerClubs";
            this.splitContainerClubs.Panel1.Controls.Add(this.dataGridClubs);
            this.splitContainerClubs.Panel2.Controls.Add(this.splitContainerCompetitors);
            this.splitContainerClubs.Size = new System.Drawing.Size(1468, 500);
            this.splitContainerClubs.SplitterDistance = 480;
            this.splitContainerClubs.TabIndex = 0;
            this.splitContainerClubs.Tag = "EntriesClubs";
            // 
            // dataGridClubs
            // 
            this.dataGridClubs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridClubs.Location = new System.Drawing.Point(0, 0);
            this.dataGridClubs.Name = "dataGridClubs";
            this.dataGridClubs.Size = new System.Drawing.Size(480, 500);
            this.dataGridClubs.TabIndex = 0;
            // 
            // splitContainerCompetitors
            // 
            this.splitContainerCompetitors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerCompetitors.Location = new System.Drawing.Point(0, 0);
            this.splitContainerCompetitors.Name = "splitContainerCompetitors";
            this.splitContainerCompetitors.Panel1.Controls.Add(this.dataGridCompetitors);
            this.splitContainerCompetitors.Panel2.Controls.Add(this.dataGridEntries);
            this.splitContainerCompetitors.Size = new System.Drawing.Size(984, 500);
            this.splitContainerCompetitors.SplitterDistance = 420;
            this.splitContainerCompetitors.TabIndex = 0;
            this.splitContainerCompetitors.Tag = "EntriesCompetitors";
            // 
            // dataGridCompetitors
            // 
            this.dataGridCompetitors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridCompetitors.Location = new System.Drawing.Point(0, 0);
            this.dataGridCompetitors.Name = "dataGridCompetitors";
            this.dataGridCompetitors.Size = new System.Drawing.Size(420, 500);
            this.dataGridCompetitors.TabIndex = 0;
            // 
            // dataGridEntries
            // 
            this.dataGridEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridEntries.Location = new System.Drawing.Point(0, 0);
            this.dataGridEntries.Name = "dataGridEntries";
            this.dataGridEntries.Size = new System.Drawing.Size(560, 500);
            this.dataGridEntries.TabIndex = 0;
            // 
            // splitContainerRelays
            // 
            this.splitContainerRelays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerRelays.Location = new System.Drawing.Point(0, 0);
            this.splitContainerRelays.Name = "splitContainerRelays";
            this.splitContainerRelays.Panel1.Controls.Add(this.dataGridRelayEvents);
            this.splitContainerRelays.Panel2.Controls.Add(this.dataGridRelays);
            this.splitContainerRelays.Size = new System.Drawing.Size(1468, 278);
            this.splitContainerRelays.SplitterDistance = 480;
            this.splitContainerRelays.TabIndex = 0;
            this.splitContainerRelays.Tag = "EntriesRelays";
            // 
            // dataGridRelayEvents
            // 
            this.dataGridRelayEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridRelayEvents.Location = new System.Drawing.Point(0, 0);
            this.dataGridRelayEvents.Name = "dataGridRelayEvents";
            this.dataGridRelayEvents.Size = new System.Drawing.Size(480, 278);
            this.dataGridRelayEvents.TabIndex = 0;
            // 
            // dataGridRelays
            // 
            this.dataGridRelays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridRelays.Location = new System.Drawing.Point(0, 0);
            this.dataGridRelays.Name = "dataGridRelays";
            this.dataGridRelays.Size = new System.Drawing.Size(984, 278);
            this.dataGridRelays.TabIndex = 0;
            // 
            // EntriesUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStrip);
            this.Name = "EntriesUserControl";
            this.Size = new System.Drawing.Size(1468, 807);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerClubs.Panel1.ResumeLayout(false);
            this.splitContainerClubs.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerClubs)).EndInit();
            this.splitContainerClubs.ResumeLayout(false);
            this.splitContainerCompetitors.Panel1.ResumeLayout(false);
            this.splitContainerCompetitors.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerCompetitors)).EndInit();
            this.splitContainerCompetitors.ResumeLayout(false);
            this.splitContainerRelays.Panel1.ResumeLayout(false);
            this.splitContainerRelays.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRelays)).EndInit();
            this.splitContainerRelays.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddClub;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveAllClubs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddCompetitor;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddEntry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddRelay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveReserves;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerClubs;
        private System.Windows.Forms.SplitContainer splitContainerCompetitors;
        private System.Windows.Forms.SplitContainer splitContainerRelays;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.ClubViewModel> dataGridClubs;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.CompetitorViewModel> dataGridCompetitors;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.IndividualEntryViewModel> dataGridEntries;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.RelayEventViewModel> dataGridRelayEvents;
        private SwimMeetManager.Controls.SyncfusionEx.DataGridSf<SwimMeetManager.ViewModels.Entries.RelayViewModel> dataGridRelays;
    }
}
