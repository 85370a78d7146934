namespace Fenmenia.PXI.Maestro.UI
{
    partial class ResultWriterConfigurationEditForm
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
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
            this.toolTip1.SetToolTip(this.nameTextBox, "Defines the name of the Result Writer configuration.");
            this.nameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // dllPathLabel
            // 
            this.dllPathLabel.AutoSize = true;
            this.dllPathLabel.Location = new System.Drawing.Point(12, 37);
            this.dllPathLabel.Name = "dllPathLabel";
            this.dllPathLabel.Size = new System.Drawing.Size(47, 13);
            this.dllPathLabel.TabIndex = 2;
            this.dllPathLabel.Text = "Dll Path";
            // 
            // dllPathTextBox
            // 
            this.dllPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dllPathTextBox.Location = new System.Drawing.Point(121, 34);
            this.dllPathTextBox.Name = "dllPathTextBox";
            this.dllPathTextBox.Size = new System.Drawing.Size(195, 20);
            this.dllPathTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.dllPathTextBox, "Defines the Result Writer DLL.");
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
            this.toolTip1.SetToolTip(this.resourceStringTextBox, "Defines the resource string passed to the Result Writer.");
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(101, 92);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(182, 92);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            // 
            // ResultWriterConfigurationEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(359, 124);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.dllPathLabel);
            this.Controls.Add(this.dllPathTextBox);
            this.Controls.Add(this.dllBrowseButton);
            this.Controls.Add(this.resourceStringLabel);
            this.Controls.Add(this.resourceStringTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(3000, 158);
            this.MinimumSize = new System.Drawing.Size(375, 158);
            this.Name = "ResultWriterConfigurationEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Result Writer Configuration";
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
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
