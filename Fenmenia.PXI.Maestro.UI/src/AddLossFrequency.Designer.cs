namespace Fenmenia.PXI.Maestro.UI
{
    partial class AddLossFrequency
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
            this.label1 = new System.Windows.Forms.Label();
            this.firstFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.frequencyStepTextBox = new System.Windows.Forms.TextBox();
            this.countRadioButton = new System.Windows.Forms.RadioButton();
            this.countTextBox = new System.Windows.Forms.TextBox();
            this.lastFrequencyRadioButton = new System.Windows.Forms.RadioButton();
            this.lastFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "First Frequency (MHz)";
            // 
            // firstFrequencyTextBox
            // 
            this.firstFrequencyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.firstFrequencyTextBox.Location = new System.Drawing.Point(150, 12);
            this.firstFrequencyTextBox.Name = "firstFrequencyTextBox";
            this.firstFrequencyTextBox.Size = new System.Drawing.Size(152, 20);
            this.firstFrequencyTextBox.TabIndex = 1;
            this.firstFrequencyTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Frequency Step (MHz)";
            // 
            // frequencyStepTextBox
            // 
            this.frequencyStepTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyStepTextBox.Location = new System.Drawing.Point(150, 38);
            this.frequencyStepTextBox.Name = "frequencyStepTextBox";
            this.frequencyStepTextBox.Size = new System.Drawing.Size(152, 20);
            this.frequencyStepTextBox.TabIndex = 3;
            this.frequencyStepTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
            // 
            // countRadioButton
            // 
            this.countRadioButton.AutoSize = true;
            this.countRadioButton.Checked = true;
            this.countRadioButton.Location = new System.Drawing.Point(12, 65);
            this.countRadioButton.Name = "countRadioButton";
            this.countRadioButton.Size = new System.Drawing.Size(53, 17);
            this.countRadioButton.TabIndex = 4;
            this.countRadioButton.TabStop = true;
            this.countRadioButton.Text = "Count";
            this.countRadioButton.UseVisualStyleBackColor = true;
            this.countRadioButton.CheckedChanged += new System.EventHandler(this.countRadioButton_CheckedChanged);
            // 
            // countTextBox
            // 
            this.countTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.countTextBox.Location = new System.Drawing.Point(150, 64);
            this.countTextBox.Name = "countTextBox";
            this.countTextBox.Size = new System.Drawing.Size(152, 20);
            this.countTextBox.TabIndex = 5;
            this.countTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
            // 
            // lastFrequencyRadioButton
            // 
            this.lastFrequencyRadioButton.AutoSize = true;
            this.lastFrequencyRadioButton.Location = new System.Drawing.Point(12, 91);
            this.lastFrequencyRadioButton.Name = "lastFrequencyRadioButton";
            this.lastFrequencyRadioButton.Size = new System.Drawing.Size(131, 17);
            this.lastFrequencyRadioButton.TabIndex = 6;
            this.lastFrequencyRadioButton.Text = "Last Frequency (MHz)";
            this.lastFrequencyRadioButton.UseVisualStyleBackColor = true;
            // 
            // lastFrequencyTextBox
            // 
            this.lastFrequencyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lastFrequencyTextBox.Location = new System.Drawing.Point(150, 90);
            this.lastFrequencyTextBox.Name = "lastFrequencyTextBox";
            this.lastFrequencyTextBox.Size = new System.Drawing.Size(152, 20);
            this.lastFrequencyTextBox.TabIndex = 7;
            this.lastFrequencyTextBox.TextChanged += new System.EventHandler(this.valueTextBox_TextChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(76, 123);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(157, 123);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AddLossFrequency
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(314, 158);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.lastFrequencyTextBox);
            this.Controls.Add(this.lastFrequencyRadioButton);
            this.Controls.Add(this.countTextBox);
            this.Controls.Add(this.countRadioButton);
            this.Controls.Add(this.frequencyStepTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.firstFrequencyTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLossFrequency";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Frequencies";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox firstFrequencyTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox frequencyStepTextBox;
        private System.Windows.Forms.RadioButton countRadioButton;
        private System.Windows.Forms.TextBox countTextBox;
        private System.Windows.Forms.RadioButton lastFrequencyRadioButton;
        private System.Windows.Forms.TextBox lastFrequencyTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
