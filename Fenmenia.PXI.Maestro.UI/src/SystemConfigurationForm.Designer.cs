namespace Fenmenia.PXI.Maestro.UI
{
    partial class SystemConfigurationForm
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.hardwareTabPage = new System.Windows.Forms.TabPage();
            this.hardwareConfigurationControl = new Fenmenia.PXI.Maestro.UI.HardwareConfigurationControl();
            this.dutTabPage = new System.Windows.Forms.TabPage();
            this.dutManagerConfigurationControl = new Fenmenia.PXI.Maestro.UI.DutManagerConfigurationControl();
            this.psuControlTabPage = new System.Windows.Forms.TabPage();
            this.psuControlConfigurationControl = new Fenmenia.PXI.Maestro.UI.PsuControlConfigurationControl();
            this.resultWriterTabPage = new System.Windows.Forms.TabPage();
            this.resultWriterConfigurationControl = new Fenmenia.PXI.Maestro.UI.ResultWriterConfigurationControl();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.hardwareTabPage.SuspendLayout();
            this.dutTabPage.SuspendLayout();
            this.psuControlTabPage.SuspendLayout();
            this.resultWriterTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.okButton);
            this.splitContainer1.Panel2.Controls.Add(this.cancelButton);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(500, 420);
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.SplitterDistance = 359;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.hardwareTabPage);
            this.tabControl.Controls.Add(this.dutTabPage);
            this.tabControl.Controls.Add(this.psuControlTabPage);
            this.tabControl.Controls.Add(this.resultWriterTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(500, 359);
            this.tabControl.TabIndex = 0;
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            // 
            // hardwareTabPage
            // 
            this.hardwareTabPage.Controls.Add(this.hardwareConfigurationControl);
            this.hardwareTabPage.Location = new System.Drawing.Point(4, 22);
            this.hardwareTabPage.Name = "hardwareTabPage";
            this.hardwareTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.hardwareTabPage.Size = new System.Drawing.Size(492, 333);
            this.hardwareTabPage.TabIndex = 0;
            this.hardwareTabPage.Text = "Hardware";
            this.hardwareTabPage.UseVisualStyleBackColor = true;
            // 
            // hardwareConfigurationControl
            // 
            this.hardwareConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hardwareConfigurationControl.Location = new System.Drawing.Point(3, 3);
            this.hardwareConfigurationControl.Name = "hardwareConfigurationControl";
            this.hardwareConfigurationControl.Size = new System.Drawing.Size(486, 327);
            this.hardwareConfigurationControl.TabIndex = 0;
            // 
            // dutTabPage
            // 
            this.dutTabPage.Controls.Add(this.dutManagerConfigurationControl);
            this.dutTabPage.Location = new System.Drawing.Point(4, 22);
            this.dutTabPage.Name = "dutTabPage";
            this.dutTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.dutTabPage.Size = new System.Drawing.Size(492, 333);
            this.dutTabPage.TabIndex = 1;
            this.dutTabPage.Text = "DUT Manager";
            this.dutTabPage.UseVisualStyleBackColor = true;
            // 
            // dutManagerConfigurationControl
            // 
            this.dutManagerConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dutManagerConfigurationControl.Location = new System.Drawing.Point(3, 3);
            this.dutManagerConfigurationControl.Name = "dutManagerConfigurationControl";
            this.dutManagerConfigurationControl.Size = new System.Drawing.Size(486, 327);
            this.dutManagerConfigurationControl.TabIndex = 0;
            // 
            // psuControlTabPage
            // 
            this.psuControlTabPage.Controls.Add(this.psuControlConfigurationControl);
            this.psuControlTabPage.Location = new System.Drawing.Point(4, 22);
            this.psuControlTabPage.Name = "psuControlTabPage";
            this.psuControlTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.psuControlTabPage.Size = new System.Drawing.Size(492, 333);
            this.psuControlTabPage.TabIndex = 2;
            this.psuControlTabPage.Text = "PSU Control";
            this.psuControlTabPage.UseVisualStyleBackColor = true;
            // 
            // psuControlConfigurationControl
            // 
            this.psuControlConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.psuControlConfigurationControl.Location = new System.Drawing.Point(3, 3);
            this.psuControlConfigurationControl.Name = "psuControlConfigurationControl";
            this.psuControlConfigurationControl.Size = new System.Drawing.Size(486, 327);
            this.psuControlConfigurationControl.TabIndex = 0;
            // 
            // resultWriterTabPage
            // 
            this.resultWriterTabPage.Controls.Add(this.resultWriterConfigurationControl);
            this.resultWriterTabPage.Location = new System.Drawing.Point(4, 22);
            this.resultWriterTabPage.Name = "resultWriterTabPage";
            this.resultWriterTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.resultWriterTabPage.Size = new System.Drawing.Size(492, 333);
            this.resultWriterTabPage.TabIndex = 3;
            this.resultWriterTabPage.Text = "Result Writer";
            this.resultWriterTabPage.UseVisualStyleBackColor = true;
            // 
            // resultWriterConfigurationControl
            // 
            this.resultWriterConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultWriterConfigurationControl.Location = new System.Drawing.Point(3, 3);
            this.resultWriterConfigurationControl.Name = "resultWriterConfigurationControl";
            this.resultWriterConfigurationControl.Size = new System.Drawing.Size(486, 327);
            this.resultWriterConfigurationControl.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(169, 20);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(250, 20);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SystemConfigurationForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(500, 420);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(441, 454);
            this.Name = "SystemConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Configuration";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.hardwareTabPage.ResumeLayout(false);
            this.dutTabPage.ResumeLayout(false);
            this.psuControlTabPage.ResumeLayout(false);
            this.resultWriterTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage hardwareTabPage;
        private Fenmenia.PXI.Maestro.UI.HardwareConfigurationControl hardwareConfigurationControl;
        private System.Windows.Forms.TabPage dutTabPage;
        private Fenmenia.PXI.Maestro.UI.DutManagerConfigurationControl dutManagerConfigurationControl;
        private System.Windows.Forms.TabPage psuControlTabPage;
        private Fenmenia.PXI.Maestro.UI.PsuControlConfigurationControl psuControlConfigurationControl;
        private System.Windows.Forms.TabPage resultWriterTabPage;
        private Fenmenia.PXI.Maestro.UI.ResultWriterConfigurationControl resultWriterConfigurationControl;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
