/*
 * Shows general application settings as check boxes and two combo boxes, and edits them without
 * writing anywhere itself. Configure copies a GeneralSettings into the controls, and the
 * Configuration property builds a new GeneralSettings from their current state. The developer
 * password is held in encoded form and can be replaced only by a Windows administrator, through a
 * separate dialog. The status label and each "Requires Developer Password" box follow whether a
 * password is set. Configure must run before the Modify Password button is used, because the click
 * handler relies on the settings it stores.
 */
namespace Fenmenia.PXI.Maestro.UI
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Windows.Forms;

    #endregion

	/// <summary>
	/// General Configuration Settings dialog
	/// </summary>
	public class GeneralSettingsControl : UserControl
	{
        /// <summary>
        /// The settings last passed to Configure; the password button uses them to check the
        /// current password before it allows a change.
        /// </summary>
        private GeneralSettings oldSettings;
        /// <summary>
        /// Encoded developer password, where null means none is configured; Configuration returns
        /// this value, so a new password from the dialog is kept only through that property.
        /// </summary>
        private string developerPassword;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox outputAllSettingsComboBox;
		private System.Windows.Forms.GroupBox testPlanOutputGroupBox;
		private System.Windows.Forms.CheckBox saveBackupFileCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox copyAllSettingsComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox autoCreateTestPointCheckBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox reloadLastTestPlanCheckBox;
		private System.Windows.Forms.CheckBox reloadUserPropertyValuesCheckBox;
		private System.Windows.Forms.CheckBox suppressStartupWarningsCheckBox;
		private System.Windows.Forms.CheckBox loadUnknownSettingsCheckBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox expandAllOnLoadCheckBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button ModifySecurityButton;
		private System.Windows.Forms.Label securityStatusLabel;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox systemConfigurationRequiresPasswordCheckBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox systemConfigurationVisibleCheckBox;
		private System.Windows.Forms.CheckBox userPreferencesRequiresPasswordCheckBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox userPreferencesVisibleCheckBox;
		private System.Windows.Forms.CheckBox dccCalibrationRequiresPasswordCheckBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox loadTestPlanRequiresPasswordCheckBox;
		private System.Windows.Forms.Label label5;
        private CheckBox dccCalibrationVisibleCheckBox;
        private CheckBox loadTestPlanVisibleCheckBox;

        /// <summary>
		/// Constructor - initialize the dialog title, and load the previous settings.
		/// </summary>
        public GeneralSettingsControl()
		{
			// The combo boxes are created here, so their items can only be added after this call.
			InitializeComponent();

			//
			// Initialize the combo boxes
			//
			this.outputAllSettingsComboBox.Items.Add("Save only settings explicitly modified");
			// The order of items is the contract with Configure and Configuration: index 0 means
			// only modified settings and index 1 means all settings.
			this.outputAllSettingsComboBox.Items.Add("Save all settings");
			this.outputAllSettingsComboBox.SelectedIndex = 0;

			this.copyAllSettingsComboBox.Items.Add("Copy only settings explicitly modified");
			this.copyAllSettingsComboBox.Items.Add("Copy all settings");
			this.copyAllSettingsComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Configures this dialog based on active plan settings and configuration.
		/// </summary>
		/// <param name="settings"></param>
		public void Configure(GeneralSettings settings)
		{
			// Setting Checked on the Visible boxes below raises CheckedChanged, which calls
			// EnableControls while developerPassword still holds its earlier value; the
			// EnableControls call at the end repairs that state.
			this.expandAllOnLoadCheckBox.Checked = settings.ExpandAllOnLoad;

			if (settings.OutputAllSettings)
			{
				// True maps to index 1 ("Save all settings"), false to index 0.
				this.outputAllSettingsComboBox.SelectedIndex = 1;
			}
			else
			{
				this.outputAllSettingsComboBox.SelectedIndex = 0;
			}

            this.saveBackupFileCheckBox.Checked = settings.SaveBackupFile;

			if (settings.CopyAllSettings)
			{
				this.copyAllSettingsComboBox.SelectedIndex = 1;
			}
			else
			{
				this.copyAllSettingsComboBox.SelectedIndex = 0;
			}

			this.autoCreateTestPointCheckBox.Checked = settings.AutoCreateTestPoint;
			this.reloadLastTestPlanCheckBox.Checked = settings.ReloadLastTestPlan;
			this.reloadUserPropertyValuesCheckBox.Checked = settings.ReloadUserPropertyValues;
			this.suppressStartupWarningsCheckBox.Checked = settings.SuppressInitialWarnings;
			this.loadUnknownSettingsCheckBox.Checked = settings.LoadUnknownSettings;

		    this.systemConfigurationVisibleCheckBox.Checked = settings.SystemConfigurationVisibleInProductionMode;
		    this.systemConfigurationRequiresPasswordCheckBox.Checked = settings.SystemConfigurationRequiresPassword;
            this.userPreferencesVisibleCheckBox.Checked = settings.UserPreferencesVisibleInProductionMode;
		    this.userPreferencesRequiresPasswordCheckBox.Checked = settings.UserPreferencesRequiresPassword;

            this.loadTestPlanVisibleCheckBox.Checked = settings.LoadTestPlanVisibleInProductionMode;
            this.loadTestPlanRequiresPasswordCheckBox.Checked = settings.LoadTestPlanRequiresPassword;
            this.dccCalibrationVisibleCheckBox.Checked = settings.DccCalibrationVisibleInProductionMode;
            this.dccCalibrationRequiresPasswordCheckBox.Checked = settings.DccCalibrationRequiresPassword;

            // The password is stored before the label and enable state are refreshed, because both
            // depend on it.
            developerPassword = settings.EncryptedDeveloperPassword;
            oldSettings = settings;
            UpdatePasswordText();
            EnableControls();
        }

		/// <summary>
		/// The configuration based on the user's settings.
		/// </summary>
        [Browsable(false)]
		public GeneralSettings Configuration
		{
		    get
		    {
		        // Each combo box becomes a bool by comparing with index 0, so for example index 1
		        // ("Copy all settings") gives CopyAllSettings true. Disabled password boxes still
		        // pass their Checked value, since Enabled does not clear it.
		        return new GeneralSettings(
		            expandAllOnLoadCheckBox.Checked,
		            (outputAllSettingsComboBox.SelectedIndex != 0),
		            (copyAllSettingsComboBox.SelectedIndex != 0),
		            saveBackupFileCheckBox.Checked,
		            autoCreateTestPointCheckBox.Checked,
		            reloadLastTestPlanCheckBox.Checked,
		            reloadUserPropertyValuesCheckBox.Checked,
		            suppressStartupWarningsCheckBox.Checked,
		            loadUnknownSettingsCheckBox.Checked,
		            developerPassword,
		            systemConfigurationVisibleCheckBox.Checked,
		            systemConfigurationRequiresPasswordCheckBox.Checked,
                    userPreferencesVisibleCheckBox.Checked,
                    userPreferencesRequiresPasswordCheckBox.Checked,
                    loadTestPlanVisibleCheckBox.Checked,
                    loadTestPlanRequiresPasswordCheckBox.Checked,
                    dccCalibrationVisibleCheckBox.Checked,
                    dccCalibrationRequiresPasswordCheckBox.Checked);
		    }
		}

        private void ModifySecurityButton_Click(object sender, EventArgs e)
        {
            // Checks the current Windows user for the built-in Administrator role; anyone else
            // gets a message and no change is made.
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);

            if (!windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                MessageBox.Show("Password change requires administrator privileges");
                return;
            }

            // Returns without changes when the check on the stored settings fails.
            if (!oldSettings.CheckPassword(developerPassword))
            {
                return;
            }

            // The dialog receives the current encoded password; only an OK result replaces it,
            // with the dialog's Password encoded through GeneralSettings.EncodePassword.
            ConfigureDeveloperPasswordForm dialog = new ConfigureDeveloperPasswordForm(developerPassword);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                developerPassword = GeneralSettings.EncodePassword(dialog.Password);
            }

            // Runs on both OK and cancel so the label and password boxes match the password held
            // now.
            UpdatePasswordText();
            EnableControls();
        }

        /// <summary>
        /// Shows only whether a password exists and never shows the password itself.
        /// </summary>
        private void UpdatePasswordText()
        {
            if (developerPassword == null)
            {
                securityStatusLabel.Text = "No Developer Password";
            }
            else
            {
                securityStatusLabel.Text = "Developer Password Configured";
            }
        }

        /// <summary>
        /// A "Requires Developer Password" box is enabled only when its Visible box is checked and
        /// a password exists. For example, with a password set and System Configuration visible but
        /// User Preferences hidden, only the first of those two password boxes can be edited.
        /// Without a password, all four are disabled.
        /// </summary>
        private void EnableControls()
        {
            systemConfigurationRequiresPasswordCheckBox.Enabled = systemConfigurationVisibleCheckBox.Checked && developerPassword != null;
            userPreferencesRequiresPasswordCheckBox.Enabled = userPreferencesVisibleCheckBox.Checked && developerPassword != null;
            loadTestPlanRequiresPasswordCheckBox.Enabled = loadTestPlanVisibleCheckBox.Checked && developerPassword != null;
            dccCalibrationRequiresPasswordCheckBox.Enabled = dccCalibrationVisibleCheckBox.Checked && developerPassword != null;
        }

        /// <summary>
        /// Keeps the enabled state of the matching password box in step as the user toggles
        /// visibility.
        /// </summary>
        private void systemConfigurationVisibleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Also wired to the Load Test Plan and DCC Calibration Visible boxes; it is harmless for
        /// all three because EnableControls recomputes all four password boxes.
        /// </summary>
        private void userPreferencesVisibleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

	    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container owns the tooltip, so disposing it releases that tooltip
			// along with the control.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsControl));
            this.label2 = new System.Windows.Forms.Label();
            this.outputAllSettingsComboBox = new System.Windows.Forms.ComboBox();
            this.testPlanOutputGroupBox = new System.Windows.Forms.GroupBox();
            this.saveBackupFileCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.autoCreateTestPointCheckBox = new System.Windows.Forms.CheckBox();
            this.copyAllSettingsComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.loadUnknownSettingsCheckBox = new System.Windows.Forms.CheckBox();
            this.suppressStartupWarningsCheckBox = new System.Windows.Forms.CheckBox();
            this.reloadUserPropertyValuesCheckBox = new System.Windows.Forms.CheckBox();
            this.reloadLastTestPlanCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.expandAllOnLoadCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.userPreferencesRequiresPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.userPreferencesVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.systemConfigurationRequiresPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.systemConfigurationVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.ModifySecurityButton = new System.Windows.Forms.Button();
            this.securityStatusLabel = new System.Windows.Forms.Label();
            this.loadTestPlanVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.loadTestPlanRequiresPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.dccCalibrationVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dccCalibrationRequiresPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.testPlanOutputGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Settings:";
            // 
            // outputAllSettingsComboBox
            // 
            this.outputAllSettingsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outputAllSettingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputAllSettingsComboBox.FormattingEnabled = true;
            this.outputAllSettingsComboBox.Location = new System.Drawing.Point(101, 19);
            this.outputAllSettingsComboBox.Name = "outputAllSettingsComboBox";
            this.outputAllSettingsComboBox.Size = new System.Drawing.Size(523, 21);
            this.outputAllSettingsComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.outputAllSettingsComboBox, "When a test plan is saved, this setting defines whether all settings will be save" +
        "d, or whether only settings that differ\r\nfrom default values will be saved.");
            // 
            // testPlanOutputGroupBox
            // 
            this.testPlanOutputGroupBox.Controls.Add(this.saveBackupFileCheckBox);
            this.testPlanOutputGroupBox.Controls.Add(this.outputAllSettingsComboBox);
            this.testPlanOutputGroupBox.Controls.Add(this.label2);
            this.testPlanOutputGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.testPlanOutputGroupBox.Location = new System.Drawing.Point(0, 43);
            this.testPlanOutputGroupBox.Name = "testPlanOutputGroupBox";
            this.testPlanOutputGroupBox.Size = new System.Drawing.Size(630, 72);
            this.testPlanOutputGroupBox.TabIndex = 4;
            this.testPlanOutputGroupBox.TabStop = false;
            this.testPlanOutputGroupBox.Text = "Test Plan Save Options";
            // 
            // saveBackupFileCheckBox
            // 
            this.saveBackupFileCheckBox.AutoSize = true;
            this.saveBackupFileCheckBox.Location = new System.Drawing.Point(11, 46);
            this.saveBackupFileCheckBox.Name = "saveBackupFileCheckBox";
            this.saveBackupFileCheckBox.Size = new System.Drawing.Size(234, 17);
            this.saveBackupFileCheckBox.TabIndex = 4;
            this.saveBackupFileCheckBox.Text = "Create backup copy when initially saving file";
            this.toolTip1.SetToolTip(this.saveBackupFileCheckBox, "If this is checked, then a backup copy of the test plan will be created the first" +
        " time that it is saved. The\r\nbackup copy of the test plan will have .Backup appen" +
        "ded to the file name.");
            this.saveBackupFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.autoCreateTestPointCheckBox);
            this.groupBox1.Controls.Add(this.copyAllSettingsComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(630, 74);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Edit Options";
            // 
            // autoCreateTestPointCheckBox
            // 
            this.autoCreateTestPointCheckBox.AutoSize = true;
            this.autoCreateTestPointCheckBox.Location = new System.Drawing.Point(11, 46);
            this.autoCreateTestPointCheckBox.Name = "autoCreateTestPointCheckBox";
            this.autoCreateTestPointCheckBox.Size = new System.Drawing.Size(298, 17);
            this.autoCreateTestPointCheckBox.TabIndex = 5;
            this.autoCreateTestPointCheckBox.Text = "Create Test Point automatically when creating Test Group";
            this.toolTip1.SetToolTip(this.autoCreateTestPointCheckBox, "If this is checked, then a Test Point will automatically be created whenever a ne" +
        "w Test Group is created.");
            this.autoCreateTestPointCheckBox.UseVisualStyleBackColor = true;
            // 
            // copyAllSettingsComboBox
            // 
            this.copyAllSettingsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyAllSettingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.copyAllSettingsComboBox.FormattingEnabled = true;
            this.copyAllSettingsComboBox.Location = new System.Drawing.Point(101, 19);
            this.copyAllSettingsComboBox.Name = "copyAllSettingsComboBox";
            this.copyAllSettingsComboBox.Size = new System.Drawing.Size(523, 21);
            this.copyAllSettingsComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.copyAllSettingsComboBox, resources.GetString("copyAllSettingsComboBox.ToolTip"));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Copy/Cut:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.loadUnknownSettingsCheckBox);
            this.groupBox2.Controls.Add(this.suppressStartupWarningsCheckBox);
            this.groupBox2.Controls.Add(this.reloadUserPropertyValuesCheckBox);
            this.groupBox2.Controls.Add(this.reloadLastTestPlanCheckBox);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 189);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(630, 121);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Startup Options";
            // 
            // loadUnknownSettingsCheckBox
            // 
            this.loadUnknownSettingsCheckBox.AutoSize = true;
            this.loadUnknownSettingsCheckBox.Location = new System.Drawing.Point(11, 71);
            this.loadUnknownSettingsCheckBox.Name = "loadUnknownSettingsCheckBox";
            this.loadUnknownSettingsCheckBox.Size = new System.Drawing.Size(201, 17);
            this.loadUnknownSettingsCheckBox.TabIndex = 8;
            this.loadUnknownSettingsCheckBox.Text = "Allow unknown Settings to be loaded";
            this.toolTip1.SetToolTip(this.loadUnknownSettingsCheckBox, resources.GetString("loadUnknownSettingsCheckBox.ToolTip"));
            this.loadUnknownSettingsCheckBox.UseVisualStyleBackColor = true;
            // 
            // suppressStartupWarningsCheckBox
            // 
            this.suppressStartupWarningsCheckBox.AutoSize = true;
            this.suppressStartupWarningsCheckBox.Location = new System.Drawing.Point(11, 25);
            this.suppressStartupWarningsCheckBox.Name = "suppressStartupWarningsCheckBox";
            this.suppressStartupWarningsCheckBox.Size = new System.Drawing.Size(284, 17);
            this.suppressStartupWarningsCheckBox.TabIndex = 7;
            this.suppressStartupWarningsCheckBox.Text = "Suppress automatic display of Startup status messages";
            this.toolTip1.SetToolTip(this.suppressStartupWarningsCheckBox, resources.GetString("suppressStartupWarningsCheckBox.ToolTip"));
            this.suppressStartupWarningsCheckBox.UseVisualStyleBackColor = true;
            // 
            // reloadUserPropertyValuesCheckBox
            // 
            this.reloadUserPropertyValuesCheckBox.AutoSize = true;
            this.reloadUserPropertyValuesCheckBox.Location = new System.Drawing.Point(11, 94);
            this.reloadUserPropertyValuesCheckBox.Name = "reloadUserPropertyValuesCheckBox";
            this.reloadUserPropertyValuesCheckBox.Size = new System.Drawing.Size(252, 17);
            this.reloadUserPropertyValuesCheckBox.TabIndex = 6;
            this.reloadUserPropertyValuesCheckBox.Text = "Use Last User Property values on first execution";
            this.toolTip1.SetToolTip(this.reloadUserPropertyValuesCheckBox, "If this is checked, the user-defined result property values will be retained from" +
        " the previous time that\r\nthe application was run.\r\n");
            this.reloadUserPropertyValuesCheckBox.UseVisualStyleBackColor = true;
            // 
            // reloadLastTestPlanCheckBox
            // 
            this.reloadLastTestPlanCheckBox.AutoSize = true;
            this.reloadLastTestPlanCheckBox.Location = new System.Drawing.Point(11, 48);
            this.reloadLastTestPlanCheckBox.Name = "reloadLastTestPlanCheckBox";
            this.reloadLastTestPlanCheckBox.Size = new System.Drawing.Size(181, 17);
            this.reloadLastTestPlanCheckBox.TabIndex = 5;
            this.reloadLastTestPlanCheckBox.Text = "Reload Last Test Plan on startup";
            this.toolTip1.SetToolTip(this.reloadLastTestPlanCheckBox, "If this is checked, then the test plan that was loaded when the application was l" +
        "ast run will\r\nautomatically be loaded when the application starts.");
            this.reloadLastTestPlanCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.expandAllOnLoadCheckBox);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(630, 43);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Test Plan Load Options";
            // 
            // expandAllOnLoadCheckBox
            // 
            this.expandAllOnLoadCheckBox.AutoSize = true;
            this.expandAllOnLoadCheckBox.Location = new System.Drawing.Point(11, 19);
            this.expandAllOnLoadCheckBox.Name = "expandAllOnLoadCheckBox";
            this.expandAllOnLoadCheckBox.Size = new System.Drawing.Size(192, 17);
            this.expandAllOnLoadCheckBox.TabIndex = 4;
            this.expandAllOnLoadCheckBox.Text = "Expand full test plan on load/select";
            this.toolTip1.SetToolTip(this.expandAllOnLoadCheckBox, "If checked, test plans will be expanded when loaded, or when a new test" +
        " plan is selected.");
            this.expandAllOnLoadCheckBox.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.ModifySecurityButton);
            this.groupBox4.Controls.Add(this.securityStatusLabel);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(0, 310);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(630, 157);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Security";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.dccCalibrationRequiresPasswordCheckBox);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.loadTestPlanRequiresPasswordCheckBox);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.dccCalibrationVisibleCheckBox);
            this.groupBox5.Controls.Add(this.userPreferencesRequiresPasswordCheckBox);
            this.groupBox5.Controls.Add(this.loadTestPlanVisibleCheckBox);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.userPreferencesVisibleCheckBox);
            this.groupBox5.Controls.Add(this.systemConfigurationRequiresPasswordCheckBox);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.systemConfigurationVisibleCheckBox);
            this.groupBox5.Location = new System.Drawing.Point(18, 40);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(606, 111);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Production Mode";
            // 
            // userPreferencesRequiresPasswordCheckBox
            // 
            this.userPreferencesRequiresPasswordCheckBox.AutoSize = true;
            this.userPreferencesRequiresPasswordCheckBox.Location = new System.Drawing.Point(215, 43);
            this.userPreferencesRequiresPasswordCheckBox.Name = "userPreferencesRequiresPasswordCheckBox";
            this.userPreferencesRequiresPasswordCheckBox.Size = new System.Drawing.Size(169, 17);
            this.userPreferencesRequiresPasswordCheckBox.TabIndex = 12;
            this.userPreferencesRequiresPasswordCheckBox.Text = "Requires Developer Password";
            this.userPreferencesRequiresPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "User Preferences:";
            // 
            // userPreferencesVisibleCheckBox
            // 
            this.userPreferencesVisibleCheckBox.AutoSize = true;
            this.userPreferencesVisibleCheckBox.Location = new System.Drawing.Point(145, 42);
            this.userPreferencesVisibleCheckBox.Name = "userPreferencesVisibleCheckBox";
            this.userPreferencesVisibleCheckBox.Size = new System.Drawing.Size(56, 17);
            this.userPreferencesVisibleCheckBox.TabIndex = 10;
            this.userPreferencesVisibleCheckBox.Text = "Visible";
            this.userPreferencesVisibleCheckBox.UseVisualStyleBackColor = true;
            this.userPreferencesVisibleCheckBox.CheckedChanged += new System.EventHandler(this.userPreferencesVisibleCheckBox_CheckedChanged);
            // 
            // systemConfigurationRequiresPasswordCheckBox
            // 
            this.systemConfigurationRequiresPasswordCheckBox.AutoSize = true;
            this.systemConfigurationRequiresPasswordCheckBox.Location = new System.Drawing.Point(215, 20);
            this.systemConfigurationRequiresPasswordCheckBox.Name = "systemConfigurationRequiresPasswordCheckBox";
            this.systemConfigurationRequiresPasswordCheckBox.Size = new System.Drawing.Size(169, 17);
            this.systemConfigurationRequiresPasswordCheckBox.TabIndex = 9;
            this.systemConfigurationRequiresPasswordCheckBox.Text = "Requires Developer Password";
            this.systemConfigurationRequiresPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(109, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "System Configuration:";
            // 
            // systemConfigurationVisibleCheckBox
            // 
            this.systemConfigurationVisibleCheckBox.AutoSize = true;
            this.systemConfigurationVisibleCheckBox.Location = new System.Drawing.Point(145, 19);
            this.systemConfigurationVisibleCheckBox.Name = "systemConfigurationVisibleCheckBox";
            this.systemConfigurationVisibleCheckBox.Size = new System.Drawing.Size(56, 17);
            this.systemConfigurationVisibleCheckBox.TabIndex = 7;
            this.systemConfigurationVisibleCheckBox.Text = "Visible";
            this.systemConfigurationVisibleCheckBox.UseVisualStyleBackColor = true;
            this.systemConfigurationVisibleCheckBox.CheckedChanged += new System.EventHandler(this.systemConfigurationVisibleCheckBox_CheckedChanged);
            // 
            // ModifySecurityButton
            // 
            this.ModifySecurityButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ModifySecurityButton.AutoSize = true;
            this.ModifySecurityButton.Location = new System.Drawing.Point(518, 11);
            this.ModifySecurityButton.Name = "ModifySecurityButton";
            this.ModifySecurityButton.Size = new System.Drawing.Size(106, 23);
            this.ModifySecurityButton.TabIndex = 1;
            this.ModifySecurityButton.Text = "Modify Password...";
            this.ModifySecurityButton.UseVisualStyleBackColor = true;
            this.ModifySecurityButton.Click += new System.EventHandler(this.ModifySecurityButton_Click);
            // 
            // securityStatusLabel
            // 
            this.securityStatusLabel.AutoSize = true;
            this.securityStatusLabel.Location = new System.Drawing.Point(15, 16);
            this.securityStatusLabel.Name = "securityStatusLabel";
            this.securityStatusLabel.Size = new System.Drawing.Size(76, 13);
            this.securityStatusLabel.TabIndex = 0;
            this.securityStatusLabel.Text = ".......................";
            // 
            // loadTestPlanVisibleCheckBox
            // 
            this.loadTestPlanVisibleCheckBox.AutoSize = true;
            this.loadTestPlanVisibleCheckBox.Location = new System.Drawing.Point(145, 65);
            this.loadTestPlanVisibleCheckBox.Name = "loadTestPlanVisibleCheckBox";
            this.loadTestPlanVisibleCheckBox.Size = new System.Drawing.Size(56, 17);
            this.loadTestPlanVisibleCheckBox.TabIndex = 10;
            this.loadTestPlanVisibleCheckBox.Text = "Visible";
            this.loadTestPlanVisibleCheckBox.UseVisualStyleBackColor = true;
            this.loadTestPlanVisibleCheckBox.CheckedChanged += new System.EventHandler(this.userPreferencesVisibleCheckBox_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Load Test Plan:";
            // 
            // loadTestPlanRequiresPasswordCheckBox
            // 
            this.loadTestPlanRequiresPasswordCheckBox.AutoSize = true;
            this.loadTestPlanRequiresPasswordCheckBox.Location = new System.Drawing.Point(215, 66);
            this.loadTestPlanRequiresPasswordCheckBox.Name = "loadTestPlanRequiresPasswordCheckBox";
            this.loadTestPlanRequiresPasswordCheckBox.Size = new System.Drawing.Size(169, 17);
            this.loadTestPlanRequiresPasswordCheckBox.TabIndex = 12;
            this.loadTestPlanRequiresPasswordCheckBox.Text = "Requires Developer Password";
            this.loadTestPlanRequiresPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // dccCalibrationVisibleCheckBox
            // 
            this.dccCalibrationVisibleCheckBox.AutoSize = true;
            this.dccCalibrationVisibleCheckBox.Location = new System.Drawing.Point(145, 88);
            this.dccCalibrationVisibleCheckBox.Name = "dccCalibrationVisibleCheckBox";
            this.dccCalibrationVisibleCheckBox.Size = new System.Drawing.Size(56, 17);
            this.dccCalibrationVisibleCheckBox.TabIndex = 10;
            this.dccCalibrationVisibleCheckBox.Text = "Visible";
            this.dccCalibrationVisibleCheckBox.UseVisualStyleBackColor = true;
            this.dccCalibrationVisibleCheckBox.CheckedChanged += new System.EventHandler(this.userPreferencesVisibleCheckBox_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 89);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "DCC Calibration:";
            // 
            // dccCalibrationRequiresPasswordCheckBox
            // 
            this.dccCalibrationRequiresPasswordCheckBox.AutoSize = true;
            this.dccCalibrationRequiresPasswordCheckBox.Location = new System.Drawing.Point(215, 89);
            this.dccCalibrationRequiresPasswordCheckBox.Name = "dccCalibrationRequiresPasswordCheckBox";
            this.dccCalibrationRequiresPasswordCheckBox.Size = new System.Drawing.Size(169, 17);
            this.dccCalibrationRequiresPasswordCheckBox.TabIndex = 12;
            this.dccCalibrationRequiresPasswordCheckBox.Text = "Requires Developer Password";
            this.dccCalibrationRequiresPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // GeneralSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.testPlanOutputGroupBox);
            this.Controls.Add(this.groupBox3);
            this.Name = "GeneralSettingsControl";
            this.Size = new System.Drawing.Size(630, 507);
            this.testPlanOutputGroupBox.ResumeLayout(false);
            this.testPlanOutputGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
