namespace Fenmenia.PXI.Maestro.UI
{
    partial class HardwareConfigurationEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.digitizerGroupBox = new System.Windows.Forms.GroupBox();
            this.digitizerModelLabel = new System.Windows.Forms.Label();
            this.digitizerModelComboBox = new System.Windows.Forms.ComboBox();
            this.digitizerLoLabel = new System.Windows.Forms.Label();
            this.digitizerLoTextBox = new System.Windows.Forms.TextBox();
            this.digitizerRfLabel = new System.Windows.Forms.Label();
            this.digitizerRfTextBox = new System.Windows.Forms.TextBox();
            this.digitizerFrequencyStandardLabel = new System.Windows.Forms.Label();
            this.digitizerFrequencyStandardComboBox = new System.Windows.Forms.ComboBox();
            this.digitizerTerminateCheckBox = new System.Windows.Forms.CheckBox();
            this.sigGenGroupBox = new System.Windows.Forms.GroupBox();
            this.sigGenLabel = new System.Windows.Forms.Label();
            this.sigGenEditButton = new System.Windows.Forms.Button();
            this.dccGroupBox = new System.Windows.Forms.GroupBox();
            this.dccDllPathLabel = new System.Windows.Forms.Label();
            this.dccDllPathTextBox = new System.Windows.Forms.TextBox();
            this.dccDllBrowseButton = new System.Windows.Forms.Button();
            this.dccResourceStringLabel = new System.Windows.Forms.Label();
            this.dccResourceStringTextBox = new System.Windows.Forms.TextBox();
            this.dccExtAddressSourceLabel = new System.Windows.Forms.Label();
            this.dccExtAddressSourceComboBox = new System.Windows.Forms.ComboBox();
            this.switchGroupBox = new System.Windows.Forms.GroupBox();
            this.useSwitchControlCheckBox = new System.Windows.Forms.CheckBox();
            this.switchDllPathLabel = new System.Windows.Forms.Label();
            this.switchDllPathTextBox = new System.Windows.Forms.TextBox();
            this.switchDllBrowseButton = new System.Windows.Forms.Button();
            this.switchResourceStringLabel = new System.Windows.Forms.Label();
            this.switchResourceStringTextBox = new System.Windows.Forms.TextBox();
            this.vstSelfCalGroupBox = new System.Windows.Forms.GroupBox();
            this.vstSelfCalModeLabel = new System.Windows.Forms.Label();
            this.vstSelfCalModeComboBox = new System.Windows.Forms.ComboBox();
            this.vstSelfCalTempDeltaLabel = new System.Windows.Forms.Label();
            this.vstSelfCalTempDeltaTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.digitizerGroupBox.SuspendLayout();
            this.sigGenGroupBox.SuspendLayout();
            this.dccGroupBox.SuspendLayout();
            this.switchGroupBox.SuspendLayout();
            this.vstSelfCalGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 11);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(24, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(121, 8);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(267, 20);
            this.nameTextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.nameTextBox, "Defines the name of the Hardware configuration.");
            this.nameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // digitizerGroupBox
            // 
            this.digitizerGroupBox.Controls.Add(this.digitizerModelLabel);
            this.digitizerGroupBox.Controls.Add(this.digitizerModelComboBox);
            this.digitizerGroupBox.Controls.Add(this.digitizerLoLabel);
            this.digitizerGroupBox.Controls.Add(this.digitizerLoTextBox);
            this.digitizerGroupBox.Controls.Add(this.digitizerRfLabel);
            this.digitizerGroupBox.Controls.Add(this.digitizerRfTextBox);
            this.digitizerGroupBox.Controls.Add(this.digitizerFrequencyStandardLabel);
            this.digitizerGroupBox.Controls.Add(this.digitizerFrequencyStandardComboBox);
            this.digitizerGroupBox.Controls.Add(this.digitizerTerminateCheckBox);
            this.digitizerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerGroupBox.Location = new System.Drawing.Point(12, 34);
            this.digitizerGroupBox.Name = "digitizerGroupBox";
            this.digitizerGroupBox.Size = new System.Drawing.Size(376, 126);
            this.digitizerGroupBox.TabIndex = 2;
            this.digitizerGroupBox.Text = "Digitizer";
            // 
            // digitizerModelLabel
            // 
            this.digitizerModelLabel.AutoSize = true;
            this.digitizerModelLabel.Location = new System.Drawing.Point(6, 22);
            this.digitizerModelLabel.Name = "digitizerModelLabel";
            this.digitizerModelLabel.Size = new System.Drawing.Size(30, 13);
            this.digitizerModelLabel.TabIndex = 0;
            this.digitizerModelLabel.Text = "Model";
            // 
            // digitizerModelComboBox
            // 
            this.digitizerModelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerModelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.digitizerModelComboBox.FormattingEnabled = true;
            this.digitizerModelComboBox.Location = new System.Drawing.Point(109, 19);
            this.digitizerModelComboBox.Name = "digitizerModelComboBox";
            this.digitizerModelComboBox.Size = new System.Drawing.Size(261, 21);
            this.digitizerModelComboBox.TabIndex = 1;
            this.digitizerModelComboBox.SelectedIndexChanged += new System.EventHandler(this.digitizerModelComboBox_SelectedIndexChanged);
            // 
            // digitizerLoLabel
            // 
            this.digitizerLoLabel.AutoSize = true;
            this.digitizerLoLabel.Location = new System.Drawing.Point(6, 49);
            this.digitizerLoLabel.Name = "digitizerLoLabel";
            this.digitizerLoLabel.Size = new System.Drawing.Size(12, 13);
            this.digitizerLoLabel.TabIndex = 2;
            this.digitizerLoLabel.Text = "LO";
            // 
            // digitizerLoTextBox
            // 
            this.digitizerLoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerLoTextBox.Location = new System.Drawing.Point(109, 46);
            this.digitizerLoTextBox.Name = "digitizerLoTextBox";
            this.digitizerLoTextBox.Size = new System.Drawing.Size(261, 20);
            this.digitizerLoTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.digitizerLoTextBox, "Defines the PXI resource string of the LO module (303x)");
            this.digitizerLoTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // digitizerRfLabel
            // 
            this.digitizerRfLabel.AutoSize = true;
            this.digitizerRfLabel.Location = new System.Drawing.Point(6, 75);
            this.digitizerRfLabel.Name = "digitizerRfLabel";
            this.digitizerRfLabel.Size = new System.Drawing.Size(12, 13);
            this.digitizerRfLabel.TabIndex = 4;
            this.digitizerRfLabel.Text = "RF";
            // 
            // digitizerRfTextBox
            // 
            this.digitizerRfTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerRfTextBox.Location = new System.Drawing.Point(109, 72);
            this.digitizerRfTextBox.Name = "digitizerRfTextBox";
            this.digitizerRfTextBox.Size = new System.Drawing.Size(261, 20);
            this.digitizerRfTextBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.digitizerRfTextBox, "Defines the PXI resource string of the RF module");
            this.digitizerRfTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // digitizerFrequencyStandardLabel
            // 
            this.digitizerFrequencyStandardLabel.AutoSize = true;
            this.digitizerFrequencyStandardLabel.Location = new System.Drawing.Point(6, 101);
            this.digitizerFrequencyStandardLabel.Name = "digitizerFrequencyStandardLabel";
            this.digitizerFrequencyStandardLabel.Size = new System.Drawing.Size(103, 13);
            this.digitizerFrequencyStandardLabel.TabIndex = 6;
            this.digitizerFrequencyStandardLabel.Text = "Frequency Standard";
            // 
            // digitizerFrequencyStandardComboBox
            // 
            this.digitizerFrequencyStandardComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerFrequencyStandardComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.digitizerFrequencyStandardComboBox.FormattingEnabled = true;
            this.digitizerFrequencyStandardComboBox.Location = new System.Drawing.Point(109, 98);
            this.digitizerFrequencyStandardComboBox.Name = "digitizerFrequencyStandardComboBox";
            this.digitizerFrequencyStandardComboBox.Size = new System.Drawing.Size(180, 21);
            this.digitizerFrequencyStandardComboBox.TabIndex = 7;
            this.toolTip1.SetToolTip(this.digitizerFrequencyStandardComboBox, "Defines whether the component uses an internal or external frequency standard.");
            // 
            // digitizerTerminateCheckBox
            // 
            this.digitizerTerminateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerTerminateCheckBox.AutoSize = true;
            this.digitizerTerminateCheckBox.Location = new System.Drawing.Point(295, 100);
            this.digitizerTerminateCheckBox.Name = "digitizerTerminateCheckBox";
            this.digitizerTerminateCheckBox.Size = new System.Drawing.Size(73, 17);
            this.digitizerTerminateCheckBox.TabIndex = 8;
            this.digitizerTerminateCheckBox.Text = "Terminate";
            this.toolTip1.SetToolTip(this.digitizerTerminateCheckBox, "Defines whether the frequency standard termination should be enabled.");
            // 
            // sigGenGroupBox
            // 
            this.sigGenGroupBox.Controls.Add(this.sigGenLabel);
            this.sigGenGroupBox.Controls.Add(this.sigGenEditButton);
            this.sigGenGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenGroupBox.Location = new System.Drawing.Point(12, 166);
            this.sigGenGroupBox.Name = "sigGenGroupBox";
            this.sigGenGroupBox.Size = new System.Drawing.Size(376, 48);
            this.sigGenGroupBox.TabIndex = 3;
            this.sigGenGroupBox.Text = "Signal Generator";
            // 
            // sigGenLabel
            // 
            this.sigGenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenLabel.Location = new System.Drawing.Point(6, 22);
            this.sigGenLabel.Name = "sigGenLabel";
            this.sigGenLabel.Size = new System.Drawing.Size(283, 13);
            this.sigGenLabel.TabIndex = 0;
            this.sigGenLabel.Text = "(Not defined)";
            // 
            // sigGenEditButton
            // 
            this.sigGenEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenEditButton.Location = new System.Drawing.Point(295, 17);
            this.sigGenEditButton.Name = "sigGenEditButton";
            this.sigGenEditButton.Size = new System.Drawing.Size(75, 23);
            this.sigGenEditButton.TabIndex = 1;
            this.sigGenEditButton.Text = "Edit...";
            this.sigGenEditButton.Click += new System.EventHandler(this.sigGenEditButton_Click);
            // 
            // dccGroupBox
            // 
            this.dccGroupBox.Controls.Add(this.dccDllPathLabel);
            this.dccGroupBox.Controls.Add(this.dccDllPathTextBox);
            this.dccGroupBox.Controls.Add(this.dccDllBrowseButton);
            this.dccGroupBox.Controls.Add(this.dccResourceStringLabel);
            this.dccGroupBox.Controls.Add(this.dccResourceStringTextBox);
            this.dccGroupBox.Controls.Add(this.dccExtAddressSourceLabel);
            this.dccGroupBox.Controls.Add(this.dccExtAddressSourceComboBox);
            this.dccGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dccGroupBox.Location = new System.Drawing.Point(12, 220);
            this.dccGroupBox.Name = "dccGroupBox";
            this.dccGroupBox.Size = new System.Drawing.Size(376, 100);
            this.dccGroupBox.TabIndex = 4;
            this.dccGroupBox.Text = "DUT Connection Control";
            // 
            // dccDllPathLabel
            // 
            this.dccDllPathLabel.AutoSize = true;
            this.dccDllPathLabel.Location = new System.Drawing.Point(6, 22);
            this.dccDllPathLabel.Name = "dccDllPathLabel";
            this.dccDllPathLabel.Size = new System.Drawing.Size(48, 13);
            this.dccDllPathLabel.TabIndex = 0;
            this.dccDllPathLabel.Text = "Dll Path";
            // 
            // dccDllPathTextBox
            // 
            this.dccDllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dccDllPathTextBox.Location = new System.Drawing.Point(109, 19);
            this.dccDllPathTextBox.Name = "dccDllPathTextBox";
            this.dccDllPathTextBox.Size = new System.Drawing.Size(230, 20);
            this.dccDllPathTextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.dccDllPathTextBox, "Defines the DUT Connection Control DLL.");
            this.dccDllPathTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dccDllBrowseButton
            // 
            this.dccDllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dccDllBrowseButton.Location = new System.Drawing.Point(345, 18);
            this.dccDllBrowseButton.Name = "dccDllBrowseButton";
            this.dccDllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.dccDllBrowseButton.TabIndex = 2;
            this.dccDllBrowseButton.Text = "...";
            this.dccDllBrowseButton.Click += new System.EventHandler(this.dccDllBrowseButton_Click);
            // 
            // dccResourceStringLabel
            // 
            this.dccResourceStringLabel.AutoSize = true;
            this.dccResourceStringLabel.Location = new System.Drawing.Point(6, 48);
            this.dccResourceStringLabel.Name = "dccResourceStringLabel";
            this.dccResourceStringLabel.Size = new System.Drawing.Size(83, 13);
            this.dccResourceStringLabel.TabIndex = 3;
            this.dccResourceStringLabel.Text = "Resource String";
            // 
            // dccResourceStringTextBox
            // 
            this.dccResourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dccResourceStringTextBox.Location = new System.Drawing.Point(109, 45);
            this.dccResourceStringTextBox.Name = "dccResourceStringTextBox";
            this.dccResourceStringTextBox.Size = new System.Drawing.Size(261, 20);
            this.dccResourceStringTextBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.dccResourceStringTextBox, "Defines the resource string of the DUT Connection Control.");
            // 
            // dccExtAddressSourceLabel
            // 
            this.dccExtAddressSourceLabel.AutoSize = true;
            this.dccExtAddressSourceLabel.Location = new System.Drawing.Point(6, 74);
            this.dccExtAddressSourceLabel.Name = "dccExtAddressSourceLabel";
            this.dccExtAddressSourceLabel.Size = new System.Drawing.Size(80, 13);
            this.dccExtAddressSourceLabel.TabIndex = 5;
            this.dccExtAddressSourceLabel.Text = "Address Source";
            // 
            // dccExtAddressSourceComboBox
            // 
            this.dccExtAddressSourceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dccExtAddressSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dccExtAddressSourceComboBox.FormattingEnabled = true;
            this.dccExtAddressSourceComboBox.Location = new System.Drawing.Point(109, 71);
            this.dccExtAddressSourceComboBox.Name = "dccExtAddressSourceComboBox";
            this.dccExtAddressSourceComboBox.Size = new System.Drawing.Size(261, 21);
            this.dccExtAddressSourceComboBox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.dccExtAddressSourceComboBox, "Defines the list mode external address source of the DUT Connection Control.");
            // 
            // switchGroupBox
            // 
            this.switchGroupBox.Controls.Add(this.useSwitchControlCheckBox);
            this.switchGroupBox.Controls.Add(this.switchDllPathLabel);
            this.switchGroupBox.Controls.Add(this.switchDllPathTextBox);
            this.switchGroupBox.Controls.Add(this.switchDllBrowseButton);
            this.switchGroupBox.Controls.Add(this.switchResourceStringLabel);
            this.switchGroupBox.Controls.Add(this.switchResourceStringTextBox);
            this.switchGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.switchGroupBox.Location = new System.Drawing.Point(12, 326);
            this.switchGroupBox.Name = "switchGroupBox";
            this.switchGroupBox.Size = new System.Drawing.Size(376, 100);
            this.switchGroupBox.TabIndex = 5;
            this.switchGroupBox.Text = "Switch Control";
            // 
            // useSwitchControlCheckBox
            // 
            this.useSwitchControlCheckBox.AutoSize = true;
            this.useSwitchControlCheckBox.Location = new System.Drawing.Point(9, 19);
            this.useSwitchControlCheckBox.Name = "useSwitchControlCheckBox";
            this.useSwitchControlCheckBox.Size = new System.Drawing.Size(118, 17);
            this.useSwitchControlCheckBox.TabIndex = 0;
            this.useSwitchControlCheckBox.Text = "Use Switch Control";
            this.toolTip1.SetToolTip(this.useSwitchControlCheckBox, "Defines whether a Switch Control DLL is used.");
            this.useSwitchControlCheckBox.CheckedChanged += new System.EventHandler(this.useSwitchControlCheckBox_CheckedChanged);
            // 
            // switchDllPathLabel
            // 
            this.switchDllPathLabel.AutoSize = true;
            this.switchDllPathLabel.Location = new System.Drawing.Point(6, 48);
            this.switchDllPathLabel.Name = "switchDllPathLabel";
            this.switchDllPathLabel.Size = new System.Drawing.Size(48, 13);
            this.switchDllPathLabel.TabIndex = 1;
            this.switchDllPathLabel.Text = "Dll Path";
            // 
            // switchDllPathTextBox
            // 
            this.switchDllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.switchDllPathTextBox.Location = new System.Drawing.Point(109, 45);
            this.switchDllPathTextBox.Name = "switchDllPathTextBox";
            this.switchDllPathTextBox.Size = new System.Drawing.Size(230, 20);
            this.switchDllPathTextBox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.switchDllPathTextBox, "Defines the Switch Control DLL.");
            this.switchDllPathTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // switchDllBrowseButton
            // 
            this.switchDllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.switchDllBrowseButton.Location = new System.Drawing.Point(345, 44);
            this.switchDllBrowseButton.Name = "switchDllBrowseButton";
            this.switchDllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.switchDllBrowseButton.TabIndex = 3;
            this.switchDllBrowseButton.Text = "...";
            this.switchDllBrowseButton.Click += new System.EventHandler(this.switchDllBrowseButton_Click);
            // 
            // switchResourceStringLabel
            // 
            this.switchResourceStringLabel.AutoSize = true;
            this.switchResourceStringLabel.Location = new System.Drawing.Point(6, 74);
            this.switchResourceStringLabel.Name = "switchResourceStringLabel";
            this.switchResourceStringLabel.Size = new System.Drawing.Size(83, 13);
            this.switchResourceStringLabel.TabIndex = 4;
            this.switchResourceStringLabel.Text = "Resource String";
            // 
            // switchResourceStringTextBox
            // 
            this.switchResourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.switchResourceStringTextBox.Location = new System.Drawing.Point(109, 71);
            this.switchResourceStringTextBox.Name = "switchResourceStringTextBox";
            this.switchResourceStringTextBox.Size = new System.Drawing.Size(261, 20);
            this.switchResourceStringTextBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.switchResourceStringTextBox, "Defines the resource string of the Switch Control.");
            // 
            // vstSelfCalGroupBox
            // 
            this.vstSelfCalGroupBox.Controls.Add(this.vstSelfCalModeLabel);
            this.vstSelfCalGroupBox.Controls.Add(this.vstSelfCalModeComboBox);
            this.vstSelfCalGroupBox.Controls.Add(this.vstSelfCalTempDeltaLabel);
            this.vstSelfCalGroupBox.Controls.Add(this.vstSelfCalTempDeltaTextBox);
            this.vstSelfCalGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vstSelfCalGroupBox.Location = new System.Drawing.Point(12, 432);
            this.vstSelfCalGroupBox.Name = "vstSelfCalGroupBox";
            this.vstSelfCalGroupBox.Size = new System.Drawing.Size(376, 74);
            this.vstSelfCalGroupBox.TabIndex = 6;
            this.vstSelfCalGroupBox.Text = "VST Self Calibration";
            // 
            // vstSelfCalModeLabel
            // 
            this.vstSelfCalModeLabel.AutoSize = true;
            this.vstSelfCalModeLabel.Location = new System.Drawing.Point(6, 22);
            this.vstSelfCalModeLabel.Name = "vstSelfCalModeLabel";
            this.vstSelfCalModeLabel.Size = new System.Drawing.Size(24, 13);
            this.vstSelfCalModeLabel.TabIndex = 0;
            this.vstSelfCalModeLabel.Text = "Mode";
            // 
            // vstSelfCalModeComboBox
            // 
            this.vstSelfCalModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vstSelfCalModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vstSelfCalModeComboBox.FormattingEnabled = true;
            this.vstSelfCalModeComboBox.Location = new System.Drawing.Point(109, 19);
            this.vstSelfCalModeComboBox.Name = "vstSelfCalModeComboBox";
            this.vstSelfCalModeComboBox.Size = new System.Drawing.Size(261, 21);
            this.vstSelfCalModeComboBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.vstSelfCalModeComboBox, "Defines when the VST performs its self calibration.");
            // 
            // vstSelfCalTempDeltaLabel
            // 
            this.vstSelfCalTempDeltaLabel.AutoSize = true;
            this.vstSelfCalTempDeltaLabel.Location = new System.Drawing.Point(6, 49);
            this.vstSelfCalTempDeltaLabel.Name = "vstSelfCalTempDeltaLabel";
            this.vstSelfCalTempDeltaLabel.Size = new System.Drawing.Size(94, 13);
            this.vstSelfCalTempDeltaLabel.TabIndex = 2;
            this.vstSelfCalTempDeltaLabel.Text = "Temperature Delta";
            // 
            // vstSelfCalTempDeltaTextBox
            // 
            this.vstSelfCalTempDeltaTextBox.Location = new System.Drawing.Point(109, 46);
            this.vstSelfCalTempDeltaTextBox.Name = "vstSelfCalTempDeltaTextBox";
            this.vstSelfCalTempDeltaTextBox.Size = new System.Drawing.Size(60, 20);
            this.vstSelfCalTempDeltaTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.vstSelfCalTempDeltaTextBox, "Defines the temperature change that triggers a VST self calibration.");
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(121, 516);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(202, 516);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            // 
            // HardwareConfigurationEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(400, 548);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.digitizerGroupBox);
            this.Controls.Add(this.sigGenGroupBox);
            this.Controls.Add(this.dccGroupBox);
            this.Controls.Add(this.switchGroupBox);
            this.Controls.Add(this.vstSelfCalGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(3000, 582);
            this.MinimumSize = new System.Drawing.Size(416, 582);
            this.Name = "HardwareConfigurationEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Hardware Configuration";
            this.digitizerGroupBox.ResumeLayout(false);
            this.digitizerGroupBox.PerformLayout();
            this.sigGenGroupBox.ResumeLayout(false);
            this.dccGroupBox.ResumeLayout(false);
            this.dccGroupBox.PerformLayout();
            this.switchGroupBox.ResumeLayout(false);
            this.switchGroupBox.PerformLayout();
            this.vstSelfCalGroupBox.ResumeLayout(false);
            this.vstSelfCalGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox digitizerGroupBox;
        private System.Windows.Forms.Label digitizerModelLabel;
        private System.Windows.Forms.ComboBox digitizerModelComboBox;
        private System.Windows.Forms.Label digitizerLoLabel;
        private System.Windows.Forms.TextBox digitizerLoTextBox;
        private System.Windows.Forms.Label digitizerRfLabel;
        private System.Windows.Forms.TextBox digitizerRfTextBox;
        private System.Windows.Forms.Label digitizerFrequencyStandardLabel;
        private System.Windows.Forms.ComboBox digitizerFrequencyStandardComboBox;
        private System.Windows.Forms.CheckBox digitizerTerminateCheckBox;
        private System.Windows.Forms.GroupBox sigGenGroupBox;
        private System.Windows.Forms.Label sigGenLabel;
        private System.Windows.Forms.Button sigGenEditButton;
        private System.Windows.Forms.GroupBox dccGroupBox;
        private System.Windows.Forms.Label dccDllPathLabel;
        private System.Windows.Forms.TextBox dccDllPathTextBox;
        private System.Windows.Forms.Button dccDllBrowseButton;
        private System.Windows.Forms.Label dccResourceStringLabel;
        private System.Windows.Forms.TextBox dccResourceStringTextBox;
        private System.Windows.Forms.Label dccExtAddressSourceLabel;
        private System.Windows.Forms.ComboBox dccExtAddressSourceComboBox;
        private System.Windows.Forms.GroupBox switchGroupBox;
        private System.Windows.Forms.CheckBox useSwitchControlCheckBox;
        private System.Windows.Forms.Label switchDllPathLabel;
        private System.Windows.Forms.TextBox switchDllPathTextBox;
        private System.Windows.Forms.Button switchDllBrowseButton;
        private System.Windows.Forms.Label switchResourceStringLabel;
        private System.Windows.Forms.TextBox switchResourceStringTextBox;
        private System.Windows.Forms.GroupBox vstSelfCalGroupBox;
        private System.Windows.Forms.Label vstSelfCalModeLabel;
        private System.Windows.Forms.ComboBox vstSelfCalModeComboBox;
        private System.Windows.Forms.Label vstSelfCalTempDeltaLabel;
        private System.Windows.Forms.TextBox vstSelfCalTempDeltaTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
