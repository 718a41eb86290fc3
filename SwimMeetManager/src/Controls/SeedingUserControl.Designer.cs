using SwimMeetManager.Controls.SyncfusionEx;
using SwimMeetManager.ViewModels.Seeding;

namespace SwimMeetManager.Controls
{
    partial class SeedingUserControl
    {
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelSession = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxSession = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSeed = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnseed = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSeedReserves = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerHeats = new System.Windows.Forms.SplitContainer();
            this.splitContainerLanes = new System.Windows.Forms.SplitContainer();
            this.dataGridEvents = new DataGridSf<EventViewModel>();
            this.dataGridHeats = new DataGridSf<HeatViewModel>();
            this.dataGridLanes = new DataGridSf<HeatEntryViewModel>();
            this.dataGridReserves = new DataGridSf<ReserveEntryViewModel>();
            this.toolStrip.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerHeats.Panel1.SuspendLayout();
            this.splitContainerHeats.Panel2.SuspendLayout();
            this.splitContainerHeats.SuspendLayout();
            this.splitContainerLanes.Panel1.SuspendLayout();
            this.splitContainerLanes.Panel2.SuspendLayout();
            this.splitContainerLanes.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelSession,
            this.toolStripComboBoxSession,
            this.toolStripSeparator1,
            this.toolStripButtonSeed,
            this.toolStripButtonUnseed,
            this.toolStripButtonSeedReserves,
            this.toolStripSeparator2,
            this.toolStripButtonPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1460, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripLabelSession
            // 
            this.toolStripLabelSession.Name = "toolStripLabelSession";
            this.toolStripLabelSession.Text = "Půlden:";
            // 
            // toolStripComboBoxSession
            // 
            this.toolStripComboBoxSession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxSession.Name = "toolStripComboBoxSession";
            this.toolStripComboBoxSession.Size = new System.Drawing.Size(200, 25);
            // 
            // toolStripButtonSeed
            // 
            this.toolStripButtonSeed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSeed.Name = "toolStripButtonSeed";
            this.toolStripButtonSeed.Text = "Rozlosovat";
            // 
            // toolStripButtonUnseed
            // 
            this.toolStripButtonUnseed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonUnseed.Name = "toolStripButtonUnseed";
            this.toolStripButtonUnseed.Text = "Zrušit rozlosování";
            // 
            // toolStripButtonSeedReserves
            // 
            this.toolStripButtonSeedReserves.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSeedReserves.Name = "toolStripButtonSeedReserves";
            this.toolStripButtonSeedReserves.Text = "Nasadit rezervy";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Text = "Tisk";
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 25);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainerMain.Panel1.Controls.Add(this.dataGridEvents);
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerHeats);
            this.splitContainerMain.Size = new System.Drawing.Size(1460, 775);
            this.splitContainerMain.SplitterDistance = 700;
            this.splitContainerMain.TabIndex = 1;
            this.splitContainerMain.Tag = "SeedingMain";
            // 
            // splitContainerHeats
            // 
            this.splitContainerHeats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerHeats.Name = "splitContainerHeats";
            this.splitContainerHeats.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerHeats.Panel1.Controls.Add(this.splitContainerLanes);
            this.splitContainerHeats.Panel2.Controls.Add(this.dataGridReserves);
            this.splitContainerHeats.Size = new System.Drawing.Size(756, 775);
            this.splitContainerHeats.SplitterDistance = 450;
            this.splitContainerHeats.TabIndex = 0;
            this.splitContainerHeats.Tag = "SeedingHeats";
            // 
            // splitContainerLanes
            // 
            this.splitContainerLanes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLanes.Name = "splitContainerLanes";
            this.splitContainerLanes.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainerLanes.Panel1.Controls.Add(this.dataGridHeats);
            this.splitContainerLanes.Panel2.Controls.Add(this.dataGridLanes);
            this.splitContainerLanes.Size = new System.Drawing.Size(756, 450);
            this.splitContainerLanes.SplitterDistance = 250;
            this.splitContainerLanes.TabIndex = 0;
            this.splitContainerLanes.Tag = "SeedingLanes";
            // 
            // dataGridEvents
            // 
            this.dataGridEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridEvents.Name = "dataGridEvents";
            this.dataGridEvents.TabIndex = 0;
            // 
            // dataGridHeats
            // 
            this.dataGridHeats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridHeats.Name = "dataGridHeats";
            this.dataGridHeats.TabIndex = 0;
            // 
            // dataGridLanes
            // 
            this.dataGridLanes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridLanes.Name = "dataGridLanes";
            this.dataGridLanes.TabIndex = 0;
            // 
            // dataGridReserves
            // 
            this.dataGridReserves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridReserves.Name = "dataGridReserves";
            this.dataGridReserves.TabIndex = 0;
            // 
            // SeedingUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolStrip);
            this.Name = "SeedingUserControl";
            this.Size = new System.Drawing.Size(1460, 800);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerHeats.Panel1.ResumeLayout(false);
            this.splitContainerHeats.Panel2.ResumeLayout(false);
            this.splitContainerHeats.ResumeLayout(false);
            this.splitContainerLanes.Panel1.ResumeLayout(false);
            this.splitContainerLanes.Panel2.ResumeLayout(false);
            this.splitContainerLanes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSession;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxSession;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSeed;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnseed;
        private System.Windows.Forms.ToolStripButton toolStripButtonSeedReserves;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerHeats;
        private System.Windows.Forms.SplitContainer splitContainerLanes;
        private DataGridSf<EventViewModel> dataGridEvents;
        private DataGridSf<HeatViewModel> dataGridHeats;
        private DataGridSf<HeatEntryViewModel> dataGridLanes;
        private DataGridSf<ReserveEntryViewModel> dataGridReserves;
    }
}
