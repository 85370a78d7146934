namespace Fenmenia.PXI.Maestro.UI
{
    partial class ExecutionLoopCount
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
            this.loopCountLabel = new System.Windows.Forms.Label();
            this.loopCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.delayLabel = new System.Windows.Forms.Label();
            this.delayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.clearAllResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.loopCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // loopCountLabel
            // 
            this.loopCountLabel.AutoSize = true;
            this.loopCountLabel.Location = new System.Drawing.Point(12, 14);
            this.loopCountLabel.Name = "loopCountLabel";
            this.loopCountLabel.Size = new System.Drawing.Size(62, 13);
            this.loopCountLabel.TabIndex = 0;
            this.loopCountLabel.Text = "Loop Count";
            // 
            // loopCountNumericUpDown
            // 
            this.loopCountNumericUpDown.Location = new System.Drawing.Point(121, 12);
            this.loopCountNumericUpDown.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.loopCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.loopCountNumericUpDown.Name = "loopCountNumericUpDown";
            this.loopCountNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.loopCountNumericUpDown.TabIndex = 1;
            this.loopCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // delayLabel
            // 
            this.delayLabel.AutoSize = true;
            this.delayLabel.Location = new System.Drawing.Point(12, 40);
            this.delayLabel.Name = "delayLabel";
            this.delayLabel.Size = new System.Drawing.Size(103, 13);
            this.delayLabel.TabIndex = 2;
            this.delayLabel.Text = "Delay Between (s)";
            // 
            // delayNumericUpDown
            // 
            this.delayNumericUpDown.DecimalPlaces = 1;
            this.delayNumericUpDown.Location = new System.Drawing.Point(121, 38);
            this.delayNumericUpDown.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.delayNumericUpDown.Name = "delayNumericUpDown";
            this.delayNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.delayNumericUpDown.TabIndex = 3;
            // 
            // clearAllResultsCheckBox
            // 
            this.clearAllResultsCheckBox.AutoSize = true;
            this.clearAllResultsCheckBox.Location = new System.Drawing.Point(15, 66);
            this.clearAllResultsCheckBox.Name = "clearAllResultsCheckBox";
            this.clearAllResultsCheckBox.Size = new System.Drawing.Size(101, 17);
            this.clearAllResultsCheckBox.TabIndex = 4;
            this.clearAllResultsCheckBox.Text = "Clear All Results";
            this.clearAllResultsCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(41, 96);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(122, 96);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ExecutionLoopCount
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(238, 131);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.clearAllResultsCheckBox);
            this.Controls.Add(this.delayNumericUpDown);
            this.Controls.Add(this.delayLabel);
            this.Controls.Add(this.loopCountNumericUpDown);
            this.Controls.Add(this.loopCountLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ExecutionLoopCount";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loop Test Plan";
            ((System.ComponentModel.ISupportInitialize)(this.loopCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label loopCountLabel;
        private System.Windows.Forms.NumericUpDown loopCountNumericUpDown;
        private System.Windows.Forms.Label delayLabel;
        private System.Windows.Forms.NumericUpDown delayNumericUpDown;
        private System.Windows.Forms.CheckBox clearAllResultsCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
