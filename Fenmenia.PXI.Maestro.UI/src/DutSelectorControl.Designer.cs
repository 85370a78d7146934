namespace Fenmenia.PXI.Maestro.UI
{
    partial class DutSelectorControl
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
            this.dutConfigurationSelectorControl1 = new Fenmenia.PXI.Maestro.UI.DutConfigurationSelectorControl();
            this.label1 = new System.Windows.Forms.Label();
            this.dut0SelectCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // dutConfigurationSelectorControl1
            // 
            this.dutConfigurationSelectorControl1.AutoSize = true;
            this.dutConfigurationSelectorControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dutConfigurationSelectorControl1.Location = new System.Drawing.Point(0, 0);
            this.dutConfigurationSelectorControl1.MinimumSize = new System.Drawing.Size(274, 31);
            this.dutConfigurationSelectorControl1.Name = "dutConfigurationSelectorControl1";
            this.dutConfigurationSelectorControl1.Size = new System.Drawing.Size(274, 31);
            this.dutConfigurationSelectorControl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "DUT(s):";
            // 
            // dut0SelectCheckBox
            // 
            this.dut0SelectCheckBox.AutoSize = true;
            this.dut0SelectCheckBox.Location = new System.Drawing.Point(105, 32);
            this.dut0SelectCheckBox.Name = "dut0SelectCheckBox";
            this.dut0SelectCheckBox.Size = new System.Drawing.Size(32, 17);
            this.dut0SelectCheckBox.TabIndex = 2;
            this.dut0SelectCheckBox.Text = "0";
            this.dut0SelectCheckBox.UseVisualStyleBackColor = true;
            this.dut0SelectCheckBox.CheckedChanged += new System.EventHandler(this.dutSelectCheckBox_CheckedChanged);
            // 
            // DutSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.dut0SelectCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dutConfigurationSelectorControl1);
            this.Name = "DutSelectorControl";
            this.Size = new System.Drawing.Size(274, 51);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DutConfigurationSelectorControl dutConfigurationSelectorControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox dut0SelectCheckBox;
    }
}
