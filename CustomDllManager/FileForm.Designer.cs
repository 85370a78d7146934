namespace CustomDllManager
{
    partial class FileForm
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
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.xmlLabel = new System.Windows.Forms.Label();
            this.xmlTextBox = new System.Windows.Forms.TextBox();
            this.xmlBrowseButton = new System.Windows.Forms.Button();
            this.guiLabel = new System.Windows.Forms.Label();
            this.guiTextBox = new System.Windows.Forms.TextBox();
            this.guiBrowseButton = new System.Windows.Forms.Button();
            this.dllLabel = new System.Windows.Forms.Label();
            this.dllTextBox = new System.Windows.Forms.TextBox();
            this.dllBrowseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(75, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Module name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(150, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(200, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // xmlLabel
            // 
            this.xmlLabel.AutoSize = true;
            this.xmlLabel.Location = new System.Drawing.Point(12, 44);
            this.xmlLabel.Name = "xmlLabel";
            this.xmlLabel.Size = new System.Drawing.Size(97, 13);
            this.xmlLabel.TabIndex = 2;
            this.xmlLabel.Text = "Configuration XML:";
            // 
            // xmlTextBox
            // 
            this.xmlTextBox.Location = new System.Drawing.Point(150, 41);
            this.xmlTextBox.Name = "xmlTextBox";
            this.xmlTextBox.Size = new System.Drawing.Size(380, 20);
            this.xmlTextBox.TabIndex = 3;
            // 
            // xmlBrowseButton
            // 
            this.xmlBrowseButton.Location = new System.Drawing.Point(536, 39);
            this.xmlBrowseButton.Name = "xmlBrowseButton";
            this.xmlBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.xmlBrowseButton.TabIndex = 4;
            this.xmlBrowseButton.Text = "Browse...";
            this.xmlBrowseButton.UseVisualStyleBackColor = true;
            this.xmlBrowseButton.Click += new System.EventHandler(this.xmlBrowseButton_Click);
            // 
            // guiLabel
            // 
            this.guiLabel.AutoSize = true;
            this.guiLabel.Location = new System.Drawing.Point(12, 73);
            this.guiLabel.Name = "guiLabel";
            this.guiLabel.Size = new System.Drawing.Size(108, 13);
            this.guiLabel.TabIndex = 5;
            this.guiLabel.Text = "GUI Definitions DLL:";
            // 
            // guiTextBox
            // 
            this.guiTextBox.Location = new System.Drawing.Point(150, 70);
            this.guiTextBox.Name = "guiTextBox";
            this.guiTextBox.Size = new System.Drawing.Size(380, 20);
            this.guiTextBox.TabIndex = 6;
            // 
            // guiBrowseButton
            // 
            this.guiBrowseButton.Location = new System.Drawing.Point(536, 68);
            this.guiBrowseButton.Name = "guiBrowseButton";
            this.guiBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.guiBrowseButton.TabIndex = 7;
            this.guiBrowseButton.Text = "Browse...";
            this.guiBrowseButton.UseVisualStyleBackColor = true;
            this.guiBrowseButton.Click += new System.EventHandler(this.guiBrowseButton_Click);
            // 
            // dllLabel
            // 
            this.dllLabel.AutoSize = true;
            this.dllLabel.Location = new System.Drawing.Point(12, 102);
            this.dllLabel.Name = "dllLabel";
            this.dllLabel.Size = new System.Drawing.Size(132, 13);
            this.dllLabel.TabIndex = 8;
            this.dllLabel.Text = "Custom Measurement DLL:";
            // 
            // dllTextBox
            // 
            this.dllTextBox.Location = new System.Drawing.Point(150, 99);
            this.dllTextBox.Name = "dllTextBox";
            this.dllTextBox.Size = new System.Drawing.Size(380, 20);
            this.dllTextBox.TabIndex = 9;
            // 
            // dllBrowseButton
            // 
            this.dllBrowseButton.Location = new System.Drawing.Point(536, 97);
            this.dllBrowseButton.Name = "dllBrowseButton";
            this.dllBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.dllBrowseButton.TabIndex = 10;
            this.dllBrowseButton.Text = "Browse...";
            this.dllBrowseButton.UseVisualStyleBackColor = true;
            this.dllBrowseButton.Click += new System.EventHandler(this.dllBrowseButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(455, 136);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 11;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(536, 136);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // FileForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(623, 171);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dllBrowseButton);
            this.Controls.Add(this.dllTextBox);
            this.Controls.Add(this.dllLabel);
            this.Controls.Add(this.guiBrowseButton);
            this.Controls.Add(this.guiTextBox);
            this.Controls.Add(this.guiLabel);
            this.Controls.Add(this.xmlBrowseButton);
            this.Controls.Add(this.xmlTextBox);
            this.Controls.Add(this.xmlLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Module";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label xmlLabel;
        private System.Windows.Forms.TextBox xmlTextBox;
        private System.Windows.Forms.Button xmlBrowseButton;
        private System.Windows.Forms.Label guiLabel;
        private System.Windows.Forms.TextBox guiTextBox;
        private System.Windows.Forms.Button guiBrowseButton;
        private System.Windows.Forms.Label dllLabel;
        private System.Windows.Forms.TextBox dllTextBox;
        private System.Windows.Forms.Button dllBrowseButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
