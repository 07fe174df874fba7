namespace Beacon_Configuration_1000_Series
{
    partial class BeaconConfig
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beaconSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemComPort = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemBeaconProgrammer = new System.Windows.Forms.ToolStripMenuItem();
            this.multiFireWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureEnableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.option1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.option2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.option3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.option4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonOpenBeaconConfigFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveBeaconConfigFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveAsBeaconConfigFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMultiFireWizard = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelBeaconConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelComPort = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelFactoryMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.stateMachineWorker = new System.ComponentModel.BackgroundWorker();
            this.tabPageSetup = new System.Windows.Forms.TabControl();
            this.tabPageBasicSetup = new System.Windows.Forms.TabPage();
            this.tabPageSonardyneSetup = new System.Windows.Forms.TabPage();
            this.tabPageIxBlueSetup = new System.Windows.Forms.TabPage();
            this.tabPageBatteryCharge = new System.Windows.Forms.TabPage();
            this.groupBoxCurrentBeaconSetup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxModelNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSerialNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFirmwareRevision = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxDSPRevision = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxBatteryVoltage = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDepthTelmetryStatus = new System.Windows.Forms.TextBox();
            this.buttonSendDTCommand = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxVnavID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxChannelNo = new System.Windows.Forms.TextBox();
            this.comboBoxChannelMode = new System.Windows.Forms.ComboBox();
            this.comboBoxChannelNo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxComboBoxChannelNo = new System.Windows.Forms.TextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.groupBoxSigma2 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBoxWU = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.comboBoxInt = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.comboBoxReply = new System.Windows.Forms.ComboBox();
            this.groupBoxSonardyneWideband = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxSonardyneACAHigh = new System.Windows.Forms.ComboBox();
            this.comboBoxSonardyneACALow = new System.Windows.Forms.ComboBox();
            this.textBoxACAValue = new System.Windows.Forms.TextBox();
            this.textBoxSonardyneSerialNo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSonardyneTATMultiple = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxSonardyneChannelNo = new System.Windows.Forms.TextBox();
            this.groupBoxSonardyneQuickset = new System.Windows.Forms.GroupBox();
            this.radioButtonQuickSetA1 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetA2 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetA3 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetB1 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetB2 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetB3 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetC1 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetC2 = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickSetC3 = new System.Windows.Forms.RadioButton();
            this.textBoxQuickSetChannelNo = new System.Windows.Forms.TextBox();
            this.groupBoxIxBlue = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxIxBlueReplyCode = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBoxIxBlueTAT = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxBatteryVoltageChargeTab = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxBatteryChargeCurrent = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxBatteryTemperature = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.textBoxBatteryChargeMode = new System.Windows.Forms.TextBox();
            this.panelEngineeringModeParameters = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxBeaconInhibitTime = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxBeaconTAT = new System.Windows.Forms.TextBox();
            this.buttonFactoryModeEnable = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.buttonClearEvents = new System.Windows.Forms.Button();
            this.Time = new System.Windows.Forms.ColumnHeader();
            this.Description = new System.Windows.Forms.ColumnHeader();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            this.tabPageBasicSetup.SuspendLayout();
            this.tabPageSonardyneSetup.SuspendLayout();
            this.tabPageIxBlueSetup.SuspendLayout();
            this.tabPageBatteryCharge.SuspendLayout();
            this.groupBoxCurrentBeaconSetup.SuspendLayout();
            this.groupBoxSigma2.SuspendLayout();
            this.groupBoxSonardyneWideband.SuspendLayout();
            this.groupBoxSonardyneQuickset.SuspendLayout();
            this.groupBoxIxBlue.SuspendLayout();
            this.panelEngineeringModeParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.MenuItemTools,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.menuStrip_Paint);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.beaconSetupToolStripMenuItem,
            this.logToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // beaconSetupToolStripMenuItem
            // 
            this.beaconSetupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.beaconSetupToolStripMenuItem.Name = "beaconSetupToolStripMenuItem";
            this.beaconSetupToolStripMenuItem.Text = "Beacon Setup";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Text = "Log";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // MenuItemTools
            // 
            this.MenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemComPort,
            this.MenuItemBeaconProgrammer,
            this.multiFireWizardToolStripMenuItem,
            this.featureEnableToolStripMenuItem});
            this.MenuItemTools.Name = "MenuItemTools";
            this.MenuItemTools.Text = "&Tools";
            // 
            // MenuItemComPort
            // 
            this.MenuItemComPort.Name = "MenuItemComPort";
            this.MenuItemComPort.Text = "Com Port";
            // 
            // MenuItemBeaconProgrammer
            // 
            this.MenuItemBeaconProgrammer.Name = "MenuItemBeaconProgrammer";
            this.MenuItemBeaconProgrammer.Text = "Beacon Programmer";
            this.MenuItemBeaconProgrammer.Click += new System.EventHandler(this.MenuItemBeaconProgrammer_Click);
            // 
            // multiFireWizardToolStripMenuItem
            // 
            this.multiFireWizardToolStripMenuItem.Name = "multiFireWizardToolStripMenuItem";
            this.multiFireWizardToolStripMenuItem.Text = "Multi-Fire Wizard";
            this.multiFireWizardToolStripMenuItem.Click += new System.EventHandler(this.multiFireWizardToolStripMenuItem_Click);
            // 
            // featureEnableToolStripMenuItem
            // 
            this.featureEnableToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.option1ToolStripMenuItem,
            this.option2ToolStripMenuItem,
            this.option3ToolStripMenuItem,
            this.option4ToolStripMenuItem});
            this.featureEnableToolStripMenuItem.Name = "featureEnableToolStripMenuItem";
            this.featureEnableToolStripMenuItem.Text = "Feature Enable";
            // 
            // option1ToolStripMenuItem
            // 
            this.option1ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem1,
            this.disableToolStripMenuItem1});
            this.option1ToolStripMenuItem.Name = "option1ToolStripMenuItem";
            this.option1ToolStripMenuItem.Text = "Option 1";
            // 
            // enableToolStripMenuItem1
            // 
            this.enableToolStripMenuItem1.Name = "enableToolStripMenuItem1";
            this.enableToolStripMenuItem1.Text = "Enable";
            this.enableToolStripMenuItem1.Click += new System.EventHandler(this.enableToolStripMenuItem1_Click);
            // 
            // disableToolStripMenuItem1
            // 
            this.disableToolStripMenuItem1.Name = "disableToolStripMenuItem1";
            this.disableToolStripMenuItem1.Text = "Disable";
            // 
            // option2ToolStripMenuItem
            // 
            this.option2ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem2,
            this.disableToolStripMenuItem2});
            this.option2ToolStripMenuItem.Name = "option2ToolStripMenuItem";
            this.option2ToolStripMenuItem.Text = "Option 2";
            // 
            // enableToolStripMenuItem2
            // 
            this.enableToolStripMenuItem2.Name = "enableToolStripMenuItem2";
            this.enableToolStripMenuItem2.Text = "Enable";
            this.enableToolStripMenuItem2.Click += new System.EventHandler(this.enableToolStripMenuItem2_Click);
            // 
            // disableToolStripMenuItem2
            // 
            this.disableToolStripMenuItem2.Name = "disableToolStripMenuItem2";
            this.disableToolStripMenuItem2.Text = "Disable";
            // 
            // option3ToolStripMenuItem
            // 
            this.option3ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem3,
            this.disableToolStripMenuItem3});
            this.option3ToolStripMenuItem.Name = "option3ToolStripMenuItem";
            this.option3ToolStripMenuItem.Text = "Option 3 - iXBlue";
            // 
            // enableToolStripMenuItem3
            // 
            this.enableToolStripMenuItem3.Name = "enableToolStripMenuItem3";
            this.enableToolStripMenuItem3.Text = "Enable";
            this.enableToolStripMenuItem3.Click += new System.EventHandler(this.enableToolStripMenuItem3_Click);
            // 
            // disableToolStripMenuItem3
            // 
            this.disableToolStripMenuItem3.Name = "disableToolStripMenuItem3";
            this.disableToolStripMenuItem3.Text = "Disable";
            this.disableToolStripMenuItem3.Click += new System.EventHandler(this.disableToolStripMenuItem3_Click);
            // 
            // option4ToolStripMenuItem
            // 
            this.option4ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem4,
            this.disableToolStripMenuItem4});
            this.option4ToolStripMenuItem.Name = "option4ToolStripMenuItem";
            this.option4ToolStripMenuItem.Text = "Option 4 - Sonardyne Wideband";
            // 
            // enableToolStripMenuItem4
            // 
            this.enableToolStripMenuItem4.Name = "enableToolStripMenuItem4";
            this.enableToolStripMenuItem4.Text = "Enable";
            this.enableToolStripMenuItem4.Click += new System.EventHandler(this.enableToolStripMenuItem4_Click);
            // 
            // disableToolStripMenuItem4
            // 
            this.disableToolStripMenuItem4.Name = "disableToolStripMenuItem4";
            this.disableToolStripMenuItem4.Text = "Disable";
            this.disableToolStripMenuItem4.Click += new System.EventHandler(this.disableToolStripMenuItem4_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpenBeaconConfigFile,
            this.toolStripButtonSaveBeaconConfigFile,
            this.toolStripButtonSaveAsBeaconConfigFile,
            this.toolStripButtonMultiFireWizard});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(784, 25);
            this.toolStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Paint);
            // 
            // toolStripButtonOpenBeaconConfigFile
            // 
            this.toolStripButtonOpenBeaconConfigFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonOpenBeaconConfigFile.Name = "toolStripButtonOpenBeaconConfigFile";
            this.toolStripButtonOpenBeaconConfigFile.Text = "Open";
            this.toolStripButtonOpenBeaconConfigFile.Click += new System.EventHandler(this.toolStripButtonOpenBeaconConfigFile_Click);
            // 
            // toolStripButtonSaveBeaconConfigFile
            // 
            this.toolStripButtonSaveBeaconConfigFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSaveBeaconConfigFile.Name = "toolStripButtonSaveBeaconConfigFile";
            this.toolStripButtonSaveBeaconConfigFile.Text = "Save";
            this.toolStripButtonSaveBeaconConfigFile.Click += new System.EventHandler(this.toolStripButtonSaveBeaconConfigFile_Click);
            // 
            // toolStripButtonSaveAsBeaconConfigFile
            // 
            this.toolStripButtonSaveAsBeaconConfigFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSaveAsBeaconConfigFile.Name = "toolStripButtonSaveAsBeaconConfigFile";
            this.toolStripButtonSaveAsBeaconConfigFile.Text = "Save As";
            this.toolStripButtonSaveAsBeaconConfigFile.Click += new System.EventHandler(this.toolStripButtonSaveAsBeaconConfigFile_Click);
            // 
            // toolStripButtonMultiFireWizard
            // 
            this.toolStripButtonMultiFireWizard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonMultiFireWizard.Name = "toolStripButtonMultiFireWizard";
            this.toolStripButtonMultiFireWizard.Text = "Multi-Fire Wizard";
            this.toolStripButtonMultiFireWizard.Click += new System.EventHandler(this.toolStripButtonMultiFireWizard_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelBeaconConnected,
            this.toolStripStatusLabelComPort,
            this.toolStripStatusLabelFactoryMode,
            this.toolStripStatusLabelMode});
            this.statusStrip.Location = new System.Drawing.Point(0, 606);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(784, 22);
            this.statusStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.statusStrip_Paint);
            // 
            // toolStripStatusLabelBeaconConnected
            // 
            this.toolStripStatusLabelBeaconConnected.Name = "toolStripStatusLabelBeaconConnected";
            this.toolStripStatusLabelBeaconConnected.Text = "Disconnected";
            // 
            // toolStripStatusLabelComPort
            // 
            this.toolStripStatusLabelComPort.Name = "toolStripStatusLabelComPort";
            this.toolStripStatusLabelComPort.Text = "N/A";
            // 
            // toolStripStatusLabelFactoryMode
            // 
            this.toolStripStatusLabelFactoryMode.Name = "toolStripStatusLabelFactoryMode";
            this.toolStripStatusLabelFactoryMode.Text = "";
            // 
            // toolStripStatusLabelMode
            // 
            this.toolStripStatusLabelMode.Name = "toolStripStatusLabelMode";
            this.toolStripStatusLabelMode.Text = "ENGINEERING";
            this.toolStripStatusLabelMode.Visible = false;
            // 
            // stateMachineWorker
            // 
            this.stateMachineWorker.WorkerReportsProgress = true;
            this.stateMachineWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.stateMachineWorker_DoWork);
            this.stateMachineWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.stateMachineWorker_ProgressChanged);
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.tabPageBasicSetup);
            this.tabPageSetup.Controls.Add(this.tabPageSonardyneSetup);
            this.tabPageSetup.Controls.Add(this.tabPageIxBlueSetup);
            this.tabPageSetup.Controls.Add(this.tabPageBatteryCharge);
            this.tabPageSetup.Location = new System.Drawing.Point(12, 56);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.SelectedIndex = 0;
            this.tabPageSetup.Size = new System.Drawing.Size(760, 340);
            // 
            // tabPageBasicSetup
            // 
            this.tabPageBasicSetup.Controls.Add(this.groupBoxCurrentBeaconSetup);
            this.tabPageBasicSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageBasicSetup.Name = "tabPageBasicSetup";
            this.tabPageBasicSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBasicSetup.Size = new System.Drawing.Size(752, 314);
            this.tabPageBasicSetup.Text = "Basic Setup";
            this.tabPageBasicSetup.UseVisualStyleBackColor = true;
            this.tabPageBasicSetup.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPageBasicSetup_Paint);
            // 
            // tabPageSonardyneSetup
            // 
            this.tabPageSonardyneSetup.Controls.Add(this.groupBoxSonardyneWideband);
            this.tabPageSonardyneSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageSonardyneSetup.Name = "tabPageSonardyneSetup";
            this.tabPageSonardyneSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSonardyneSetup.Size = new System.Drawing.Size(752, 314);
            this.tabPageSonardyneSetup.Text = "Sonardyne";
            this.tabPageSonardyneSetup.UseVisualStyleBackColor = true;
            this.tabPageSonardyneSetup.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPageSonardyneSetup_Paint);
            // 
            // tabPageIxBlueSetup
            // 
            this.tabPageIxBlueSetup.Controls.Add(this.groupBoxIxBlue);
            this.tabPageIxBlueSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageIxBlueSetup.Name = "tabPageIxBlueSetup";
            this.tabPageIxBlueSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIxBlueSetup.Size = new System.Drawing.Size(752, 314);
            this.tabPageIxBlueSetup.Text = "iXBlue";
            this.tabPageIxBlueSetup.UseVisualStyleBackColor = true;
            this.tabPageIxBlueSetup.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPageIxBlueSetup_Paint);
            // 
            // tabPageBatteryCharge
            // 
            this.tabPageBatteryCharge.Controls.Add(this.label15);
            this.tabPageBatteryCharge.Controls.Add(this.textBoxBatteryVoltageChargeTab);
            this.tabPageBatteryCharge.Controls.Add(this.label16);
            this.tabPageBatteryCharge.Controls.Add(this.textBoxBatteryChargeCurrent);
            this.tabPageBatteryCharge.Controls.Add(this.label17);
            this.tabPageBatteryCharge.Controls.Add(this.textBoxBatteryTemperature);
            this.tabPageBatteryCharge.Controls.Add(this.label19);
            this.tabPageBatteryCharge.Controls.Add(this.textBoxBatteryChargeMode);
            this.tabPageBatteryCharge.Controls.Add(this.panelEngineeringModeParameters);
            this.tabPageBatteryCharge.Location = new System.Drawing.Point(4, 22);
            this.tabPageBatteryCharge.Name = "tabPageBatteryCharge";
            this.tabPageBatteryCharge.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBatteryCharge.Size = new System.Drawing.Size(752, 314);
            this.tabPageBatteryCharge.Text = "Battery";
            this.tabPageBatteryCharge.UseVisualStyleBackColor = true;
            this.tabPageBatteryCharge.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPageBatteryCharge_Paint);
            // 
            // groupBoxCurrentBeaconSetup
            // 
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label1);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxModelNo);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label2);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxSerialNo);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label3);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxFirmwareRevision);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label11);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxDSPRevision);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label5);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxBatteryVoltage);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label4);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxDepthTelmetryStatus);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.buttonSendDTCommand);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label14);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxVnavID);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label6);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxChannelNo);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.comboBoxChannelMode);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.comboBoxChannelNo);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.label10);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.textBoxComboBoxChannelNo);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.richTextBox1);
            this.groupBoxCurrentBeaconSetup.Controls.Add(this.groupBoxSigma2);
            this.groupBoxCurrentBeaconSetup.Location = new System.Drawing.Point(6, 6);
            this.groupBoxCurrentBeaconSetup.Name = "groupBoxCurrentBeaconSetup";
            this.groupBoxCurrentBeaconSetup.Size = new System.Drawing.Size(740, 300);
            this.groupBoxCurrentBeaconSetup.Text = "Current Beacon Setup";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Text = "Model No.";
            // 
            // textBoxModelNo
            // 
            this.textBoxModelNo.Location = new System.Drawing.Point(130, 24);
            this.textBoxModelNo.Name = "textBoxModelNo";
            this.textBoxModelNo.Size = new System.Drawing.Size(120, 20);
            this.textBoxModelNo.ReadOnly = true;
            this.textBoxModelNo.Validated += new System.EventHandler(this.textBoxModelNo_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(12, 55);
            this.label2.Text = "Serial No.";
            // 
            // textBoxSerialNo
            // 
            this.textBoxSerialNo.Location = new System.Drawing.Point(130, 52);
            this.textBoxSerialNo.Name = "textBoxSerialNo";
            this.textBoxSerialNo.Size = new System.Drawing.Size(120, 20);
            this.textBoxSerialNo.ReadOnly = true;
            this.textBoxSerialNo.Validated += new System.EventHandler(this.textBoxSerialNo_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Location = new System.Drawing.Point(12, 83);
            this.label3.Text = "Firmware Revision";
            // 
            // textBoxFirmwareRevision
            // 
            this.textBoxFirmwareRevision.Location = new System.Drawing.Point(130, 80);
            this.textBoxFirmwareRevision.Name = "textBoxFirmwareRevision";
            this.textBoxFirmwareRevision.Size = new System.Drawing.Size(120, 20);
            this.textBoxFirmwareRevision.ReadOnly = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Name = "label11";
            this.label11.Location = new System.Drawing.Point(12, 111);
            this.label11.Text = "DSP Revision";
            // 
            // textBoxDSPRevision
            // 
            this.textBoxDSPRevision.Location = new System.Drawing.Point(130, 108);
            this.textBoxDSPRevision.Name = "textBoxDSPRevision";
            this.textBoxDSPRevision.Size = new System.Drawing.Size(120, 20);
            this.textBoxDSPRevision.ReadOnly = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Location = new System.Drawing.Point(12, 139);
            this.label5.Text = "Battery Voltage";
            // 
            // textBoxBatteryVoltage
            // 
            this.textBoxBatteryVoltage.Location = new System.Drawing.Point(130, 136);
            this.textBoxBatteryVoltage.Name = "textBoxBatteryVoltage";
            this.textBoxBatteryVoltage.Size = new System.Drawing.Size(120, 20);
            this.textBoxBatteryVoltage.ReadOnly = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Location = new System.Drawing.Point(12, 167);
            this.label4.Text = "Depth Telemetry";
            // 
            // textBoxDepthTelmetryStatus
            // 
            this.textBoxDepthTelmetryStatus.Location = new System.Drawing.Point(130, 164);
            this.textBoxDepthTelmetryStatus.Name = "textBoxDepthTelmetryStatus";
            this.textBoxDepthTelmetryStatus.Size = new System.Drawing.Size(120, 20);
            this.textBoxDepthTelmetryStatus.ReadOnly = true;
            // 
            // buttonSendDTCommand
            // 
            this.buttonSendDTCommand.Location = new System.Drawing.Point(256, 162);
            this.buttonSendDTCommand.Name = "buttonSendDTCommand";
            this.buttonSendDTCommand.Size = new System.Drawing.Size(75, 23);
            this.buttonSendDTCommand.Text = "Turn On";
            this.buttonSendDTCommand.UseVisualStyleBackColor = true;
            this.buttonSendDTCommand.Click += new System.EventHandler(this.buttonSendDTCommand_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Name = "label14";
            this.label14.Location = new System.Drawing.Point(12, 195);
            this.label14.Text = "VNav ID";
            // 
            // textBoxVnavID
            // 
            this.textBoxVnavID.Location = new System.Drawing.Point(130, 192);
            this.textBoxVnavID.Name = "textBoxVnavID";
            this.textBoxVnavID.Size = new System.Drawing.Size(120, 20);
            this.textBoxVnavID.ReadOnly = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            this.label6.Location = new System.Drawing.Point(350, 27);
            this.label6.Text = "Channel No.";
            // 
            // textBoxChannelNo
            // 
            this.textBoxChannelNo.Location = new System.Drawing.Point(470, 24);
            this.textBoxChannelNo.Name = "textBoxChannelNo";
            this.textBoxChannelNo.Size = new System.Drawing.Size(60, 20);
            this.textBoxChannelNo.ReadOnly = true;
            // 
            // comboBoxChannelMode
            // 
            this.comboBoxChannelMode.Location = new System.Drawing.Point(350, 52);
            this.comboBoxChannelMode.Name = "comboBoxChannelMode";
            this.comboBoxChannelMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChannelMode.FormattingEnabled = true;
            this.comboBoxChannelMode.Size = new System.Drawing.Size(260, 21);
            this.comboBoxChannelMode.Enabled = false;
            this.comboBoxChannelMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxChannelMode_SelectedIndexChanged);
            this.comboBoxChannelMode.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxChannelMode_Validating);
            // 
            // comboBoxChannelNo
            // 
            this.comboBoxChannelNo.Location = new System.Drawing.Point(350, 80);
            this.comboBoxChannelNo.Name = "comboBoxChannelNo";
            this.comboBoxChannelNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChannelNo.FormattingEnabled = true;
            this.comboBoxChannelNo.Size = new System.Drawing.Size(260, 21);
            this.comboBoxChannelNo.Enabled = false;
            this.comboBoxChannelNo.SelectedValueChanged += new System.EventHandler(this.comboBoxChannelNo_SelectedValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Name = "label10";
            this.label10.Location = new System.Drawing.Point(350, 111);
            this.label10.Text = "Selected Channel";
            // 
            // textBoxComboBoxChannelNo
            // 
            this.textBoxComboBoxChannelNo.Location = new System.Drawing.Point(470, 108);
            this.textBoxComboBoxChannelNo.Name = "textBoxComboBoxChannelNo";
            this.textBoxComboBoxChannelNo.Size = new System.Drawing.Size(60, 20);
            this.textBoxComboBoxChannelNo.ReadOnly = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(350, 140);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(370, 70);
            this.richTextBox1.Enabled = false;
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // groupBoxSigma2
            // 
            this.groupBoxSigma2.Controls.Add(this.label22);
            this.groupBoxSigma2.Controls.Add(this.comboBoxWU);
            this.groupBoxSigma2.Controls.Add(this.label23);
            this.groupBoxSigma2.Controls.Add(this.comboBoxInt);
            this.groupBoxSigma2.Controls.Add(this.label24);
            this.groupBoxSigma2.Controls.Add(this.comboBoxReply);
            this.groupBoxSigma2.Location = new System.Drawing.Point(12, 222);
            this.groupBoxSigma2.Name = "groupBoxSigma2";
            this.groupBoxSigma2.Size = new System.Drawing.Size(400, 60);
            this.groupBoxSigma2.Text = "Sigma 2";
            this.groupBoxSigma2.Enabled = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Name = "label22";
            this.label22.Location = new System.Drawing.Point(10, 27);
            this.label22.Text = "WU";
            // 
            // comboBoxWU
            // 
            this.comboBoxWU.Items.AddRange(new object[] {
            "0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
            "A", "B", "C", "D", "E", "F"});
            this.comboBoxWU.Location = new System.Drawing.Point(40, 24);
            this.comboBoxWU.Name = "comboBoxWU";
            this.comboBoxWU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWU.FormattingEnabled = true;
            this.comboBoxWU.Size = new System.Drawing.Size(50, 21);
            this.comboBoxWU.SelectionChangeCommitted += new System.EventHandler(this.comboBoxWU_SelectionChangeCommitted);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Name = "label23";
            this.label23.Location = new System.Drawing.Point(110, 27);
            this.label23.Text = "Int";
            // 
            // comboBoxInt
            // 
            this.comboBoxInt.Items.AddRange(new object[] {
            "00", "01", "02", "03", "04", "05", "06", "07", "08", "09",
            "10", "11", "12", "13", "14", "15", "16", "17", "18", "19",
            "20", "21", "22", "23", "24", "25", "26", "27", "28", "29",
            "30", "31", "32", "33", "34", "35", "36", "37", "38", "39",
            "40", "41", "42", "43", "44", "45", "46", "47", "48", "49",
            "50", "51", "52", "53", "54", "55", "56", "57", "58", "59",
            "60", "61", "62", "63", "64", "65", "66", "67", "68", "69",
            "70", "71", "72", "73", "74", "75", "76", "77", "78", "79",
            "80", "81", "82", "83", "84", "85", "86", "87", "88", "89",
            "90", "91", "92", "93", "94", "95", "96", "97", "98", "99"});
            this.comboBoxInt.Location = new System.Drawing.Point(140, 24);
            this.comboBoxInt.Name = "comboBoxInt";
            this.comboBoxInt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInt.FormattingEnabled = true;
            this.comboBoxInt.Size = new System.Drawing.Size(50, 21);
            this.comboBoxInt.SelectionChangeCommitted += new System.EventHandler(this.comboBoxInt_SelectionChangeCommitted);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Name = "label24";
            this.label24.Location = new System.Drawing.Point(210, 27);
            this.label24.Text = "Reply";
            // 
            // comboBoxReply
            // 
            this.comboBoxReply.Items.AddRange(new object[] {
            "00", "01", "02", "03", "04", "05", "06", "07", "08", "09",
            "10", "11", "12", "13", "14", "15", "16", "17", "18", "19",
            "20", "21", "22", "23", "24", "25", "26", "27", "28", "29",
            "30", "31", "32", "33", "34", "35", "36", "37", "38", "39",
            "40", "41", "42", "43", "44", "45", "46", "47", "48", "49",
            "50", "51", "52", "53", "54", "55", "56", "57", "58", "59",
            "60", "61", "62", "63", "64", "65", "66", "67", "68", "69",
            "70", "71", "72", "73", "74", "75", "76", "77", "78", "79",
            "80", "81", "82", "83", "84", "85", "86", "87", "88", "89",
            "90", "91", "92", "93", "94", "95", "96", "97", "98", "99"});
            this.comboBoxReply.Location = new System.Drawing.Point(255, 24);
            this.comboBoxReply.Name = "comboBoxReply";
            this.comboBoxReply.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReply.FormattingEnabled = true;
            this.comboBoxReply.Size = new System.Drawing.Size(50, 21);
            this.comboBoxReply.SelectionChangeCommitted += new System.EventHandler(this.comboBoxReply_SelectionChangeCommitted);
            // 
            // groupBoxSonardyneWideband
            // 
            this.groupBoxSonardyneWideband.Controls.Add(this.label7);
            this.groupBoxSonardyneWideband.Controls.Add(this.comboBoxSonardyneACAHigh);
            this.groupBoxSonardyneWideband.Controls.Add(this.comboBoxSonardyneACALow);
            this.groupBoxSonardyneWideband.Controls.Add(this.textBoxACAValue);
            this.groupBoxSonardyneWideband.Controls.Add(this.textBoxSonardyneSerialNo);
            this.groupBoxSonardyneWideband.Controls.Add(this.label8);
            this.groupBoxSonardyneWideband.Controls.Add(this.comboBoxSonardyneTATMultiple);
            this.groupBoxSonardyneWideband.Controls.Add(this.label9);
            this.groupBoxSonardyneWideband.Controls.Add(this.textBoxSonardyneChannelNo);
            this.groupBoxSonardyneWideband.Controls.Add(this.groupBoxSonardyneQuickset);
            this.groupBoxSonardyneWideband.Controls.Add(this.textBoxQuickSetChannelNo);
            this.groupBoxSonardyneWideband.Location = new System.Drawing.Point(6, 6);
            this.groupBoxSonardyneWideband.Name = "groupBoxSonardyneWideband";
            this.groupBoxSonardyneWideband.Size = new System.Drawing.Size(740, 300);
            this.groupBoxSonardyneWideband.Text = "Sonardyne Wideband";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.Location = new System.Drawing.Point(12, 28);
            this.label7.Text = "ACA";
            // 
            // comboBoxSonardyneACAHigh
            // 
            this.comboBoxSonardyneACAHigh.Location = new System.Drawing.Point(130, 25);
            this.comboBoxSonardyneACAHigh.Name = "comboBoxSonardyneACAHigh";
            this.comboBoxSonardyneACAHigh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSonardyneACAHigh.FormattingEnabled = true;
            this.comboBoxSonardyneACAHigh.Size = new System.Drawing.Size(50, 21);
            this.comboBoxSonardyneACAHigh.SelectedIndexChanged += new System.EventHandler(this.comboBoxSonardyneACA_SelectedIndexChanged);
            // 
            // comboBoxSonardyneACALow
            // 
            this.comboBoxSonardyneACALow.Location = new System.Drawing.Point(186, 25);
            this.comboBoxSonardyneACALow.Name = "comboBoxSonardyneACALow";
            this.comboBoxSonardyneACALow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSonardyneACALow.FormattingEnabled = true;
            this.comboBoxSonardyneACALow.Size = new System.Drawing.Size(50, 21);
            this.comboBoxSonardyneACALow.SelectedIndexChanged += new System.EventHandler(this.comboBoxSonardyneACA_SelectedIndexChanged);
            // 
            // textBoxACAValue
            // 
            this.textBoxACAValue.Location = new System.Drawing.Point(242, 25);
            this.textBoxACAValue.Name = "textBoxACAValue";
            this.textBoxACAValue.Size = new System.Drawing.Size(60, 20);
            this.textBoxACAValue.ReadOnly = true;
            // 
            // textBoxSonardyneSerialNo
            // 
            this.textBoxSonardyneSerialNo.Location = new System.Drawing.Point(308, 25);
            this.textBoxSonardyneSerialNo.Name = "textBoxSonardyneSerialNo";
            this.textBoxSonardyneSerialNo.Size = new System.Drawing.Size(60, 20);
            this.textBoxSonardyneSerialNo.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.Location = new System.Drawing.Point(12, 56);
            this.label8.Text = "TAT Multiple";
            // 
            // comboBoxSonardyneTATMultiple
            // 
            this.comboBoxSonardyneTATMultiple.Location = new System.Drawing.Point(130, 53);
            this.comboBoxSonardyneTATMultiple.Name = "comboBoxSonardyneTATMultiple";
            this.comboBoxSonardyneTATMultiple.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSonardyneTATMultiple.FormattingEnabled = true;
            this.comboBoxSonardyneTATMultiple.Size = new System.Drawing.Size(80, 21);
            this.comboBoxSonardyneTATMultiple.SelectedIndexChanged += new System.EventHandler(this.comboBoxSonardyneTATMultiple_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Name = "label9";
            this.label9.Location = new System.Drawing.Point(12, 84);
            this.label9.Text = "Sonardyne Channel";
            // 
            // textBoxSonardyneChannelNo
            // 
            this.textBoxSonardyneChannelNo.Location = new System.Drawing.Point(130, 81);
            this.textBoxSonardyneChannelNo.Name = "textBoxSonardyneChannelNo";
            this.textBoxSonardyneChannelNo.Size = new System.Drawing.Size(80, 20);
            this.textBoxSonardyneChannelNo.ReadOnly = true;
            // 
            // groupBoxSonardyneQuickset
            // 
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetA1);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetA2);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetA3);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetB1);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetB2);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetB3);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetC1);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetC2);
            this.groupBoxSonardyneQuickset.Controls.Add(this.radioButtonQuickSetC3);
            this.groupBoxSonardyneQuickset.Location = new System.Drawing.Point(420, 16);
            this.groupBoxSonardyneQuickset.Name = "groupBoxSonardyneQuickset";
            this.groupBoxSonardyneQuickset.Size = new System.Drawing.Size(300, 120);
            this.groupBoxSonardyneQuickset.Text = "Quick Set";
            // 
            // radioButtonQuickSetA1
            // 
            this.radioButtonQuickSetA1.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetA1.Name = "radioButtonQuickSetA1";
            this.radioButtonQuickSetA1.Location = new System.Drawing.Point(15, 25);
            this.radioButtonQuickSetA1.Text = "A1";
            this.radioButtonQuickSetA1.Tag = "1";
            this.radioButtonQuickSetA1.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetA1.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetA2
            // 
            this.radioButtonQuickSetA2.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetA2.Name = "radioButtonQuickSetA2";
            this.radioButtonQuickSetA2.Location = new System.Drawing.Point(15, 55);
            this.radioButtonQuickSetA2.Text = "A2";
            this.radioButtonQuickSetA2.Tag = "2";
            this.radioButtonQuickSetA2.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetA2.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetA3
            // 
            this.radioButtonQuickSetA3.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetA3.Name = "radioButtonQuickSetA3";
            this.radioButtonQuickSetA3.Location = new System.Drawing.Point(15, 85);
            this.radioButtonQuickSetA3.Text = "A3";
            this.radioButtonQuickSetA3.Tag = "3";
            this.radioButtonQuickSetA3.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetA3.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetB1
            // 
            this.radioButtonQuickSetB1.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetB1.Name = "radioButtonQuickSetB1";
            this.radioButtonQuickSetB1.Location = new System.Drawing.Point(110, 25);
            this.radioButtonQuickSetB1.Text = "B1";
            this.radioButtonQuickSetB1.Tag = "4";
            this.radioButtonQuickSetB1.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetB1.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetB2
            // 
            this.radioButtonQuickSetB2.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetB2.Name = "radioButtonQuickSetB2";
            this.radioButtonQuickSetB2.Location = new System.Drawing.Point(110, 55);
            this.radioButtonQuickSetB2.Text = "B2";
            this.radioButtonQuickSetB2.Tag = "5";
            this.radioButtonQuickSetB2.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetB2.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetB3
            // 
            this.radioButtonQuickSetB3.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetB3.Name = "radioButtonQuickSetB3";
            this.radioButtonQuickSetB3.Location = new System.Drawing.Point(110, 85);
            this.radioButtonQuickSetB3.Text = "B3";
            this.radioButtonQuickSetB3.Tag = "6";
            this.radioButtonQuickSetB3.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetB3.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetC1
            // 
            this.radioButtonQuickSetC1.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetC1.Name = "radioButtonQuickSetC1";
            this.radioButtonQuickSetC1.Location = new System.Drawing.Point(205, 25);
            this.radioButtonQuickSetC1.Text = "C1";
            this.radioButtonQuickSetC1.Tag = "7";
            this.radioButtonQuickSetC1.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetC1.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetC2
            // 
            this.radioButtonQuickSetC2.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetC2.Name = "radioButtonQuickSetC2";
            this.radioButtonQuickSetC2.Location = new System.Drawing.Point(205, 55);
            this.radioButtonQuickSetC2.Text = "C2";
            this.radioButtonQuickSetC2.Tag = "8";
            this.radioButtonQuickSetC2.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetC2.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // radioButtonQuickSetC3
            // 
            this.radioButtonQuickSetC3.Size = new System.Drawing.Size(50, 24);
            this.radioButtonQuickSetC3.Name = "radioButtonQuickSetC3";
            this.radioButtonQuickSetC3.Location = new System.Drawing.Point(205, 85);
            this.radioButtonQuickSetC3.Text = "C3";
            this.radioButtonQuickSetC3.Tag = "9";
            this.radioButtonQuickSetC3.UseVisualStyleBackColor = true;
            this.radioButtonQuickSetC3.Click += new System.EventHandler(this.radioButtonQuickSet_Click);
            // 
            // textBoxQuickSetChannelNo
            // 
            this.textBoxQuickSetChannelNo.Location = new System.Drawing.Point(420, 145);
            this.textBoxQuickSetChannelNo.Name = "textBoxQuickSetChannelNo";
            this.textBoxQuickSetChannelNo.Size = new System.Drawing.Size(300, 20);
            this.textBoxQuickSetChannelNo.ReadOnly = true;
            this.textBoxQuickSetChannelNo.Visible = false;
            // 
            // groupBoxIxBlue
            // 
            this.groupBoxIxBlue.Controls.Add(this.label12);
            this.groupBoxIxBlue.Controls.Add(this.comboBoxIxBlueReplyCode);
            this.groupBoxIxBlue.Controls.Add(this.label13);
            this.groupBoxIxBlue.Controls.Add(this.comboBoxIxBlueTAT);
            this.groupBoxIxBlue.Location = new System.Drawing.Point(6, 6);
            this.groupBoxIxBlue.Name = "groupBoxIxBlue";
            this.groupBoxIxBlue.Size = new System.Drawing.Size(740, 300);
            this.groupBoxIxBlue.Text = "iXBlue";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            this.label12.Location = new System.Drawing.Point(12, 28);
            this.label12.Text = "Reply Code";
            // 
            // comboBoxIxBlueReplyCode
            // 
            this.comboBoxIxBlueReplyCode.Location = new System.Drawing.Point(130, 25);
            this.comboBoxIxBlueReplyCode.Name = "comboBoxIxBlueReplyCode";
            this.comboBoxIxBlueReplyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIxBlueReplyCode.FormattingEnabled = true;
            this.comboBoxIxBlueReplyCode.Size = new System.Drawing.Size(80, 21);
            this.comboBoxIxBlueReplyCode.SelectedIndexChanged += new System.EventHandler(this.comboBoxIxBlueReplyCode_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Name = "label13";
            this.label13.Location = new System.Drawing.Point(12, 56);
            this.label13.Text = "Turnaround Time";
            // 
            // comboBoxIxBlueTAT
            // 
            this.comboBoxIxBlueTAT.Location = new System.Drawing.Point(130, 53);
            this.comboBoxIxBlueTAT.Name = "comboBoxIxBlueTAT";
            this.comboBoxIxBlueTAT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIxBlueTAT.FormattingEnabled = true;
            this.comboBoxIxBlueTAT.Size = new System.Drawing.Size(80, 21);
            this.comboBoxIxBlueTAT.SelectedIndexChanged += new System.EventHandler(this.comboBoxIxBlueTAT_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Name = "label15";
            this.label15.Location = new System.Drawing.Point(12, 28);
            this.label15.Text = "Voltage";
            // 
            // textBoxBatteryVoltageChargeTab
            // 
            this.textBoxBatteryVoltageChargeTab.Location = new System.Drawing.Point(130, 25);
            this.textBoxBatteryVoltageChargeTab.Name = "textBoxBatteryVoltageChargeTab";
            this.textBoxBatteryVoltageChargeTab.Size = new System.Drawing.Size(100, 20);
            this.textBoxBatteryVoltageChargeTab.ReadOnly = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            this.label16.Location = new System.Drawing.Point(12, 56);
            this.label16.Text = "Charge Current";
            // 
            // textBoxBatteryChargeCurrent
            // 
            this.textBoxBatteryChargeCurrent.Location = new System.Drawing.Point(130, 53);
            this.textBoxBatteryChargeCurrent.Name = "textBoxBatteryChargeCurrent";
            this.textBoxBatteryChargeCurrent.Size = new System.Drawing.Size(100, 20);
            this.textBoxBatteryChargeCurrent.ReadOnly = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Name = "label17";
            this.label17.Location = new System.Drawing.Point(12, 84);
            this.label17.Text = "Temperature";
            // 
            // textBoxBatteryTemperature
            // 
            this.textBoxBatteryTemperature.Location = new System.Drawing.Point(130, 81);
            this.textBoxBatteryTemperature.Name = "textBoxBatteryTemperature";
            this.textBoxBatteryTemperature.Size = new System.Drawing.Size(100, 20);
            this.textBoxBatteryTemperature.ReadOnly = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Name = "label19";
            this.label19.Location = new System.Drawing.Point(12, 112);
            this.label19.Text = "Charge Mode";
            // 
            // textBoxBatteryChargeMode
            // 
            this.textBoxBatteryChargeMode.Location = new System.Drawing.Point(130, 109);
            this.textBoxBatteryChargeMode.Name = "textBoxBatteryChargeMode";
            this.textBoxBatteryChargeMode.Size = new System.Drawing.Size(150, 20);
            this.textBoxBatteryChargeMode.ReadOnly = true;
            // 
            // panelEngineeringModeParameters
            // 
            this.panelEngineeringModeParameters.Controls.Add(this.label20);
            this.panelEngineeringModeParameters.Controls.Add(this.textBoxBeaconInhibitTime);
            this.panelEngineeringModeParameters.Controls.Add(this.label21);
            this.panelEngineeringModeParameters.Controls.Add(this.textBoxBeaconTAT);
            this.panelEngineeringModeParameters.Controls.Add(this.buttonFactoryModeEnable);
            this.panelEngineeringModeParameters.Location = new System.Drawing.Point(320, 16);
            this.panelEngineeringModeParameters.Name = "panelEngineeringModeParameters";
            this.panelEngineeringModeParameters.Size = new System.Drawing.Size(300, 110);
            this.panelEngineeringModeParameters.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Name = "label20";
            this.label20.Location = new System.Drawing.Point(8, 12);
            this.label20.Text = "Inhibit Time";
            // 
            // textBoxBeaconInhibitTime
            // 
            this.textBoxBeaconInhibitTime.Location = new System.Drawing.Point(110, 9);
            this.textBoxBeaconInhibitTime.Name = "textBoxBeaconInhibitTime";
            this.textBoxBeaconInhibitTime.Size = new System.Drawing.Size(100, 20);
            this.textBoxBeaconInhibitTime.ReadOnly = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Name = "label21";
            this.label21.Location = new System.Drawing.Point(8, 40);
            this.label21.Text = "TAT";
            // 
            // textBoxBeaconTAT
            // 
            this.textBoxBeaconTAT.Location = new System.Drawing.Point(110, 37);
            this.textBoxBeaconTAT.Name = "textBoxBeaconTAT";
            this.textBoxBeaconTAT.Size = new System.Drawing.Size(100, 20);
            this.textBoxBeaconTAT.ReadOnly = true;
            // 
            // buttonFactoryModeEnable
            // 
            this.buttonFactoryModeEnable.Location = new System.Drawing.Point(8, 70);
            this.buttonFactoryModeEnable.Name = "buttonFactoryModeEnable";
            this.buttonFactoryModeEnable.Size = new System.Drawing.Size(120, 23);
            this.buttonFactoryModeEnable.Text = "Factory Mode";
            this.buttonFactoryModeEnable.UseVisualStyleBackColor = true;
            this.buttonFactoryModeEnable.Click += new System.EventHandler(this.buttonFactoryModeEnable_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Time,
            this.Description});
            this.listView1.Location = new System.Drawing.Point(12, 404);
            this.listView1.Name = "listView1";
            this.listView1.FullRowSelect = true;
            this.listView1.Size = new System.Drawing.Size(660, 190);
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // buttonClearEvents
            // 
            this.buttonClearEvents.Location = new System.Drawing.Point(684, 404);
            this.buttonClearEvents.Name = "buttonClearEvents";
            this.buttonClearEvents.Size = new System.Drawing.Size(88, 23);
            this.buttonClearEvents.Text = "Clear";
            this.buttonClearEvents.UseVisualStyleBackColor = true;
            this.buttonClearEvents.Click += new System.EventHandler(this.buttonClearEvents_Click);
            // 
            // Time
            // 
            this.Time.Text = "Time";
            this.Time.Width = 100;
            // 
            // Description
            // 
            this.Description.Text = "Description";
            this.Description.Width = 540;
            // 
            // BeaconConfig
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 628);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buttonClearEvents);
            this.Controls.Add(this.tabPageSetup);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "BeaconConfig";
            this.Text = "Beacon Configuration 1000 Series";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BeaconConfig_FormClosing);
            this.Load += new System.EventHandler(this.BeaconConfig_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.BeaconConfig_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.BeaconConfig_DragOver);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BeaconConfig_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BeaconConfig_KeyDown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelEngineeringModeParameters.ResumeLayout(false);
            this.panelEngineeringModeParameters.PerformLayout();
            this.groupBoxIxBlue.ResumeLayout(false);
            this.groupBoxIxBlue.PerformLayout();
            this.groupBoxSonardyneQuickset.ResumeLayout(false);
            this.groupBoxSonardyneQuickset.PerformLayout();
            this.groupBoxSonardyneWideband.ResumeLayout(false);
            this.groupBoxSonardyneWideband.PerformLayout();
            this.groupBoxSigma2.ResumeLayout(false);
            this.groupBoxSigma2.PerformLayout();
            this.groupBoxCurrentBeaconSetup.ResumeLayout(false);
            this.groupBoxCurrentBeaconSetup.PerformLayout();
            this.tabPageBatteryCharge.ResumeLayout(false);
            this.tabPageBatteryCharge.PerformLayout();
            this.tabPageIxBlueSetup.ResumeLayout(false);
            this.tabPageIxBlueSetup.PerformLayout();
            this.tabPageSonardyneSetup.ResumeLayout(false);
            this.tabPageSonardyneSetup.PerformLayout();
            this.tabPageBasicSetup.ResumeLayout(false);
            this.tabPageBasicSetup.PerformLayout();
            this.tabPageSetup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
