namespace Fenmenia.PXI.Maestro.UI
{
    partial class HardwareConfigurationControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hardwareConfigurationsGroupBox = new System.Windows.Forms.GroupBox();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.copyFromButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.selectedDccLabel = new System.Windows.Forms.Label();
            this.dccLabel = new System.Windows.Forms.Label();
            this.selectedSignalGeneratorLabel = new System.Windows.Forms.Label();
            this.signalGeneratorLabel = new System.Windows.Forms.Label();
            this.selectedDigitizerLabel = new System.Windows.Forms.Label();
            this.digitizerlabel = new System.Windows.Forms.Label();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.newButton = new System.Windows.Forms.Button();
            this.hardwareConfigurationsListBox = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.selectedSwitchControlLabel = new System.Windows.Forms.Label();
            this.switchControlLabel = new System.Windows.Forms.Label();
            this.hardwareConfigurationsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // hardwareConfigurationsGroupBox
            // 
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedSwitchControlLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.switchControlLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.moveDownButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.copyFromButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.moveUpButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.copyButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedDccLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.dccLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedSignalGeneratorLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.signalGeneratorLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.selectedDigitizerLabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.digitizerlabel);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.deleteButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.editButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.newButton);
            this.hardwareConfigurationsGroupBox.Controls.Add(this.hardwareConfigurationsListBox);
            this.hardwareConfigurationsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hardwareConfigurationsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.hardwareConfigurationsGroupBox.Name = "hardwareConfigurationsGroupBox";
            this.hardwareConfigurationsGroupBox.Size = new System.Drawing.Size(332, 286);
            this.hardwareConfigurationsGroupBox.TabIndex = 0;
            this.hardwareConfigurationsGroupBox.TabStop = false;
            this.hardwareConfigurationsGroupBox.Text = "Hardware Configurations";
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Location = new System.Drawing.Point(252, 165);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(73, 23);
            this.moveDownButton.TabIndex = 7;
            this.moveDownButton.Text = "Move Down";
            this.toolTip1.SetToolTip(this.moveDownButton, "Moves the selected column further down the list (towards the end of the list).");
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // copyFromButton
            // 
            this.copyFromButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyFromButton.Location = new System.Drawing.Point(175, 107);
            this.copyFromButton.Name = "copyFromButton";
            this.copyFromButton.Size = new System.Drawing.Size(150, 23);
            this.copyFromButton.TabIndex = 11;
            this.copyFromButton.Text = "Copy System Configuration";
            this.toolTip1.SetToolTip(this.copyFromButton, "Imports a Hardware configuration.");
            this.copyFromButton.UseVisualStyleBackColor = true;
            this.copyFromButton.Click += new System.EventHandler(this.copyFromButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Location = new System.Drawing.Point(175, 165);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(73, 23);
            this.moveUpButton.TabIndex = 6;
            this.moveUpButton.Text = "Move Up";
            this.toolTip1.SetToolTip(this.moveUpButton, "Moves the selected column further up the list (towards the beginning of the list)" +
        ".");
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyButton.Location = new System.Drawing.Point(175, 78);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(150, 23);
            this.copyButton.TabIndex = 10;
            this.copyButton.Text = "Copy...";
            this.toolTip1.SetToolTip(this.copyButton, "Creates a copy of the currently selected Hardware configuration.");
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // selectedDccLabel
            // 
            this.selectedDccLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedDccLabel.AutoSize = true;
            this.selectedDccLabel.Location = new System.Drawing.Point(102, 244);
            this.selectedDccLabel.Name = "selectedDccLabel";
            this.selectedDccLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedDccLabel.TabIndex = 9;
            this.selectedDccLabel.Text = ".....";
            this.selectedDccLabel.Visible = false;
            // 
            // dccLabel
            // 
            this.dccLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dccLabel.AutoSize = true;
            this.dccLabel.Location = new System.Drawing.Point(6, 244);
            this.dccLabel.Name = "dccLabel";
            this.dccLabel.Size = new System.Drawing.Size(32, 13);
            this.dccLabel.TabIndex = 8;
            this.dccLabel.Text = "DCC:";
            // 
            // selectedSignalGeneratorLabel
            // 
            this.selectedSignalGeneratorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedSignalGeneratorLabel.AutoSize = true;
            this.selectedSignalGeneratorLabel.Location = new System.Drawing.Point(102, 224);
            this.selectedSignalGeneratorLabel.Name = "selectedSignalGeneratorLabel";
            this.selectedSignalGeneratorLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedSignalGeneratorLabel.TabIndex = 7;
            this.selectedSignalGeneratorLabel.Text = ".....";
            this.selectedSignalGeneratorLabel.Visible = false;
            // 
            // signalGeneratorLabel
            // 
            this.signalGeneratorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.signalGeneratorLabel.AutoSize = true;
            this.signalGeneratorLabel.Location = new System.Drawing.Point(6, 224);
            this.signalGeneratorLabel.Name = "signalGeneratorLabel";
            this.signalGeneratorLabel.Size = new System.Drawing.Size(89, 13);
            this.signalGeneratorLabel.TabIndex = 6;
            this.signalGeneratorLabel.Text = "Signal Generator:";
            // 
            // selectedDigitizerLabel
            // 
            this.selectedDigitizerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedDigitizerLabel.AutoSize = true;
            this.selectedDigitizerLabel.Location = new System.Drawing.Point(102, 204);
            this.selectedDigitizerLabel.Name = "selectedDigitizerLabel";
            this.selectedDigitizerLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedDigitizerLabel.TabIndex = 5;
            this.selectedDigitizerLabel.Text = ".....";
            this.selectedDigitizerLabel.Visible = false;
            // 
            // digitizerlabel
            // 
            this.digitizerlabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.digitizerlabel.AutoSize = true;
            this.digitizerlabel.Location = new System.Drawing.Point(6, 204);
            this.digitizerlabel.Name = "digitizerlabel";
            this.digitizerlabel.Size = new System.Drawing.Size(47, 13);
            this.digitizerlabel.TabIndex = 4;
            this.digitizerlabel.Text = "Digitizer:";
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(175, 136);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(150, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.toolTip1.SetToolTip(this.deleteButton, "Deletes the currently selected Hardware configuration.");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Location = new System.Drawing.Point(175, 49);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(150, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Edit...";
            this.toolTip1.SetToolTip(this.editButton, "Edits the currently selected Hardware configuration.");
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // newButton
            // 
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newButton.Location = new System.Drawing.Point(175, 20);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(150, 23);
            this.newButton.TabIndex = 1;
            this.newButton.Text = "New...";
            this.toolTip1.SetToolTip(this.newButton, "Creates a new Hardware configuration.");
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // hardwareConfigurationsListBox
            // 
            this.hardwareConfigurationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hardwareConfigurationsListBox.FormattingEnabled = true;
            this.hardwareConfigurationsListBox.Location = new System.Drawing.Point(6, 19);
            this.hardwareConfigurationsListBox.Name = "hardwareConfigurationsListBox";
            this.hardwareConfigurationsListBox.Size = new System.Drawing.Size(163, 173);
            this.hardwareConfigurationsListBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.hardwareConfigurationsListBox, "A list of Hardware configurations. The configuration in use can be selected from" +
        " this list in the User Preferences->Execution tab.");
            this.hardwareConfigurationsListBox.SelectedIndexChanged += new System.EventHandler(this.hardwareConfigurationsListBox_SelectedIndexChanged);
            this.hardwareConfigurationsListBox.DoubleClick += new System.EventHandler(this.hardwareConfigurationsListBox_DoubleClick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // selectedSwitchControlLabel
            // 
            this.selectedSwitchControlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedSwitchControlLabel.AutoSize = true;
            this.selectedSwitchControlLabel.Location = new System.Drawing.Point(102, 264);
            this.selectedSwitchControlLabel.Name = "selectedSwitchControlLabel";
            this.selectedSwitchControlLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedSwitchControlLabel.TabIndex = 13;
            this.selectedSwitchControlLabel.Text = ".....";
            this.selectedSwitchControlLabel.Visible = false;
            // 
            // switchControlLabel
            // 
            this.switchControlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.switchControlLabel.AutoSize = true;
            this.switchControlLabel.Location = new System.Drawing.Point(6, 264);
            this.switchControlLabel.Name = "switchControlLabel";
            this.switchControlLabel.Size = new System.Drawing.Size(78, 13);
            this.switchControlLabel.TabIndex = 12;
            this.switchControlLabel.Text = "Switch Control:";
            // 
            // HardwareConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hardwareConfigurationsGroupBox);
            this.Name = "HardwareConfigurationControl";
            this.Size = new System.Drawing.Size(332, 286);
            this.hardwareConfigurationsGroupBox.ResumeLayout(false);
            this.hardwareConfigurationsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox hardwareConfigurationsGroupBox;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Button newButton;
        private System.Windows.Forms.ListBox hardwareConfigurationsListBox;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label selectedSignalGeneratorLabel;
        private System.Windows.Forms.Label signalGeneratorLabel;
        private System.Windows.Forms.Label selectedDigitizerLabel;
        private System.Windows.Forms.Label digitizerlabel;
        private System.Windows.Forms.Label selectedDccLabel;
        private System.Windows.Forms.Label dccLabel;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button copyFromButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Label selectedSwitchControlLabel;
        private System.Windows.Forms.Label switchControlLabel;
    }
}
