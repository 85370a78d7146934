namespace Fenmenia.PXI.Maestro.UI
{
    partial class TestControlSettingsControl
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
            this.useTestControlCheckBox = new System.Windows.Forms.CheckBox();
            this.testControlDllLabel = new System.Windows.Forms.Label();
            this.testControlDllTextBox = new System.Windows.Forms.TextBox();
            this.dllBrowseButton = new System.Windows.Forms.Button();
            this.testControlResourceStringLabel = new System.Windows.Forms.Label();
            this.testControlResourceStringTextBox = new System.Windows.Forms.TextBox();
            this.forceAbortOnErrorCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // useTestControlCheckBox
            // 
            this.useTestControlCheckBox.AutoSize = true;
            this.useTestControlCheckBox.Location = new System.Drawing.Point(7, 7);
            this.useTestControlCheckBox.Name = "useTestControlCheckBox";
            this.useTestControlCheckBox.Size = new System.Drawing.Size(106, 17);
            this.useTestControlCheckBox.TabIndex = 0;
            this.useTestControlCheckBox.Text = "Use Test Control";
            this.toolTip1.SetToolTip(this.useTestControlCheckBox, "Defines whether a Test Control DLL is called at the start and end of each DUT during execution.");
            this.useTestControlCheckBox.CheckedChanged += new System.EventHandler(this.useTestControlCheckBox_CheckedChanged);
            // 
            // testControlDllLabel
            // 
            this.testControlDllLabel.AutoSize = true;
            this.testControlDllLabel.Location = new System.Drawing.Point(7, 36);
            this.testControlDllLabel.Name = "testControlDllLabel";
            this.testControlDllLabel.Size = new System.Drawing.Size(89, 13);
            this.testControlDllLabel.TabIndex = 1;
            this.testControlDllLabel.Text = "Test Control DLL";
            // 
            // testControlDllTextBox
            // 
            this.testControlDllTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.testControlDllTextBox.Location = new System.Drawing.Point(158, 33);
            this.testControlDllTextBox.Name = "testControlDllTextBox";
            this.testControlDllTextBox.Size = new System.Drawing.Size(227, 20);
            this.testControlDllTextBox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.testControlDllTextBox, "Defines the Test Control DLL.");
            // 
            // dllBrowseButton
            // 
            this.dllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dllBrowseButton.Location = new System.Drawing.Point(391, 32);
            this.dllBrowseButton.Name = "dllBrowseButton";
            this.dllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.dllBrowseButton.TabIndex = 3;
            this.dllBrowseButton.Text = "...";
            this.dllBrowseButton.Click += new System.EventHandler(this.dllBrowseButton_Click);
            // 
            // testControlResourceStringLabel
            // 
            this.testControlResourceStringLabel.AutoSize = true;
            this.testControlResourceStringLabel.Location = new System.Drawing.Point(7, 62);
            this.testControlResourceStringLabel.Name = "testControlResourceStringLabel";
            this.testControlResourceStringLabel.Size = new System.Drawing.Size(83, 13);
            this.testControlResourceStringLabel.TabIndex = 4;
            this.testControlResourceStringLabel.Text = "Resource String";
            // 
            // testControlResourceStringTextBox
            // 
            this.testControlResourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.testControlResourceStringTextBox.Location = new System.Drawing.Point(158, 59);
            this.testControlResourceStringTextBox.Name = "testControlResourceStringTextBox";
            this.testControlResourceStringTextBox.Size = new System.Drawing.Size(258, 20);
            this.testControlResourceStringTextBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.testControlResourceStringTextBox, "Defines the resource string passed to the Test Control DLL.");
            // 
            // forceAbortOnErrorCheckBox
            // 
            this.forceAbortOnErrorCheckBox.AutoSize = true;
            this.forceAbortOnErrorCheckBox.Location = new System.Drawing.Point(7, 88);
            this.forceAbortOnErrorCheckBox.Name = "forceAbortOnErrorCheckBox";
            this.forceAbortOnErrorCheckBox.Size = new System.Drawing.Size(206, 17);
            this.forceAbortOnErrorCheckBox.TabIndex = 6;
            this.forceAbortOnErrorCheckBox.Text = "Abort execution on Test Control error";
            this.toolTip1.SetToolTip(this.forceAbortOnErrorCheckBox, "Defines whether an error reported by the Test Control DLL aborts the execution.");
            // 
            // TestControlSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.useTestControlCheckBox);
            this.Controls.Add(this.testControlDllLabel);
            this.Controls.Add(this.testControlDllTextBox);
            this.Controls.Add(this.dllBrowseButton);
            this.Controls.Add(this.testControlResourceStringLabel);
            this.Controls.Add(this.testControlResourceStringTextBox);
            this.Controls.Add(this.forceAbortOnErrorCheckBox);
            this.Name = "TestControlSettingsControl";
            this.Size = new System.Drawing.Size(419, 115);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox useTestControlCheckBox;
        private System.Windows.Forms.Label testControlDllLabel;
        private System.Windows.Forms.TextBox testControlDllTextBox;
        private System.Windows.Forms.Button dllBrowseButton;
        private System.Windows.Forms.Label testControlResourceStringLabel;
        private System.Windows.Forms.TextBox testControlResourceStringTextBox;
        private System.Windows.Forms.CheckBox forceAbortOnErrorCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
