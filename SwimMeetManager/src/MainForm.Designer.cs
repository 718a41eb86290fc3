namespace SwimMeetManager
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOpenCompetition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemBackups = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCloseCompetition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCloseApp = new System.Windows.Forms.ToolStripMenuItem();
            this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDeregistrationsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importScheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOmegaExport = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOmegaEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOmegaSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWebMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOldWebEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOldWebSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOldWebResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportIsPeldetroMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportIsScheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportIsSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportIsResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.exportIsOldResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLenex = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLenexScheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLenexEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLenexResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOtherExport = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersPlav09ScheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersCompetitionXmlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCsvExport = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersClubsToCsvMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersCompetitorsToCsvMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersClubPointsResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOthersEventResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCsvScheduleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCsvEventsSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelSummaryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelClubResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelClubStartListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelEventStartListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelClubPointsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemQuantum = new System.Windows.Forms.ToolStripMenuItem();
            this.exportQuantumSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finaPointsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsCalcMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mastersPointsCalcMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemResultClassSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCounters = new System.Windows.Forms.ToolStripMenuItem();
            this.disqualificationsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClubsList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStrokes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDistances = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemOmegaSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printCountsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.printPlacedSummaryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.printScheduleMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.printClubEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printEntriesByCategoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSeedingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printClubResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printIndividualPointsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printClubPointsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.othersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDisqualificationsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printAccreditationCardsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printParticipantsLetterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printEntryCardsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printClubListMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.printRefereesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.printLateEntriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOmegaOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemManual = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNews = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemWebNews = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tabPageCompetition = new System.Windows.Forms.TabPage();
            this.tabPageEntries = new System.Windows.Forms.TabPage();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageSeeding = new System.Windows.Forms.TabPage();
            this.tabPageResults = new System.Windows.Forms.TabPage();
            this.printClubCompetitorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.importMenuItem,
            this.exportMenuItem,
            this.settingsMenuItem,
            this.printMenuItem,
            this.menuItemOmegaOnline,
            this.helpMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1476, 33);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenCompetition,
            this.toolStripSeparator1,
            this.menuItemBackups,
            this.menuItemSave,
            this.menuItemSaveAs,
            this.toolStripSeparator3,
            this.menuItemSetting,
            this.menuItemCheckUpdate,
            this.toolStripMenuItem2,
            this.menuItemCloseCompetition,
            this.toolStripMenuItem3,
            this.menuItemCloseApp});
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.ShortcutKeyDisplayString = "";
            this.menuItemFile.Size = new System.Drawing.Size(87, 29);
            this.menuItemFile.Text = "Soubor";
            // 
            // menuItemOpenCompetition
            // 
            this.menuItemOpenCompetition.Name = "menuItemOpenCompetition";
            this.menuItemOpenCompetition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuItemOpenCompetition.Size = new System.Drawing.Size(318, 34);
            this.menuItemOpenCompetition.Text = "Otevřít závod...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(315, 6);
            // 
            // menuItemBackups
            // 
            this.menuItemBackups.Name = "menuItemBackups";
            this.menuItemBackups.Size = new System.Drawing.Size(318, 34);
            this.menuItemBackups.Text = "Zálohy...";
            // 
            // menuItemSave
            // 
            this.menuItemSave.Name = "menuItemSave";
            this.menuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuItemSave.Size = new System.Drawing.Size(318, 34);
            this.menuItemSave.Text = "Uložit";
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Name = "menuItemSaveAs";
            this.menuItemSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.S)));
            this.menuItemSaveAs.Size = new System.Drawing.Size(318, 34);
            this.menuItemSaveAs.Text = "Uložit jako...";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(315, 6);
            // 
            // menuItemSetting
            // 
            this.menuItemSetting.Name = "menuItemSetting";
            this.menuItemSetting.Size = new System.Drawing.Size(318, 34);
            this.menuItemSetting.Text = "Nastavení...";
            // 
            // menuItemCheckUpdate
            // 
            this.menuItemCheckUpdate.Name = "menuItemCheckUpdate";
            this.menuItemCheckUpdate.Size = new System.Drawing.Size(318, 34);
            this.menuItemCheckUpdate.Text = "Zkontrolovat aktualizace";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(315, 6);
            // 
            // menuItemCloseCompetition
            // 
            this.menuItemCloseCompetition.Name = "menuItemCloseCompetition";
            this.menuItemCloseCompetition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
            this.menuItemCloseCompetition.Size = new System.Drawing.Size(318, 34);
            this.menuItemCloseCompetition.Text = "Zavřít závod";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(315, 6);
            // 
            // menuItemCloseApp
            // 
            this.menuItemCloseApp.Name = "menuItemCloseApp";
            this.menuItemCloseApp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.menuItemCloseApp.Size = new System.Drawing.Size(318, 34);
            this.menuItemCloseApp.Text = "Konec";
            // 
            // importMenuItem
            // 
            this.importMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importEntriesMenuItem,
            this.importDeregistrationsMenuItem,
            this.importResultsMenuItem,
            this.importScheduleMenuItem});
            this.importMenuItem.Name = "importMenuItem";
            this.importMenuItem.Size = new System.Drawing.Size(83, 29);
            this.importMenuItem.Text = "Import";
            // 
            // importEntriesMenuItem
            // 
            this.importEntriesMenuItem.Name = "importEntriesMenuItem";
            this.importEntriesMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.importEntriesMenuItem.Size = new System.Drawing.Size(322, 34);
            this.importEntriesMenuItem.Text = "Přihlášky";
            // 
            // importDeregistrationsMenuItem
            // 
            this.importDeregistrationsMenuItem.Name = "importDeregistrationsMenuItem";
            this.importDeregistrationsMenuItem.Size = new System.Drawing.Size(322, 34);
            this.importDeregistrationsMenuItem.Text = "Odhlášky";
            // 
            // importResultsMenuItem
            // 
            this.importResultsMenuItem.Name = "importResultsMenuItem";
            this.importResultsMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.importResultsMenuItem.Size = new System.Drawing.Size(322, 34);
            this.importResultsMenuItem.Text = "Vytvořit z výsledků";
            // 
            // importScheduleMenuItem
            // 
            this.importScheduleMenuItem.Name = "importScheduleMenuItem";
            this.importScheduleMenuItem.Size = new System.Drawing.Size(322, 34);
            this.importScheduleMenuItem.Text = "Program disciplín";
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOmegaExport,
            this.exportWebMenuItem,
            this.exportIsPeldetroMenuItem,
            this.menuItemLenex,
            this.menuItemOtherExport,
            this.menuItemCsvExport,
            this.menuItemExcel,
            this.menuItemQuantum});
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(79, 29);
            this.exportMenuItem.Text = "Export";
            // 
            // menuItemOmegaExport
            // 
            this.menuItemOmegaExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportOmegaEntriesMenuItem,
            this.exportOmegaSeedingMenuItem});
            this.menuItemOmegaExport.Name = "menuItemOmegaExport";
            this.menuItemOmegaExport.Size = new System.Drawing.Size(227, 34);
            this.menuItemOmegaExport.Text = "Omega";
            // 
            // exportOmegaEntriesMenuItem
            // 
            this.exportOmegaEntriesMenuItem.Name = "exportOmegaEntriesMenuItem";
            this.exportOmegaEntriesMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportOmegaEntriesMenuItem.Text = "Přihlášky";
            // 
            // exportOmegaSeedingMenuItem
            // 
            this.exportOmegaSeedingMenuItem.Name = "exportOmegaSeedingMenuItem";
            this.exportOmegaSeedingMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportOmegaSeedingMenuItem.Text = "Rozlosování";
            // 
            // exportWebMenuItem
            // 
            this.exportWebMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportOldWebEntriesMenuItem,
            this.exportOldWebSeedingMenuItem,
            this.exportOldWebResultsMenuItem});
            this.exportWebMenuItem.Name = "exportWebMenuItem";
            this.exportWebMenuItem.Size = new System.Drawing.Size(227, 34);
            this.exportWebMenuItem.Text = "Stará statistika";
            this.exportWebMenuItem.Visible = false;
            // 
            // exportOldWebEntriesMenuItem
            // 
            this.exportOldWebEntriesMenuItem.Name = "exportOldWebEntriesMenuItem";
            this.exportOldWebEntriesMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportOldWebEntriesMenuItem.Text = "Přihlášky";
            // 
            // exportOldWebSeedingMenuItem
            // 
            this.exportOldWebSeedingMenuItem.Name = "exportOldWebSeedingMenuItem";
            this.exportOldWebSeedingMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportOldWebSeedingMenuItem.Text = "Rozlosování";
            // 
            // exportOldWebResultsMenuItem
            // 
            this.exportOldWebResultsMenuItem.Name = "exportOldWebResultsMenuItem";
            this.exportOldWebResultsMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportOldWebResultsMenuItem.Text = "Výsledky";
            // 
            // exportIsPeldetroMenuItem
            // 
            this.exportIsPeldetroMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportIsScheduleMenuItem,
            this.exportIsSeedingMenuItem,
            this.exportIsResultsMenuItem,
            this.toolStripMenuItem4,
            this.exportIsOldResultsMenuItem});
            this.exportIsPeldetroMenuItem.Name = "exportIsPeldetroMenuItem";
            this.exportIsPeldetroMenuItem.Size = new System.Drawing.Size(227, 34);
            this.exportIsPeldetroMenuItem.Text = "IS ČSPS";
            // 
            // exportIsScheduleMenuItem
            // 
            this.exportIsScheduleMenuItem.Name = "exportIsScheduleMenuItem";
            this.exportIsScheduleMenuItem.Size = new System.Drawing.Size(301, 34);
            this.exportIsScheduleMenuItem.Text = "Program disciplín";
            // 
            // exportIsSeedingMenuItem
            // 
            this.exportIsSeedingMenuItem.Name = "exportIsSeedingMenuItem";
            this.exportIsSeedingMenuItem.Size = new System.Drawing.Size(301, 34);
            this.exportIsSeedingMenuItem.Text = "Rozlosování";
            // 
            // exportIsResultsMenuItem
            // 
            this.exportIsResultsMenuItem.Name = "exportIsResultsMenuItem";
            this.exportIsResultsMenuItem.Size = new System.Drawing.Size(301, 34);
            this.exportIsResultsMenuItem.Text = "Výsledky pro IS";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(298, 6);
            // 
            // exportIsOldResultsMenuItem
            // 
            this.exportIsOldResultsMenuItem.Name = "exportIsOldResultsMenuItem";
            this.exportIsOldResultsMenuItem.Size = new System.Drawing.Size(301, 34);
            this.exportIsOldResultsMenuItem.Text = "Výsledky stará statistika";
            // 
            // menuItemLenex
            // 
            this.menuItemLenex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportLenexScheduleMenuItem,
            this.exportLenexEntriesMenuItem,
            this.exportLenexResultsMenuItem});
            this.menuItemLenex.Name = "menuItemLenex";
            this.menuItemLenex.Size = new System.Drawing.Size(227, 34);
            this.menuItemLenex.Text = "Lenex";
            // 
            // exportLenexScheduleMenuItem
            // 
            this.exportLenexScheduleMenuItem.Name = "exportLenexScheduleMenuItem";
            this.exportLenexScheduleMenuItem.Size = new System.Drawing.Size(246, 34);
            this.exportLenexScheduleMenuItem.Text = "Program závodu";
            // 
            // exportLenexEntriesMenuItem
            // 
            this.exportLenexEntriesMenuItem.Name = "exportLenexEntriesMenuItem";
            this.exportLenexEntriesMenuItem.Size = new System.Drawing.Size(246, 34);
            this.exportLenexEntriesMenuItem.Text = "Přihlášky";
            // 
            // exportLenexResultsMenuItem
            // 
            this.exportLenexResultsMenuItem.Name = "exportLenexResultsMenuItem";
            this.exportLenexResultsMenuItem.Size = new System.Drawing.Size(246, 34);
            this.exportLenexResultsMenuItem.Text = "Výsledky";
            // 
            // menuItemOtherExport
            // 
            this.menuItemOtherExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportOthersPlav09ScheduleMenuItem,
            this.exportOthersCompetitionXmlMenuItem});
            this.menuItemOtherExport.Name = "menuItemOtherExport";
            this.menuItemOtherExport.Size = new System.Drawing.Size(227, 34);
            this.menuItemOtherExport.Text = "Ostatní";
            // 
            // exportOthersPlav09ScheduleMenuItem
            // 
            this.exportOthersPlav09ScheduleMenuItem.Name = "exportOthersPlav09ScheduleMenuItem";
            this.exportOthersPlav09ScheduleMenuItem.Size = new System.Drawing.Size(342, 34);
            this.exportOthersPlav09ScheduleMenuItem.Text = "Program disciplín pro Plav09";
            // 
            // exportOthersCompetitionXmlMenuItem
            // 
            this.exportOthersCompetitionXmlMenuItem.Name = "exportOthersCompetitionXmlMenuItem";
            this.exportOthersCompetitionXmlMenuItem.Size = new System.Drawing.Size(342, 34);
            this.exportOthersCompetitionXmlMenuItem.Text = "Export závodu do XML";
            // 
            // menuItemCsvExport
            // 
            this.menuItemCsvExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportOthersClubsToCsvMenuItem,
            this.exportOthersCompetitorsToCsvMenuItem,
            this.exportOthersClubPointsResultsMenuItem,
            this.exportOthersEventResultsMenuItem,
            this.exportCsvScheduleMenuItem,
            this.exportCsvEventsSeedingMenuItem});
            this.menuItemCsvExport.Name = "menuItemCsvExport";
            this.menuItemCsvExport.Size = new System.Drawing.Size(227, 34);
            this.menuItemCsvExport.Text = "csv";
            // 
            // exportOthersClubsToCsvMenuItem
            // 
            this.exportOthersClubsToCsvMenuItem.Name = "exportOthersClubsToCsvMenuItem";
            this.exportOthersClubsToCsvMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportOthersClubsToCsvMenuItem.Text = "Přihlášené kluby";
            // 
            // exportOthersCompetitorsToCsvMenuItem
            // 
            this.exportOthersCompetitorsToCsvMenuItem.Name = "exportOthersCompetitorsToCsvMenuItem";
            this.exportOthersCompetitorsToCsvMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportOthersCompetitorsToCsvMenuItem.Text = "Seznam závodníků";
            this.exportOthersCompetitorsToCsvMenuItem.Visible = false;
            // 
            // exportOthersClubPointsResultsMenuItem
            // 
            this.exportOthersClubPointsResultsMenuItem.Name = "exportOthersClubPointsResultsMenuItem";
            this.exportOthersClubPointsResultsMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportOthersClubPointsResultsMenuItem.Text = "Bodování družstev";
            // 
            // exportOthersEventResultsMenuItem
            // 
            this.exportOthersEventResultsMenuItem.Name = "exportOthersEventResultsMenuItem";
            this.exportOthersEventResultsMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportOthersEventResultsMenuItem.Text = "Výsledky podle disciplín";
            // 
            // exportCsvScheduleMenuItem
            // 
            this.exportCsvScheduleMenuItem.Name = "exportCsvScheduleMenuItem";
            this.exportCsvScheduleMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportCsvScheduleMenuItem.Text = "Program disciplín";
            // 
            // exportCsvEventsSeedingMenuItem
            // 
            this.exportCsvEventsSeedingMenuItem.Name = "exportCsvEventsSeedingMenuItem";
            this.exportCsvEventsSeedingMenuItem.Size = new System.Drawing.Size(329, 34);
            this.exportCsvEventsSeedingMenuItem.Text = "Rozlosování podle disciplín";
            // 
            // menuItemExcel
            // 
            this.menuItemExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportExcelSummaryMenuItem,
            this.exportExcelResultsMenuItem,
            this.exportExcelClubResultsMenuItem,
            this.exportExcelClubStartListMenuItem,
            this.exportExcelEventStartListMenuItem,
            this.exportExcelClubPointsMenuItem});
            this.menuItemExcel.Name = "menuItemExcel";
            this.menuItemExcel.Size = new System.Drawing.Size(227, 34);
            this.menuItemExcel.Text = "Excel";
            // 
            // exportExcelSummaryMenuItem
            // 
            this.exportExcelSummaryMenuItem.Name = "exportExcelSummaryMenuItem";
            this.exportExcelSummaryMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelSummaryMenuItem.Text = "Počty";
            // 
            // exportExcelResultsMenuItem
            // 
            this.exportExcelResultsMenuItem.Name = "exportExcelResultsMenuItem";
            this.exportExcelResultsMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelResultsMenuItem.Text = "Výsledky disciplín";
            // 
            // exportExcelClubResultsMenuItem
            // 
            this.exportExcelClubResultsMenuItem.Name = "exportExcelClubResultsMenuItem";
            this.exportExcelClubResultsMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelClubResultsMenuItem.Text = "Výsledky klubů";
            // 
            // exportExcelClubStartListMenuItem
            // 
            this.exportExcelClubStartListMenuItem.Name = "exportExcelClubStartListMenuItem";
            this.exportExcelClubStartListMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelClubStartListMenuItem.Text = "Klubová startovní listina";
            // 
            // exportExcelEventStartListMenuItem
            // 
            this.exportExcelEventStartListMenuItem.Name = "exportExcelEventStartListMenuItem";
            this.exportExcelEventStartListMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelEventStartListMenuItem.Text = "Přihlášky podle disciplín";
            // 
            // exportExcelClubPointsMenuItem
            // 
            this.exportExcelClubPointsMenuItem.Name = "exportExcelClubPointsMenuItem";
            this.exportExcelClubPointsMenuItem.Size = new System.Drawing.Size(302, 34);
            this.exportExcelClubPointsMenuItem.Text = "Bodování klubů";
            // 
            // menuItemQuantum
            // 
            this.menuItemQuantum.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportQuantumSeedingMenuItem});
            this.menuItemQuantum.Name = "menuItemQuantum";
            this.menuItemQuantum.Size = new System.Drawing.Size(227, 34);
            this.menuItemQuantum.Text = "Quantum";
            // 
            // exportQuantumSeedingMenuItem
            // 
            this.exportQuantumSeedingMenuItem.Name = "exportQuantumSeedingMenuItem";
            this.exportQuantumSeedingMenuItem.Size = new System.Drawing.Size(209, 34);
            this.exportQuantumSeedingMenuItem.Text = "Rozlosování";
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.finaPointsMenuItem,
            this.pointsCalcMenuItem,
            this.mastersPointsCalcMenuItem,
            this.menuItemResultClassSettings,
            this.menuItemCounters,
            this.toolStripSeparator4,
            this.menuItemOmegaSettings});
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Size = new System.Drawing.Size(105, 29);
            this.settingsMenuItem.Text = "Nastavení";
            // 
            // finaPointsMenuItem
            // 
            this.finaPointsMenuItem.Name = "finaPointsMenuItem";
            this.finaPointsMenuItem.Size = new System.Drawing.Size(322, 34);
            this.finaPointsMenuItem.Text = "Bodové tabulky...";
            // 
            // pointsCalcMenuItem
            // 
            this.pointsCalcMenuItem.Name = "pointsCalcMenuItem";
            this.pointsCalcMenuItem.Size = new System.Drawing.Size(322, 34);
            this.pointsCalcMenuItem.Text = "Kalkulačka FINA bodů...";
            // 
            // mastersPointsCalcMenuItem
            // 
            this.mastersPointsCalcMenuItem.Name = "mastersPointsCalcMenuItem";
            this.mastersPointsCalcMenuItem.Size = new System.Drawing.Size(322, 34);
            this.mastersPointsCalcMenuItem.Text = "Kalkulačka masters bodů...";
            // 
            // menuItemResultClassSettings
            // 
            this.menuItemResultClassSettings.Name = "menuItemResultClassSettings";
            this.menuItemResultClassSettings.Size = new System.Drawing.Size(322, 34);
            this.menuItemResultClassSettings.Text = "Výkonnostní třídy...";
            // 
            // menuItemCounters
            // 
            this.menuItemCounters.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disqualificationsMenuItem,
            this.menuItemClubsList,
            this.menuItemStrokes,
            this.menuItemDistances});
            this.menuItemCounters.Name = "menuItemCounters";
            this.menuItemCounters.Size = new System.Drawing.Size(322, 34);
            this.menuItemCounters.Text = "Číselníky";
            // 
            // disqualificationsMenuItem
            // 
            this.disqualificationsMenuItem.Name = "disqualificationsMenuItem";
            this.disqualificationsMenuItem.Size = new System.Drawing.Size(266, 34);
            this.disqualificationsMenuItem.Text = "Diskvalifikace...";
            // 
            // menuItemClubsList
            // 
            this.menuItemClubsList.Name = "menuItemClubsList";
            this.menuItemClubsList.Size = new System.Drawing.Size(266, 34);
            this.menuItemClubsList.Text = "Seznam klubů...";
            // 
            // menuItemStrokes
            // 
            this.menuItemStrokes.Name = "menuItemStrokes";
            this.menuItemStrokes.Size = new System.Drawing.Size(266, 34);
            this.menuItemStrokes.Text = "Plavecké způsoby...";
            // 
            // menuItemDistances
            // 
            this.menuItemDistances.Name = "menuItemDistances";
            this.menuItemDistances.Size = new System.Drawing.Size(266, 34);
            this.menuItemDistances.Text = "Tratě...";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(319, 6);
            // 
            // menuItemOmegaSettings
            // 
            this.menuItemOmegaSettings.Name = "menuItemOmegaSettings";
            this.menuItemOmegaSettings.Size = new System.Drawing.Size(322, 34);
            this.menuItemOmegaSettings.Text = "Načítání výsledků...";
            // 
            // printMenuItem
            // 
            this.printMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printCountsMenu,
            this.printPlacedSummaryMenu,
            this.printScheduleMenu,
            this.printClubEntriesMenuItem,
            this.printEntriesMenuItem,
            this.printEntriesByCategoryMenuItem,
            this.printSeedingMenuItem,
            this.printResultsMenuItem,
            this.printClubResultsMenuItem,
            this.pointsResultsMenuItem,
            this.othersMenuItem,
            this.toolStripSeparator2,
            this.printSettingsMenuItem});
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Size = new System.Drawing.Size(58, 29);
            this.printMenuItem.Text = "Tisk";
            // 
            // printCountsMenu
            // 
            this.printCountsMenu.Name = "printCountsMenu";
            this.printCountsMenu.Size = new System.Drawing.Size(296, 34);
            this.printCountsMenu.Text = "Počty...";
            // 
            // printPlacedSummaryMenu
            // 
            this.printPlacedSummaryMenu.Name = "printPlacedSummaryMenu";
            this.printPlacedSummaryMenu.Size = new System.Drawing.Size(296, 34);
            this.printPlacedSummaryMenu.Text = "Umístění podle klubu…";
            // 
            // printScheduleMenu
            // 
            this.printScheduleMenu.Name = "printScheduleMenu";
            this.printScheduleMenu.Size = new System.Drawing.Size(296, 34);
            this.printScheduleMenu.Text = "Program disciplín...";
            // 
            // printClubEntriesMenuItem
            // 
            this.printClubEntriesMenuItem.Name = "printClubEntriesMenuItem";
            this.printClubEntriesMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printClubEntriesMenuItem.Text = "Přihlášky klubů...";
            // 
            // printEntriesMenuItem
            // 
            this.printEntriesMenuItem.Name = "printEntriesMenuItem";
            this.printEntriesMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printEntriesMenuItem.Text = "Přihlášky do disciplín...";
            // 
            // printEntriesByCategoryMenuItem
            // 
            this.printEntriesByCategoryMenuItem.Name = "printEntriesByCategoryMenuItem";
            this.printEntriesByCategoryMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printEntriesByCategoryMenuItem.Text = "Přihlášky podle kategorií...";
            // 
            // printSeedingMenuItem
            // 
            this.printSeedingMenuItem.Name = "printSeedingMenuItem";
            this.printSeedingMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printSeedingMenuItem.Text = "Rozlosování...";
            // 
            // printResultsMenuItem
            // 
            this.printResultsMenuItem.Name = "printResultsMenuItem";
            this.printResultsMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printResultsMenuItem.Text = "Výsledky...";
            // 
            // printClubResultsMenuItem
            // 
            this.printClubResultsMenuItem.Name = "printClubResultsMenuItem";
            this.printClubResultsMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printClubResultsMenuItem.Text = "Výsledky klubů...";
            // 
            // pointsResultsMenuItem
            // 
            this.pointsResultsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printIndividualPointsMenuItem,
            this.printClubPointsMenuItem});
            this.pointsResultsMenuItem.Name = "pointsResultsMenuItem";
            this.pointsResultsMenuItem.Size = new System.Drawing.Size(296, 34);
            this.pointsResultsMenuItem.Text = "Bodové výkony";
            // 
            // printIndividualPointsMenuItem
            // 
            this.printIndividualPointsMenuItem.Name = "printIndividualPointsMenuItem";
            this.printIndividualPointsMenuItem.Size = new System.Drawing.Size(214, 34);
            this.printIndividualPointsMenuItem.Text = "Jednotlivců...";
            // 
            // printClubPointsMenuItem
            // 
            this.printClubPointsMenuItem.Name = "printClubPointsMenuItem";
            this.printClubPointsMenuItem.Size = new System.Drawing.Size(214, 34);
            this.printClubPointsMenuItem.Text = "Družstev...";
            // 
            // othersMenuItem
            // 
            this.othersMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printDisqualificationsMenuItem,
            this.printAccreditationCardsMenuItem,
            this.printParticipantsLetterMenuItem,
            this.printEntryCardsMenuItem,
            this.printClubListMenu,
            this.printRefereesMenu,
            this.printLateEntriesMenuItem,
            this.printClubCompetitorsMenuItem});
            this.othersMenuItem.Name = "othersMenuItem";
            this.othersMenuItem.Size = new System.Drawing.Size(296, 34);
            this.othersMenuItem.Text = "Ostatní";
            // 
            // printDisqualificationsMenuItem
            // 
            this.printDisqualificationsMenuItem.Name = "printDisqualificationsMenuItem";
            this.printDisqualificationsMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printDisqualificationsMenuItem.Text = "Diskvalifikace";
            // 
            // printAccreditationCardsMenuItem
            // 
            this.printAccreditationCardsMenuItem.Name = "printAccreditationCardsMenuItem";
            this.printAccreditationCardsMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printAccreditationCardsMenuItem.Text = "Akreditační karty";
            // 
            // printParticipantsLetterMenuItem
            // 
            this.printParticipantsLetterMenuItem.Name = "printParticipantsLetterMenuItem";
            this.printParticipantsLetterMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printParticipantsLetterMenuItem.Text = "Účastnické listy";
            // 
            // printEntryCardsMenuItem
            // 
            this.printEntryCardsMenuItem.Name = "printEntryCardsMenuItem";
            this.printEntryCardsMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printEntryCardsMenuItem.Text = "Startovní lístky...";
            // 
            // printClubListMenu
            // 
            this.printClubListMenu.Name = "printClubListMenu";
            this.printClubListMenu.Size = new System.Drawing.Size(280, 34);
            this.printClubListMenu.Text = "Seznam klubů...";
            // 
            // printRefereesMenu
            // 
            this.printRefereesMenu.Name = "printRefereesMenu";
            this.printRefereesMenu.Size = new System.Drawing.Size(280, 34);
            this.printRefereesMenu.Text = "Seznam rozhodčích...";
            // 
            // printLateEntriesMenuItem
            // 
            this.printLateEntriesMenuItem.Name = "printLateEntriesMenuItem";
            this.printLateEntriesMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printLateEntriesMenuItem.Text = "Zařazení náhradníci";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(293, 6);
            // 
            // printSettingsMenuItem
            // 
            this.printSettingsMenuItem.Name = "printSettingsMenuItem";
            this.printSettingsMenuItem.Size = new System.Drawing.Size(296, 34);
            this.printSettingsMenuItem.Text = "Nastavení...";
            // 
            // menuItemOmegaOnline
            // 
            this.menuItemOmegaOnline.Name = "menuItemOmegaOnline";
            this.menuItemOmegaOnline.Size = new System.Drawing.Size(152, 29);
            this.menuItemOmegaOnline.Text = "Online výsledky";
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemManual,
            this.menuItemNews,
            this.menuItemWebNews,
            this.toolStripMenuItem1,
            this.menuItemAbout});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(110, 29);
            this.helpMenuItem.Text = "Nápověda";
            // 
            // menuItemManual
            // 
            this.menuItemManual.Name = "menuItemManual";
            this.menuItemManual.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuItemManual.Size = new System.Drawing.Size(240, 34);
            this.menuItemManual.Text = "Manuál";
            // 
            // menuItemNews
            // 
            this.menuItemNews.Name = "menuItemNews";
            this.menuItemNews.Size = new System.Drawing.Size(240, 34);
            this.menuItemNews.Text = "Novinky verze";
            // 
            // menuItemWebNews
            // 
            this.menuItemWebNews.Name = "menuItemWebNews";
            this.menuItemWebNews.Size = new System.Drawing.Size(240, 34);
            this.menuItemWebNews.Text = "Novinky z webu";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(237, 6);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Name = "menuItemAbout";
            this.menuItemAbout.Size = new System.Drawing.Size(240, 34);
            this.menuItemAbout.Text = "O programu";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 4);
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "Swim Meet manager";
            this.notifyIcon.Visible = true;
            // 
            // tabPageCompetition
            // 
            this.tabPageCompetition.Location = new System.Drawing.Point(4, 34);
            this.tabPageCompetition.Name = "tabPageCompetition";
            this.tabPageCompetition.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCompetition.Size = new System.Drawing.Size(1468, 807);
            this.tabPageCompetition.TabIndex = 7;
            this.tabPageCompetition.Text = "Závod";
            this.tabPageCompetition.UseVisualStyleBackColor = true;
            // 
            // tabPageEntries
            // 
            this.tabPageEntries.Location = new System.Drawing.Point(4, 34);
            this.tabPageEntries.Name = "tabPageEntries";
            this.tabPageEntries.Size = new System.Drawing.Size(1468, 807);
            this.tabPageEntries.TabIndex = 4;
            this.tabPageEntries.Text = "Přihlášky";
            this.tabPageEntries.UseVisualStyleBackColor = true;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageCompetition);
            this.tabControlMain.Controls.Add(this.tabPageEntries);
            this.tabControlMain.Controls.Add(this.tabPageSeeding);
            this.tabControlMain.Controls.Add(this.tabPageResults);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 33);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.Padding = new System.Drawing.Point(0, 0);
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(1476, 845);
            this.tabControlMain.TabIndex = 3;
            // 
            // tabPageSeeding
            // 
            this.tabPageSeeding.Location = new System.Drawing.Point(4, 34);
            this.tabPageSeeding.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageSeeding.Name = "tabPageSeeding";
            this.tabPageSeeding.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageSeeding.Size = new System.Drawing.Size(1468, 807);
            this.tabPageSeeding.TabIndex = 5;
            this.tabPageSeeding.Text = "Rozlosování";
            this.tabPageSeeding.UseVisualStyleBackColor = true;
            // 
            // tabPageResults
            // 
            this.tabPageResults.Location = new System.Drawing.Point(4, 34);
            this.tabPageResults.Name = "tabPageResults";
            this.tabPageResults.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageResults.Size = new System.Drawing.Size(1468, 807);
            this.tabPageResults.TabIndex = 6;
            this.tabPageResults.Text = "Výsledky";
            this.tabPageResults.UseVisualStyleBackColor = true;
            // 
            // printClubCompetitorsMenuItem
            // 
            this.printClubCompetitorsMenuItem.Name = "printClubCompetitorsMenuItem";
            this.printClubCompetitorsMenuItem.Size = new System.Drawing.Size(280, 34);
            this.printClubCompetitorsMenuItem.Text = "Sestava družstev";
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1476, 878);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(1477, 871);
            this.Name = "MainForm";
            this.Text = "Swim Meet manager";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpenCompetition;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemSave;
        private System.Windows.Forms.ToolStripMenuItem menuItemSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuItemCloseCompetition;
        private System.Windows.Forms.ToolStripMenuItem menuItemCloseApp;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finaPointsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsCalcMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemOmegaOnline;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem importEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemOmegaExport;
        private System.Windows.Forms.ToolStripMenuItem exportOmegaEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOmegaSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportWebMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOldWebEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOldWebSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOldWebResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemManual;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem printCountsMenu;
        private System.Windows.Forms.ToolStripMenuItem printRefereesMenu;
        private System.Windows.Forms.ToolStripMenuItem printScheduleMenu;
        private System.Windows.Forms.ToolStripMenuItem printClubListMenu;
        private System.Windows.Forms.ToolStripMenuItem printEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printEntriesByCategoryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printEntryCardsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printClubResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printIndividualPointsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printClubPointsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printSettingsMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStripMenuItem importScheduleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemLenex;
        private System.Windows.Forms.ToolStripMenuItem exportLenexEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLenexResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLenexScheduleMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemSetting;
        private System.Windows.Forms.ToolStripMenuItem exportIsOldResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemResultClassSettings;
        private System.Windows.Forms.ToolStripMenuItem menuItemOtherExport;
        private System.Windows.Forms.ToolStripMenuItem exportOthersClubsToCsvMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOthersCompetitorsToCsvMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemNews;
        private System.Windows.Forms.ToolStripMenuItem mastersPointsCalcMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOthersPlav09ScheduleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOthersCompetitionXmlMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemExcel;
        private System.Windows.Forms.ToolStripMenuItem exportExcelResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemQuantum;
        private System.Windows.Forms.ToolStripMenuItem exportQuantumSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcelSummaryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOthersClubPointsResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcelClubResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportIsPeldetroMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportIsScheduleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportIsResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importDeregistrationsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printClubEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcelEventStartListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemWebNews;
        private System.Windows.Forms.ToolStripMenuItem exportOthersEventResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcelClubStartListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printParticipantsLetterMenuItem;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageCompetition;
        private System.Windows.Forms.TabPage tabPageEntries;
        private System.Windows.Forms.TabPage tabPageSeeding;
        private System.Windows.Forms.TabPage tabPageResults;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuItemOmegaSettings;
        private System.Windows.Forms.ToolStripMenuItem menuItemCounters;
        private System.Windows.Forms.ToolStripMenuItem disqualificationsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemClubsList;
        private System.Windows.Forms.ToolStripMenuItem menuItemStrokes;
        private System.Windows.Forms.ToolStripMenuItem menuItemDistances;
        private System.Windows.Forms.ToolStripMenuItem menuItemBackups;
        private System.Windows.Forms.ToolStripMenuItem printAccreditationCardsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem exportIsSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckUpdate;
        private System.Windows.Forms.ToolStripMenuItem printDisqualificationsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem othersMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printLateEntriesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPlacedSummaryMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemCsvExport;
        private System.Windows.Forms.ToolStripMenuItem exportCsvScheduleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportCsvEventsSeedingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcelClubPointsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printClubCompetitorsMenuItem;
    }
}
