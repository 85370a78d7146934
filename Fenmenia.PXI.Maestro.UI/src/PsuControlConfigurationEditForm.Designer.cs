namespace Fenmenia.PXI.Maestro.UI
{
    partial class PsuControlConfigurationEditForm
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
            this.dllPathLabel = new System.Windows.Forms.Label();
            this.dllPathTextBox = new System.Windows.Forms.TextBox();
            this.dllBrowseButton = new System.Windows.Forms.Button();
            this.resourceStringLabel = new System.Windows.Forms.Label();
            this.resourceStringTextBox = new System.Windows.Forms.TextBox();
            this.autoPsuControlCheckBox = new System.Windows.Forms.CheckBox();
            this.powerOnDelayLabel = new System.Windows.Forms.Label();
            this.powerOnDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.commsRetryCountLabel = new System.Windows.Forms.Label();
            this.commsRetryCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.commsRetryDelayLabel = new System.Windows.Forms.Label();
            this.commsRetryDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.powerOnDelayNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commsRetryCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commsRetryDelayNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 11);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(121, 8);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(226, 20);
            this.nameTextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.nameTextBox, "Defines the name of the PSU Control configuration.");
            this.nameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dllPathLabel
            // 
            this.dllPathLabel.AutoSize = true;
            this.dllPathLabel.Location = new System.Drawing.Point(12, 37);
            this.dllPathLabel.Name = "dllPathLabel";
            this.dllPathLabel.Size = new System.Drawing.Size(88, 13);
            this.dllPathLabel.TabIndex = 2;
            this.dllPathLabel.Text = "PSU Control DLL";
            // 
            // dllPathTextBox
            // 
            this.dllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dllPathTextBox.Location = new System.Drawing.Point(121, 34);
            this.dllPathTextBox.Name = "dllPathTextBox";
            this.dllPathTextBox.Size = new System.Drawing.Size(195, 20);
            this.dllPathTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.dllPathTextBox, "Defines the PSU Control DLL.");
            this.dllPathTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dllBrowseButton
            // 
            this.dllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dllBrowseButton.Location = new System.Drawing.Point(322, 33);
            this.dllBrowseButton.Name = "dllBrowseButton";
            this.dllBrowseButton.Size = new System.Drawing.Size(25, 22);
            this.dllBrowseButton.TabIndex = 4;
            this.dllBrowseButton.Text = "...";
            this.dllBrowseButton.Click += new System.EventHandler(this.dllBrowseButton_Click);
            // 
            // resourceStringLabel
            // 
            this.resourceStringLabel.AutoSize = true;
            this.resourceStringLabel.Location = new System.Drawing.Point(12, 63);
            this.resourceStringLabel.Name = "resourceStringLabel";
            this.resourceStringLabel.Size = new System.Drawing.Size(83, 13);
            this.resourceStringLabel.TabIndex = 5;
            this.resourceStringLabel.Text = "Resource String";
            // 
            // resourceStringTextBox
            // 
            this.resourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resourceStringTextBox.Location = new System.Drawing.Point(121, 60);
            this.resourceStringTextBox.Name = "resourceStringTextBox";
            this.resourceStringTextBox.Size = new System.Drawing.Size(226, 20);
            this.resourceStringTextBox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.resourceStringTextBox, "Defines the resource string passed to the PSU Control DLL.");
            // 
            // autoPsuControlCheckBox
            // 
            this.autoPsuControlCheckBox.AutoSize = true;
            this.autoPsuControlCheckBox.Location = new System.Drawing.Point(121, 87);
            this.autoPsuControlCheckBox.Name = "autoPsuControlCheckBox";
            this.autoPsuControlCheckBox.Size = new System.Drawing.Size(139, 17);
            this.autoPsuControlCheckBox.TabIndex = 7;
            this.autoPsuControlCheckBox.Text = "Automatic PSU Control";
            this.toolTip1.SetToolTip(this.autoPsuControlCheckBox, "Defines whether the DUT power supplies are switched on and off automatically.");
            // 
            // powerOnDelayLabel
            // 
            this.powerOnDelayLabel.AutoSize = true;
            this.powerOnDelayLabel.Location = new System.Drawing.Point(12, 115);
            this.powerOnDelayLabel.Name = "powerOnDelayLabel";
            this.powerOnDelayLabel.Size = new System.Drawing.Size(104, 13);
            this.powerOnDelayLabel.TabIndex = 8;
            this.powerOnDelayLabel.Text = "Power On Delay (ms)";
            // 
            // powerOnDelayNumericUpDown
            // 
            this.powerOnDelayNumericUpDown.Location = new System.Drawing.Point(121, 112);
            this.powerOnDelayNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.powerOnDelayNumericUpDown.Name = "powerOnDelayNumericUpDown";
            this.powerOnDelayNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.powerOnDelayNumericUpDown.TabIndex = 9;
            this.toolTip1.SetToolTip(this.powerOnDelayNumericUpDown, "Time from the PSU being switched on to the first attempt to talk to it.");
            this.powerOnDelayNumericUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // commsRetryCountLabel
            // 
            this.commsRetryCountLabel.AutoSize = true;
            this.commsRetryCountLabel.Location = new System.Drawing.Point(12, 141);
            this.commsRetryCountLabel.Name = "commsRetryCountLabel";
            this.commsRetryCountLabel.Size = new System.Drawing.Size(63, 13);
            this.commsRetryCountLabel.TabIndex = 10;
            this.commsRetryCountLabel.Text = "Retry Count";
            // 
            // commsRetryCountNumericUpDown
            // 
            this.commsRetryCountNumericUpDown.Location = new System.Drawing.Point(121, 138);
            this.commsRetryCountNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.commsRetryCountNumericUpDown.Name = "commsRetryCountNumericUpDown";
            this.commsRetryCountNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.commsRetryCountNumericUpDown.TabIndex = 11;
            this.toolTip1.SetToolTip(this.commsRetryCountNumericUpDown, "Number of times communication is reattempted.");
            this.commsRetryCountNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // commsRetryDelayLabel
            // 
            this.commsRetryDelayLabel.AutoSize = true;
            this.commsRetryDelayLabel.Location = new System.Drawing.Point(12, 167);
            this.commsRetryDelayLabel.Name = "commsRetryDelayLabel";
            this.commsRetryDelayLabel.Size = new System.Drawing.Size(86, 13);
            this.commsRetryDelayLabel.TabIndex = 12;
            this.commsRetryDelayLabel.Text = "Retry Delay (ms)";
            // 
            // commsRetryDelayNumericUpDown
            // 
            this.commsRetryDelayNumericUpDown.Location = new System.Drawing.Point(121, 164);
            this.commsRetryDelayNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.commsRetryDelayNumericUpDown.Name = "commsRetryDelayNumericUpDown";
            this.commsRetryDelayNumericUpDown.Size = new System.Drawing.Size(90, 20);
            this.commsRetryDelayNumericUpDown.TabIndex = 13;
            this.toolTip1.SetToolTip(this.commsRetryDelayNumericUpDown, "Time between communication retries.");
            this.commsRetryDelayNumericUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(101, 196);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 14;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(182, 196);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Cancel";
            // 
            // PsuControlConfigurationEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(359, 228);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.dllPathLabel);
            this.Controls.Add(this.dllPathTextBox);
            this.Controls.Add(this.dllBrowseButton);
            this.Controls.Add(this.resourceStringLabel);
            this.Controls.Add(this.resourceStringTextBox);
            this.Controls.Add(this.autoPsuControlCheckBox);
            this.Controls.Add(this.powerOnDelayLabel);
            this.Controls.Add(this.powerOnDelayNumericUpDown);
            this.Controls.Add(this.commsRetryCountLabel);
            this.Controls.Add(this.commsRetryCountNumericUpDown);
            this.Controls.Add(this.commsRetryDelayLabel);
            this.Controls.Add(this.commsRetryDelayNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(3000, 262);
            this.MinimumSize = new System.Drawing.Size(375, 262);
            this.Name = "PsuControlConfigurationEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit PSU Control Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.powerOnDelayNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commsRetryCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commsRetryDelayNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label dllPathLabel;
        private System.Windows.Forms.TextBox dllPathTextBox;
        private System.Windows.Forms.Button dllBrowseButton;
        private System.Windows.Forms.Label resourceStringLabel;
        private System.Windows.Forms.TextBox resourceStringTextBox;
        private System.Windows.Forms.CheckBox autoPsuControlCheckBox;
        private System.Windows.Forms.Label powerOnDelayLabel;
        private System.Windows.Forms.NumericUpDown powerOnDelayNumericUpDown;
        private System.Windows.Forms.Label commsRetryCountLabel;
        private System.Windows.Forms.NumericUpDown commsRetryCountNumericUpDown;
        private System.Windows.Forms.Label commsRetryDelayLabel;
        private System.Windows.Forms.NumericUpDown commsRetryDelayNumericUpDown;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
