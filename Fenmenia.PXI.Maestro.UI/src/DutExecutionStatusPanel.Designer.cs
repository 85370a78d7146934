namespace Fenmenia.PXI.Maestro.UI
{
    partial class DutExecutionStatusPanel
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
            this.dutIndexLabel = new System.Windows.Forms.Label();
            this.dutStatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dutIndexLabel
            // 
            this.dutIndexLabel.AutoSize = true;
            this.dutIndexLabel.Location = new System.Drawing.Point(3, 2);
            this.dutIndexLabel.Name = "dutIndexLabel";
            this.dutIndexLabel.Size = new System.Drawing.Size(46, 13);
            this.dutIndexLabel.TabIndex = 0;
            this.dutIndexLabel.Text = "DUT #0:";
            // 
            // dutStatusLabel
            // 
            this.dutStatusLabel.AutoSize = true;
            this.dutStatusLabel.Location = new System.Drawing.Point(60, 2);
            this.dutStatusLabel.Name = "dutStatusLabel";
            this.dutStatusLabel.Size = new System.Drawing.Size(0, 13);
            this.dutStatusLabel.TabIndex = 1;
            // 
            // DutExecutionStatusPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dutStatusLabel);
            this.Controls.Add(this.dutIndexLabel);
            this.Name = "DutExecutionStatusPanel";
            this.Size = new System.Drawing.Size(171, 17);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label dutIndexLabel;
        private System.Windows.Forms.Label dutStatusLabel;
    }
}
