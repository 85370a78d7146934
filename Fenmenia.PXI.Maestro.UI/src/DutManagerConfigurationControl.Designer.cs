namespace Fenmenia.PXI.Maestro.UI
{
    partial class DutManagerConfigurationControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dutManagerConfigurationsGroupBox = new System.Windows.Forms.GroupBox();
            this.selectedNvWriterPathLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.copyFromButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.selecteddutDetailsLabel = new System.Windows.Forms.Label();
            this.dutCountLabel = new System.Windows.Forms.Label();
            this.selectedDllPathLabel = new System.Windows.Forms.Label();
            this.dllPathLabel = new System.Windows.Forms.Label();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.newButton = new System.Windows.Forms.Button();
            this.dutManagerConfigurationsListBox = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.moveDownButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.dutManagerConfigurationsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dutManagerConfigurationsGroupBox
            // 
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.moveDownButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.moveUpButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.selectedNvWriterPathLabel);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.label2);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.copyFromButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.copyButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.selecteddutDetailsLabel);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.dutCountLabel);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.selectedDllPathLabel);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.dllPathLabel);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.deleteButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.editButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.newButton);
            this.dutManagerConfigurationsGroupBox.Controls.Add(this.dutManagerConfigurationsListBox);
            this.dutManagerConfigurationsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dutManagerConfigurationsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.dutManagerConfigurationsGroupBox.Name = "dutManagerConfigurationsGroupBox";
            this.dutManagerConfigurationsGroupBox.Size = new System.Drawing.Size(332, 262);
            this.dutManagerConfigurationsGroupBox.TabIndex = 1;
            this.dutManagerConfigurationsGroupBox.TabStop = false;
            this.dutManagerConfigurationsGroupBox.Text = "DUT Manager Configurations";
            // 
            // selectedNvWriterPathLabel
            // 
            this.selectedNvWriterPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedNvWriterPathLabel.AutoSize = true;
            this.selectedNvWriterPathLabel.Location = new System.Drawing.Point(102, 218);
            this.selectedNvWriterPathLabel.Name = "selectedNvWriterPathLabel";
            this.selectedNvWriterPathLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedNvWriterPathLabel.TabIndex = 16;
            this.selectedNvWriterPathLabel.Text = ".....";
            this.selectedNvWriterPathLabel.Visible = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 218);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "NV Writer Dll Path:";
            // 
            // copyFromButton
            // 
            this.copyFromButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyFromButton.Location = new System.Drawing.Point(174, 107);
            this.copyFromButton.Name = "copyFromButton";
            this.copyFromButton.Size = new System.Drawing.Size(150, 23);
            this.copyFromButton.TabIndex = 9;
            this.copyFromButton.Text = "Copy System Configuration";
            this.toolTip1.SetToolTip(this.copyFromButton, "Imports a DUT Manager configuration.");
            this.copyFromButton.UseVisualStyleBackColor = true;
            this.copyFromButton.Click += new System.EventHandler(this.copyFromButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyButton.Location = new System.Drawing.Point(174, 78);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(150, 23);
            this.copyButton.TabIndex = 14;
            this.copyButton.Text = "Copy...";
            this.toolTip1.SetToolTip(this.copyButton, "Creates a copy of the currently selected DUT Manager configuration.");
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // selecteddutDetailsLabel
            // 
            this.selecteddutDetailsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selecteddutDetailsLabel.AutoSize = true;
            this.selecteddutDetailsLabel.Location = new System.Drawing.Point(102, 238);
            this.selecteddutDetailsLabel.Name = "selecteddutDetailsLabel";
            this.selecteddutDetailsLabel.Size = new System.Drawing.Size(22, 13);
            this.selecteddutDetailsLabel.TabIndex = 13;
            this.selecteddutDetailsLabel.Text = ".....";
            this.selecteddutDetailsLabel.Visible = false;
            // 
            // dutCountLabel
            // 
            this.dutCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dutCountLabel.AutoSize = true;
            this.dutCountLabel.Location = new System.Drawing.Point(6, 238);
            this.dutCountLabel.Name = "dutCountLabel";
            this.dutCountLabel.Size = new System.Drawing.Size(38, 13);
            this.dutCountLabel.TabIndex = 12;
            this.dutCountLabel.Text = "DUTs:";
            // 
            // selectedDllPathLabel
            // 
            this.selectedDllPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedDllPathLabel.AutoSize = true;
            this.selectedDllPathLabel.Location = new System.Drawing.Point(102, 198);
            this.selectedDllPathLabel.Name = "selectedDllPathLabel";
            this.selectedDllPathLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedDllPathLabel.TabIndex = 11;
            this.selectedDllPathLabel.Text = ".....";
            this.selectedDllPathLabel.Visible = false;
            // 
            // dllPathLabel
            // 
            this.dllPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dllPathLabel.AutoSize = true;
            this.dllPathLabel.Location = new System.Drawing.Point(6, 198);
            this.dllPathLabel.Name = "dllPathLabel";
            this.dllPathLabel.Size = new System.Drawing.Size(47, 13);
            this.dllPathLabel.TabIndex = 10;
            this.dllPathLabel.Text = "Dll Path:";
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(174, 136);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(150, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.toolTip1.SetToolTip(this.deleteButton, "Deletes the currently selected DUT Manager configuration.");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Location = new System.Drawing.Point(174, 49);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(150, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Edit...";
            this.toolTip1.SetToolTip(this.editButton, "Edits the currently selected DUT Manager configuration.");
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // newButton
            // 
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newButton.Location = new System.Drawing.Point(174, 20);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(150, 23);
            this.newButton.TabIndex = 1;
            this.newButton.Text = "New...";
            this.toolTip1.SetToolTip(this.newButton, "Creates a new DUT Manager configuration.");
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // dutManagerConfigurationsListBox
            // 
            this.dutManagerConfigurationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutManagerConfigurationsListBox.FormattingEnabled = true;
            this.dutManagerConfigurationsListBox.Location = new System.Drawing.Point(6, 19);
            this.dutManagerConfigurationsListBox.Name = "dutManagerConfigurationsListBox";
            this.dutManagerConfigurationsListBox.Size = new System.Drawing.Size(162, 160);
            this.dutManagerConfigurationsListBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.dutManagerConfigurationsListBox, "A list of DUT Manager configurations. The configuration in use can be selected from this list in the User Preferences->Execution tab.");
            this.dutManagerConfigurationsListBox.SelectedIndexChanged += new System.EventHandler(this.dutManagerConfigurationsListBox_SelectedIndexChanged);
            this.dutManagerConfigurationsListBox.DoubleClick += new System.EventHandler(this.dutManagerConfigurationsListBox_DoubleClick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Location = new System.Drawing.Point(251, 165);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(73, 23);
            this.moveDownButton.TabIndex = 18;
            this.moveDownButton.Text = "Move Down";
            this.toolTip1.SetToolTip(this.moveDownButton, "Moves the selected column further down the list (towards the end of the list).");
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Location = new System.Drawing.Point(174, 165);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(73, 23);
            this.moveUpButton.TabIndex = 17;
            this.moveUpButton.Text = "Move Up";
            this.toolTip1.SetToolTip(this.moveUpButton, "Moves the selected column further up the list (towards the beginning of the list).");
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // DutManagerConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dutManagerConfigurationsGroupBox);
            this.Name = "DutManagerConfigurationControl";
            this.Size = new System.Drawing.Size(332, 262);
            this.dutManagerConfigurationsGroupBox.ResumeLayout(false);
            this.dutManagerConfigurationsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox dutManagerConfigurationsGroupBox;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Button newButton;
        private System.Windows.Forms.ListBox dutManagerConfigurationsListBox;
        private System.Windows.Forms.Label selecteddutDetailsLabel;
        private System.Windows.Forms.Label dutCountLabel;
        private System.Windows.Forms.Label selectedDllPathLabel;
        private System.Windows.Forms.Label dllPathLabel;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button copyFromButton;
        private System.Windows.Forms.Label selectedNvWriterPathLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button moveUpButton;
    }
}
