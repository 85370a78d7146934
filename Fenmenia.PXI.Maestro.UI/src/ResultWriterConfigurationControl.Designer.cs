namespace Fenmenia.PXI.Maestro.UI
{
    partial class ResultWriterConfigurationControl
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
            this.resultWriterConfigurationsListBox = new System.Windows.Forms.ListBox();
            this.newButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.dllPathlabel = new System.Windows.Forms.Label();
            this.selectedDllPathLabel = new System.Windows.Forms.Label();
            this.resourceStringLabel = new System.Windows.Forms.Label();
            this.selectedResourceStringLabel = new System.Windows.Forms.Label();
            this.resultWriterConfigurationsGroupBox = new System.Windows.Forms.GroupBox();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.copyFromButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.resultWriterConfigurationsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultWriterConfigurationsListBox
            // 
            this.resultWriterConfigurationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultWriterConfigurationsListBox.FormattingEnabled = true;
            this.resultWriterConfigurationsListBox.Location = new System.Drawing.Point(6, 19);
            this.resultWriterConfigurationsListBox.Name = "resultWriterConfigurationsListBox";
            this.resultWriterConfigurationsListBox.Size = new System.Drawing.Size(161, 173);
            this.resultWriterConfigurationsListBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.resultWriterConfigurationsListBox, "A list of Result Writer configurations. The configuration in use can be selected" +
                    " from this list in the User Preferences->Execution tab.");
            this.resultWriterConfigurationsListBox.SelectedIndexChanged += new System.EventHandler(this.resultWriterConfigurationsListBox_SelectedIndexChanged);
            this.resultWriterConfigurationsListBox.DoubleClick += new System.EventHandler(this.resultWriterConfigurationsListBox_DoubleClick);
            // 
            // newButton
            // 
            this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newButton.Location = new System.Drawing.Point(173, 19);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(150, 23);
            this.newButton.TabIndex = 1;
            this.newButton.Text = "New...";
            this.toolTip1.SetToolTip(this.newButton, "Creates a new Result Writer configuration.");
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Location = new System.Drawing.Point(173, 49);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(150, 23);
            this.editButton.TabIndex = 2;
            this.editButton.Text = "Edit...";
            this.toolTip1.SetToolTip(this.editButton, "Edits the currently selected Result Writer configuration.");
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(173, 136);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(150, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.toolTip1.SetToolTip(this.deleteButton, "Deletes the currently selected Result Writer configuration.");
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // dllPathlabel
            // 
            this.dllPathlabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dllPathlabel.AutoSize = true;
            this.dllPathlabel.Location = new System.Drawing.Point(6, 211);
            this.dllPathlabel.Name = "dllPathlabel";
            this.dllPathlabel.Size = new System.Drawing.Size(94, 13);
            this.dllPathlabel.TabIndex = 4;
            this.dllPathlabel.Text = "Result Writer DLL:";
            // 
            // selectedDllPathLabel
            // 
            this.selectedDllPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedDllPathLabel.AutoSize = true;
            this.selectedDllPathLabel.Location = new System.Drawing.Point(102, 211);
            this.selectedDllPathLabel.Name = "selectedDllPathLabel";
            this.selectedDllPathLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedDllPathLabel.TabIndex = 5;
            this.selectedDllPathLabel.Text = ".....";
            this.selectedDllPathLabel.Visible = false;
            // 
            // resourceStringLabel
            // 
            this.resourceStringLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resourceStringLabel.AutoSize = true;
            this.resourceStringLabel.Location = new System.Drawing.Point(6, 231);
            this.resourceStringLabel.Name = "resourceStringLabel";
            this.resourceStringLabel.Size = new System.Drawing.Size(86, 13);
            this.resourceStringLabel.TabIndex = 6;
            this.resourceStringLabel.Text = "Resource String:";
            // 
            // selectedResourceStringLabel
            // 
            this.selectedResourceStringLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedResourceStringLabel.AutoSize = true;
            this.selectedResourceStringLabel.Location = new System.Drawing.Point(102, 231);
            this.selectedResourceStringLabel.Name = "selectedResourceStringLabel";
            this.selectedResourceStringLabel.Size = new System.Drawing.Size(22, 13);
            this.selectedResourceStringLabel.TabIndex = 7;
            this.selectedResourceStringLabel.Text = ".....";
            this.selectedResourceStringLabel.Visible = false;
            // 
            // resultWriterConfigurationsGroupBox
            // 
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.moveDownButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.moveUpButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.copyButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.copyFromButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.selectedResourceStringLabel);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.resourceStringLabel);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.selectedDllPathLabel);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.dllPathlabel);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.deleteButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.editButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.newButton);
            this.resultWriterConfigurationsGroupBox.Controls.Add(this.resultWriterConfigurationsListBox);
            this.resultWriterConfigurationsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultWriterConfigurationsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.resultWriterConfigurationsGroupBox.Name = "resultWriterConfigurationsGroupBox";
            this.resultWriterConfigurationsGroupBox.Size = new System.Drawing.Size(332, 255);
            this.resultWriterConfigurationsGroupBox.TabIndex = 0;
            this.resultWriterConfigurationsGroupBox.TabStop = false;
            this.resultWriterConfigurationsGroupBox.Text = "Result Writer Configurations";
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Location = new System.Drawing.Point(250, 165);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(73, 23);
            this.moveDownButton.TabIndex = 14;
            this.moveDownButton.Text = "Move Down";
            this.toolTip1.SetToolTip(this.moveDownButton, "Moves the selected column further down the list (towards the end of the list).");
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Location = new System.Drawing.Point(173, 165);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(73, 23);
            this.moveUpButton.TabIndex = 13;
            this.moveUpButton.Text = "Move Up";
            this.toolTip1.SetToolTip(this.moveUpButton, "Moves the selected column further up the list (towards the beginning of the list)" +
                    ".");
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyButton.Location = new System.Drawing.Point(173, 78);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(150, 23);
            this.copyButton.TabIndex = 12;
            this.copyButton.Text = "Copy...";
            this.toolTip1.SetToolTip(this.copyButton, "Creates a copy of the currently selected Result Writer configuration.");
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // copyFromButton
            // 
            this.copyFromButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyFromButton.Location = new System.Drawing.Point(173, 107);
            this.copyFromButton.Name = "copyFromButton";
            this.copyFromButton.Size = new System.Drawing.Size(150, 23);
            this.copyFromButton.TabIndex = 8;
            this.copyFromButton.Text = "Copy System Configuration";
            this.toolTip1.SetToolTip(this.copyFromButton, "Imports a Result Writer configuration.");
            this.copyFromButton.UseVisualStyleBackColor = true;
            this.copyFromButton.Click += new System.EventHandler(this.copyFromButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ResultWriterConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultWriterConfigurationsGroupBox);
            this.Name = "ResultWriterConfigurationControl";
            this.Size = new System.Drawing.Size(332, 255);
            this.resultWriterConfigurationsGroupBox.ResumeLayout(false);
            this.resultWriterConfigurationsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox resultWriterConfigurationsListBox;
        private System.Windows.Forms.Button newButton;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label dllPathlabel;
        private System.Windows.Forms.Label selectedDllPathLabel;
        private System.Windows.Forms.Label resourceStringLabel;
        private System.Windows.Forms.Label selectedResourceStringLabel;
        private System.Windows.Forms.GroupBox resultWriterConfigurationsGroupBox;
        private System.Windows.Forms.Button copyFromButton;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button moveUpButton;
    }
}
