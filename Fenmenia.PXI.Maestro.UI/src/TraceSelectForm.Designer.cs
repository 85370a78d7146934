namespace Fenmenia.PXI.Maestro.UI
{
    partial class TraceSelectForm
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
            this.traceSelectControl1 = new Fenmenia.PXI.Maestro.UI.TraceSelectControl();
            this.SuspendLayout();
            // 
            // traceSelectControl1
            // 
            this.traceSelectControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.traceSelectControl1.Location = new System.Drawing.Point(0, 0);
            this.traceSelectControl1.Name = "traceSelectControl1";
            this.traceSelectControl1.Size = new System.Drawing.Size(277, 144);
            this.traceSelectControl1.TabIndex = 0;
            // 
            // TraceSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 144);
            this.Controls.Add(this.traceSelectControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TraceSelectForm";
            this.ShowInTaskbar = false;
            this.Text = "Trace Selector";
            this.ResumeLayout(false);

        }

        #endregion

        private TraceSelectControl traceSelectControl1;
    }
}
