namespace Fenmenia.PXI.Maestro.UI
{
    partial class CopyFromConfigForm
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
            this.configurationsListBox = new System.Windows.Forms.ListBox();
            this.newNameCheckBox = new System.Windows.Forms.CheckBox();
            this.newNameTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // configurationsListBox
            // 
            this.configurationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configurationsListBox.FormattingEnabled = true;
            this.configurationsListBox.Location = new System.Drawing.Point(12, 12);
            this.configurationsListBox.Name = "configurationsListBox";
            this.configurationsListBox.Size = new System.Drawing.Size(335, 147);
            this.configurationsListBox.TabIndex = 0;
            this.configurationsListBox.SelectedIndexChanged += new System.EventHandler(this.configurationsListBox_SelectedIndexChanged);
            // 
            // newNameCheckBox
            // 
            this.newNameCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newNameCheckBox.AutoSize = true;
            this.newNameCheckBox.Location = new System.Drawing.Point(12, 170);
            this.newNameCheckBox.Name = "newNameCheckBox";
            this.newNameCheckBox.Size = new System.Drawing.Size(106, 17);
            this.newNameCheckBox.TabIndex = 1;
            this.newNameCheckBox.Text = "Copy with name:";
            this.newNameCheckBox.CheckedChanged += new System.EventHandler(this.newNameCheckBox_CheckedChanged);
            // 
            // newNameTextBox
            // 
            this.newNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newNameTextBox.Location = new System.Drawing.Point(124, 168);
            this.newNameTextBox.Name = "newNameTextBox";
            this.newNameTextBox.Size = new System.Drawing.Size(223, 20);
            this.newNameTextBox.TabIndex = 2;
            this.newNameTextBox.TextChanged += new System.EventHandler(this.newNameTextBox_TextChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(101, 200);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(182, 200);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // CopyFromConfigForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(359, 232);
            this.Controls.Add(this.configurationsListBox);
            this.Controls.Add(this.newNameCheckBox);
            this.Controls.Add(this.newNameTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(375, 266);
            this.Name = "CopyFromConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox configurationsListBox;
        private System.Windows.Forms.CheckBox newNameCheckBox;
        private System.Windows.Forms.TextBox newNameTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
