namespace SwimMeetManager.Controls
{
    partial class BasicSettings
    {
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelClub = new System.Windows.Forms.Label();
            this.textBoxClub = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelCity = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.labelContactPerson = new System.Windows.Forms.Label();
            this.textBoxContactPerson = new System.Windows.Forms.TextBox();
            this.labelPhone = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelOnlineId = new System.Windows.Forms.Label();
            this.textBoxOnlineId = new System.Windows.Forms.TextBox();
            this.labelSince = new System.Windows.Forms.Label();
            this.dateTimePickerSince = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.labelDeadline = new System.Windows.Forms.Label();
            this.dateTimePickerDeadline = new System.Windows.Forms.DateTimePicker();
            this.labelCompetitionType = new System.Windows.Forms.Label();
            this.flowLayoutPanelCompetitionType = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButtonFina = new System.Windows.Forms.RadioButton();
            this.radioButtonMasters = new System.Windows.Forms.RadioButton();
            this.radioButtonFinswimming = new System.Windows.Forms.RadioButton();
            this.labelPoolLength = new System.Windows.Forms.Label();
            this.numericPoolLength = new System.Windows.Forms.NumericUpDown();
            this.labelLines = new System.Windows.Forms.Label();
            this.numericLines = new System.Windows.Forms.NumericUpDown();
            this.labelFirstLine = new System.Windows.Forms.Label();
            this.numericFirstLine = new System.Windows.Forms.NumericUpDown();
            this.labelLineOffset = new System.Windows.Forms.Label();
            this.numericLineOffset = new System.Windows.Forms.NumericUpDown();
            this.labelSplitLength = new System.Windows.Forms.Label();
            this.numericSplitLength = new System.Windows.Forms.NumericUpDown();
            this.labelTiming = new System.Windows.Forms.Label();
            this.flowLayoutPanelTiming = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButtonManual = new System.Windows.Forms.RadioButton();
            this.radioButtonAutomatic = new System.Windows.Forms.RadioButton();
            this.radioButtonSemiautomatic = new System.Windows.Forms.RadioButton();
            this.labelTimeAccuracy = new System.Windows.Forms.Label();
            this.flowLayoutPanelTimeAccuracy = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButtonHundredths = new System.Windows.Forms.RadioButton();
            this.radioButtonTenths = new System.Windows.Forms.RadioButton();
            this.labelFeeClub = new System.Windows.Forms.Label();
            this.numericFeeClub = new System.Windows.Forms.NumericUpDown();
            this.labelFeeIndividual = new System.Windows.Forms.Label();
            this.numericFeeIndividual = new System.Windows.Forms.NumericUpDown();
            this.labelFeeCompetitor = new System.Windows.Forms.Label();
            this.numericFeeCompetitor = new System.Windows.Forms.NumericUpDown();
            this.labelFeeRelay = new System.Windows.Forms.Label();
            this.numericFeeRelay = new System.Windows.Forms.NumericUpDown();
            this.checkBoxFeeFinals = new System.Windows.Forms.CheckBox();
            this.checkBoxFeeOnlyAccepted = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelCompetitionType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPoolLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFirstLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSplitLength)).BeginInit();
            this.flowLayoutPanelTiming.SuspendLayout();
            this.flowLayoutPanelTimeAccuracy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeClub)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeIndividual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeCompetitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeRelay)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoScroll = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelTitle, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxTitle, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelClub, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxClub, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelAddress, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxAddress, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelCity, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxCity, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.labelContactPerson, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxContactPerson, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.labelPhone, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.textBoxPhone, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.labelEmail, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.textBoxEmail, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.labelOnlineId, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.textBoxOnlineId, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.labelSince, 0, 8);
            this.tableLayoutPanel.Controls.Add(this.dateTimePickerSince, 1, 8);
            this.tableLayoutPanel.Controls.Add(this.labelTo, 0, 9);
            this.tableLayoutPanel.Controls.Add(this.dateTimePickerTo, 1, 9);
            this.tableLayoutPanel.Controls.Add(this.labelDeadline, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.dateTimePickerDeadline, 1, 10);
            this.tableLayoutPanel.Controls.Add(this.labelCompetitionType, 0, 11);
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanelCompetitionType, 1, 11);
            this.tableLayoutPanel.Controls.Add(this.labelPoolLength, 0, 12);
            this.tableLayoutPanel.Controls.Add(this.numericPoolLength, 1, 12);
            this.tableLayoutPanel.Controls.Add(this.labelLines, 0, 13);
            this.tableLayoutPanel.Controls.Add(this.numericLines, 1, 13);
            this.tableLayoutPanel.Controls.Add(this.labelFirstLine, 0, 14);
            this.tableLayoutPanel.Controls.Add(this.numericFirstLine, 1, 14);
            this.tableLayoutPanel.Controls.Add(this.labelLineOffset, 0, 15);
            this.tableLayoutPanel.Controls.Add(this.numericLineOffset, 1, 15);
            this.tableLayoutPanel.Controls.Add(this.labelSplitLength, 0, 16);
            this.tableLayoutPanel.Controls.Add(this.numericSplitLength, 1, 16);
            this.tableLayoutPanel.Controls.Add(this.labelTiming, 0, 17);
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanelTiming, 1, 17);
            this.tableLayoutPanel.Controls.Add(this.labelTimeAccuracy, 0, 18);
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanelTimeAccuracy, 1, 18);
            this.tableLayoutPanel.Controls.Add(this.labelFeeClub, 0, 19);
            this.tableLayoutPanel.Controls.Add(this.numericFeeClub, 1, 19);
            this.tableLayoutPanel.Controls.Add(this.labelFeeIndividual, 0, 20);
            this.tableLayoutPanel.Controls.Add(this.numericFeeIndividual, 1, 20);
            this.tableLayoutPanel.Controls.Add(this.labelFeeCompetitor, 0, 21);
            this.tableLayoutPanel.Controls.Add(this.numericFeeCompetitor, 1, 21);
            this.tableLayoutPanel.Controls.Add(this.labelFeeRelay, 0, 22);
            this.tableLayoutPanel.Controls.Add(this.numericFeeRelay, 1, 22);
            this.tableLayoutPanel.Controls.Add(this.checkBoxFeeFinals, 1, 23);
            this.tableLayoutPanel.Controls.Add(this.checkBoxFeeOnlyAccepted, 1, 24);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 25;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTitle.AutoSize = true;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = "Název závodu";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // labelClub
            // 
            this.labelClub.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelClub.AutoSize = true;
            this.labelClub.Name = "labelClub";
            this.labelClub.Text = "Pořadatel";
            // 
            // textBoxClub
            // 
            this.textBoxClub.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClub.Name = "textBoxClub";
            // 
            // labelAddress
            // 
            this.labelAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelAddress.AutoSize = true;
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Text = "Adresa";
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAddress.Name = "textBoxAddress";
            // 
            // labelCity
            // 
            this.labelCity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCity.AutoSize = true;
            this.labelCity.Name = "labelCity";
            this.labelCity.Text = "Město";
            // 
            // textBoxCity
            // 
            this.textBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCity.Name = "textBoxCity";
            // 
            // labelContactPerson
            // 
            this.labelContactPerson.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelContactPerson.AutoSize = true;
            this.labelContactPerson.Name = "labelContactPerson";
            this.labelContactPerson.Text = "Kontaktní osoba";
            // 
            // textBoxContactPerson
            // 
            this.textBoxContactPerson.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContactPerson.Name = "textBoxContactPerson";
            // 
            // labelPhone
            // 
            this.labelPhone.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPhone.AutoSize = true;
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Text = "Telefon";
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPhone.Name = "textBoxPhone";
            // 
            // labelEmail
            // 
            this.labelEmail.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelEmail.AutoSize = true;
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Text = "E-mail";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEmail.Name = "textBoxEmail";
            // 
            // labelOnlineId
            // 
            this.labelOnlineId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelOnlineId.AutoSize = true;
            this.labelOnlineId.Name = "labelOnlineId";
            this.labelOnlineId.Text = "ID závodu";
            // 
            // textBoxOnlineId
            // 
            this.textBoxOnlineId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOnlineId.Name = "textBoxOnlineId";
            // 
            // labelSince
            // 
            this.labelSince.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSince.AutoSize = true;
            this.labelSince.Name = "labelSince";
            this.labelSince.Text = "Datum od";
            // 
            // dateTimePickerSince
            // 
            this.dateTimePickerSince.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dateTimePickerSince.Name = "dateTimePickerSince";
            this.dateTimePickerSince.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // labelTo
            // 
            this.labelTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTo.AutoSize = true;
            this.labelTo.Name = "labelTo";
            this.labelTo.Text = "Datum do";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // labelDeadline
            // 
            this.labelDeadline.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDeadline.AutoSize = true;
            this.labelDeadline.Name = "labelDeadline";
            this.labelDeadline.Text = "Uzávěrka přihlášek";
            // 
            // dateTimePickerDeadline
            // 
            this.dateTimePickerDeadline.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.dateTimePickerDeadline.Name = "dateTimePickerDeadline";
            this.dateTimePickerDeadline.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // labelCompetitionType
            // 
            this.labelCompetitionType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCompetitionType.AutoSize = true;
            this.labelCompetitionType.Name = "labelCompetitionType";
            this.labelCompetitionType.Text = "Typ závodu";
            // 
            // flowLayoutPanelCompetitionType
            // 
            this.flowLayoutPanelCompetitionType.AutoSize = true;
            this.flowLayoutPanelCompetitionType.Controls.Add(this.radioButtonFina);
            this.flowLayoutPanelCompetitionType.Controls.Add(this.radioButtonMasters);
            this.flowLayoutPanelCompetitionType.Controls.Add(this.radioButtonFinswimming);
            this.flowLayoutPanelCompetitionType.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelCompetitionType.Name = "flowLayoutPanelCompetitionType";
            // 
            // radioButtonFina
            // 
            this.radioButtonFina.AutoSize = true;
            this.radioButtonFina.Name = "radioButtonFina";
            this.radioButtonFina.Tag = DataModel.CompetitionType.Fina;
            this.radioButtonFina.Text = "Plavání";
            // 
            // radioButtonMasters
            // 
            this.radioButtonMasters.AutoSize = true;
            this.radioButtonMasters.Name = "radioButtonMasters";
            this.radioButtonMasters.Tag = DataModel.CompetitionType.Masters;
            this.radioButtonMasters.Text = "Masters";
            // 
            // radioButtonFinswimming
            // 
            this.radioButtonFinswimming.AutoSize = true;
            this.radioButtonFinswimming.Name = "radioButtonFinswimming";
            this.radioButtonFinswimming.Tag = DataModel.CompetitionType.Finswimming;
            this.radioButtonFinswimming.Text = "Ploutvové plavání";
            // 
            // labelPoolLength
            // 
            this.labelPoolLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPoolLength.AutoSize = true;
            this.labelPoolLength.Name = "labelPoolLength";
            this.labelPoolLength.Text = "Délka bazénu";
            // 
            // numericPoolLength
            // 
            this.numericPoolLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericPoolLength.Name = "numericPoolLength";
            // 
            // labelLines
            // 
            this.labelLines.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelLines.AutoSize = true;
            this.labelLines.Name = "labelLines";
            this.labelLines.Text = "Počet drah";
            // 
            // numericLines
            // 
            this.numericLines.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericLines.Name = "numericLines";
            // 
            // labelFirstLine
            // 
            this.labelFirstLine.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFirstLine.AutoSize = true;
            this.labelFirstLine.Name = "labelFirstLine";
            this.labelFirstLine.Text = "První dráha";
            // 
            // numericFirstLine
            // 
            this.numericFirstLine.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericFirstLine.Name = "numericFirstLine";
            // 
            // labelLineOffset
            // 
            this.labelLineOffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelLineOffset.AutoSize = true;
            this.labelLineOffset.Name = "labelLineOffset";
            this.labelLineOffset.Text = "Posun drah";
            // 
            // numericLineOffset
            // 
            this.numericLineOffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericLineOffset.Name = "numericLineOffset";
            // 
            // labelSplitLength
            // 
            this.labelSplitLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelSplitLength.AutoSize = true;
            this.labelSplitLength.Name = "labelSplitLength";
            this.labelSplitLength.Text = "Mezičasy po";
            // 
            // numericSplitLength
            // 
            this.numericSplitLength.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericSplitLength.Name = "numericSplitLength";
            this.numericSplitLength.Maximum = new decimal(new int[] { 1500, 0, 0, 0 });
            // 
            // labelTiming
            // 
            this.labelTiming.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTiming.AutoSize = true;
            this.labelTiming.Name = "labelTiming";
            this.labelTiming.Text = "Časomíra";
            // 
            // flowLayoutPanelTiming
            // 
            this.flowLayoutPanelTiming.AutoSize = true;
            this.flowLayoutPanelTiming.Controls.Add(this.radioButtonManual);
            this.flowLayoutPanelTiming.Controls.Add(this.radioButtonAutomatic);
            this.flowLayoutPanelTiming.Controls.Add(this.radioButtonSemiautomatic);
            this.flowLayoutPanelTiming.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelTiming.Name = "flowLayoutPanelTiming";
            // 
            // radioButtonManual
            // 
            this.radioButtonManual.AutoSize = true;
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.Tag = DataModel.Timing.Manual;
            this.radioButtonManual.Text = "Ruční";
            // 
            // radioButtonAutomatic
            // 
            this.radioButtonAutomatic.AutoSize = true;
            this.radioButtonAutomatic.Name = "radioButtonAutomatic";
            this.radioButtonAutomatic.Tag = DataModel.Timing.Automatic;
            this.radioButtonAutomatic.Text = "Automatická";
            // 
            // radioButtonSemiautomatic
            // 
            this.radioButtonSemiautomatic.AutoSize = true;
            this.radioButtonSemiautomatic.Name = "radioButtonSemiautomatic";
            this.radioButtonSemiautomatic.Tag = DataModel.Timing.Semiautomatic;
            this.radioButtonSemiautomatic.Text = "Poloautomatická";
            // 
            // labelTimeAccuracy
            // 
            this.labelTimeAccuracy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTimeAccuracy.AutoSize = true;
            this.labelTimeAccuracy.Name = "labelTimeAccuracy";
            this.labelTimeAccuracy.Text = "Přesnost časů";
            // 
            // flowLayoutPanelTimeAccuracy
            // 
            this.flowLayoutPanelTimeAccuracy.AutoSize = true;
            this.flowLayoutPanelTimeAccuracy.Controls.Add(this.radioButtonHundredths);
            this.flowLayoutPanelTimeAccuracy.Controls.Add(this.radioButtonTenths);
            this.flowLayoutPanelTimeAccuracy.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelTimeAccuracy.Name = "flowLayoutPanelTimeAccuracy";
            // 
            // radioButtonHundredths
            // 
            this.radioButtonHundredths.AutoSize = true;
            this.radioButtonHundredths.Name = "radioButtonHundredths";
            this.radioButtonHundredths.Tag = 2;
            this.radioButtonHundredths.Text = "Setiny";
            // 
            // radioButtonTenths
            // 
            this.radioButtonTenths.AutoSize = true;
            this.radioButtonTenths.Name = "radioButtonTenths";
            this.radioButtonTenths.Tag = 1;
            this.radioButtonTenths.Text = "Desetiny";
            // 
            // labelFeeClub
            // 
            this.labelFeeClub.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFeeClub.AutoSize = true;
            this.labelFeeClub.Name = "labelFeeClub";
            this.labelFeeClub.Text = "Startovné klubu";
            // 
            // numericFeeClub
            // 
            this.numericFeeClub.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericFeeClub.Name = "numericFeeClub";
            this.numericFeeClub.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // labelFeeIndividual
            // 
            this.labelFeeIndividual.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFeeIndividual.AutoSize = true;
            this.labelFeeIndividual.Name = "labelFeeIndividual";
            this.labelFeeIndividual.Text = "Startovné za start";
            // 
            // numericFeeIndividual
            // 
            this.numericFeeIndividual.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericFeeIndividual.Name = "numericFeeIndividual";
            this.numericFeeIndividual.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // labelFeeCompetitor
            // 
            this.labelFeeCompetitor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFeeCompetitor.AutoSize = true;
            this.labelFeeCompetitor.Name = "labelFeeCompetitor";
            this.labelFeeCompetitor.Text = "Startovné za závodníka";
            // 
            // numericFeeCompetitor
            // 
            this.numericFeeCompetitor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericFeeCompetitor.Name = "numericFeeCompetitor";
            this.numericFeeCompetitor.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // labelFeeRelay
            // 
            this.labelFeeRelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFeeRelay.AutoSize = true;
            this.labelFeeRelay.Name = "labelFeeRelay";
            this.labelFeeRelay.Text = "Startovné za štafetu";
            // 
            // numericFeeRelay
            // 
            this.numericFeeRelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericFeeRelay.Name = "numericFeeRelay";
            this.numericFeeRelay.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // checkBoxFeeFinals
            // 
            this.checkBoxFeeFinals.AutoSize = true;
            this.checkBoxFeeFinals.Name = "checkBoxFeeFinals";
            this.checkBoxFeeFinals.Text = "Startovné i za finále";
            // 
            // checkBoxFeeOnlyAccepted
            // 
            this.checkBoxFeeOnlyAccepted.AutoSize = true;
            this.checkBoxFeeOnlyAccepted.Name = "checkBoxFeeOnlyAccepted";
            this.checkBoxFeeOnlyAccepted.Text = "Startovné jen za přijaté přihlášky";
            // 
            // BasicSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "BasicSettings";
            this.Size = new System.Drawing.Size(420, 720);
            this.flowLayoutPanelCompetitionType.ResumeLayout(false);
            this.flowLayoutPanelCompetitionType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPoolLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFirstLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSplitLength)).EndInit();
            this.flowLayoutPanelTiming.ResumeLayout(false);
            this.flowLayoutPanelTiming.PerformLayout();
            this.flowLayoutPanelTimeAccuracy.ResumeLayout(false);
            this.flowLayoutPanelTimeAccuracy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeClub)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeIndividual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeCompetitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericFeeRelay)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Label labelClub;
        private System.Windows.Forms.TextBox textBoxClub;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelCity;
        private System.Windows.Forms.TextBox textBoxCity;
        private System.Windows.Forms.Label labelContactPerson;
        private System.Windows.Forms.TextBox textBoxContactPerson;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label labelOnlineId;
        private System.Windows.Forms.TextBox textBoxOnlineId;
        private System.Windows.Forms.Label labelSince;
        private System.Windows.Forms.DateTimePicker dateTimePickerSince;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label labelDeadline;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeadline;
        private System.Windows.Forms.Label labelCompetitionType;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCompetitionType;
        private System.Windows.Forms.RadioButton radioButtonFina;
        private System.Windows.Forms.RadioButton radioButtonMasters;
        private System.Windows.Forms.RadioButton radioButtonFinswimming;
        private System.Windows.Forms.Label labelPoolLength;
        private System.Windows.Forms.NumericUpDown numericPoolLength;
        private System.Windows.Forms.Label labelLines;
        private System.Windows.Forms.NumericUpDown numericLines;
        private System.Windows.Forms.Label labelFirstLine;
        private System.Windows.Forms.NumericUpDown numericFirstLine;
        private System.Windows.Forms.Label labelLineOffset;
        private System.Windows.Forms.NumericUpDown numericLineOffset;
        private System.Windows.Forms.Label labelSplitLength;
        private System.Windows.Forms.NumericUpDown numericSplitLength;
        private System.Windows.Forms.Label labelTiming;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTiming;
        private System.Windows.Forms.RadioButton radioButtonManual;
        private System.Windows.Forms.RadioButton radioButtonAutomatic;
        private System.Windows.Forms.RadioButton radioButtonSemiautomatic;
        private System.Windows.Forms.Label labelTimeAccuracy;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTimeAccuracy;
        private System.Windows.Forms.RadioButton radioButtonHundredths;
        private System.Windows.Forms.RadioButton radioButtonTenths;
        private System.Windows.Forms.Label labelFeeClub;
        private System.Windows.Forms.NumericUpDown numericFeeClub;
        private System.Windows.Forms.Label labelFeeIndividual;
        private System.Windows.Forms.NumericUpDown numericFeeIndividual;
        private System.Windows.Forms.Label labelFeeCompetitor;
        private System.Windows.Forms.NumericUpDown numericFeeCompetitor;
        private System.Windows.Forms.Label labelFeeRelay;
        private System.Windows.Forms.NumericUpDown numericFeeRelay;
        private System.Windows.Forms.CheckBox checkBoxFeeFinals;
        private System.Windows.Forms.CheckBox checkBoxFeeOnlyAccepted;
    }
}
