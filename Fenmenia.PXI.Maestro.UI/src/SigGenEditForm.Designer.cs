namespace Fenmenia.PXI.Maestro.UI
{
    partial class SigGenEditForm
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
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.loTextBox = new System.Windows.Forms.TextBox();
            this.loLabel = new System.Windows.Forms.Label();
            this.rfTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.frequencyStandardComboBox = new System.Windows.Forms.ComboBox();
            this.terminateLabel = new System.Windows.Forms.Label();
            this.terminateCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.arbTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.sigGenModelComboBox = new System.Windows.Forms.ComboBox();
            this.arbLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(182, 164);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(101, 164);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // loTextBox
            // 
            this.loTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loTextBox.Location = new System.Drawing.Point(121, 34);
            this.loTextBox.Name = "loTextBox";
            this.loTextBox.Size = new System.Drawing.Size(226, 20);
            this.loTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.loTextBox, "Defines the PXI resource string of the LO module (301x)");
            this.loTextBox.TextChanged += new System.EventHandler(this.loTextBox_TextChanged);
            // 
            // loLabel
            // 
            this.loLabel.AutoSize = true;
            this.loLabel.Location = new System.Drawing.Point(12, 38);
            this.loLabel.Name = "loLabel";
            this.loLabel.Size = new System.Drawing.Size(21, 13);
            this.loLabel.TabIndex = 2;
            this.loLabel.Text = "LO";
            // 
            // rfTextBox
            // 
            this.rfTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rfTextBox.Location = new System.Drawing.Point(121, 60);
            this.rfTextBox.Name = "rfTextBox";
            this.rfTextBox.Size = new System.Drawing.Size(226, 20);
            this.rfTextBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.rfTextBox, "Defines the PXI resource string of the RF module (302x or 303x)");
            this.rfTextBox.TextChanged += new System.EventHandler(this.rfTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "RF";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Frequency Standard";
            // 
            // frequencyStandardComboBox
            // 
            this.frequencyStandardComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyStandardComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.frequencyStandardComboBox.FormattingEnabled = true;
            this.frequencyStandardComboBox.Location = new System.Drawing.Point(121, 112);
            this.frequencyStandardComboBox.Name = "frequencyStandardComboBox";
            this.frequencyStandardComboBox.Size = new System.Drawing.Size(226, 21);
            this.frequencyStandardComboBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.frequencyStandardComboBox, "Defines whether the component uses an internal or external frequency standard.");
            // 
            // terminateLabel
            // 
            this.terminateLabel.AutoSize = true;
            this.terminateLabel.Location = new System.Drawing.Point(61, 144);
            this.terminateLabel.Name = "terminateLabel";
            this.terminateLabel.Size = new System.Drawing.Size(54, 13);
            this.terminateLabel.TabIndex = 10;
            this.terminateLabel.Text = "Terminate";
            // 
            // terminateCheckBox
            // 
            this.terminateCheckBox.AutoSize = true;
            this.terminateCheckBox.Location = new System.Drawing.Point(121, 143);
            this.terminateCheckBox.Name = "terminateCheckBox";
            this.terminateCheckBox.Size = new System.Drawing.Size(15, 14);
            this.terminateCheckBox.TabIndex = 11;
            this.toolTip1.SetToolTip(this.terminateCheckBox, "Defines whether the frequency standard termination should be enabled.");
            this.terminateCheckBox.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // arbTextBox
            // 
            this.arbTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.arbTextBox.Location = new System.Drawing.Point(121, 85);
            this.arbTextBox.Name = "arbTextBox";
            this.arbTextBox.Size = new System.Drawing.Size(226, 20);
            this.arbTextBox.TabIndex = 7;
            this.toolTip1.SetToolTip(this.arbTextBox, "Defines the PXI resource string of the RF module (302x or 303x)");
            this.arbTextBox.TextChanged += new System.EventHandler(this.arbTextBox_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Model";
            // 
            // sigGenModelComboBox
            // 
            this.sigGenModelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenModelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sigGenModelComboBox.FormattingEnabled = true;
            this.sigGenModelComboBox.Location = new System.Drawing.Point(121, 7);
            this.sigGenModelComboBox.Name = "sigGenModelComboBox";
            this.sigGenModelComboBox.Size = new System.Drawing.Size(226, 21);
            this.sigGenModelComboBox.TabIndex = 1;
            this.sigGenModelComboBox.SelectedIndexChanged += new System.EventHandler(this.sigGenComboBox_SelectedIndexChanged);
            // 
            // arbLabel
            // 
            this.arbLabel.AutoSize = true;
            this.arbLabel.Location = new System.Drawing.Point(12, 89);
            this.arbLabel.Name = "arbLabel";
            this.arbLabel.Size = new System.Drawing.Size(29, 13);
            this.arbLabel.TabIndex = 6;
            this.arbLabel.Text = "ARB";
            // 
            // SigGenEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(359, 196);
            this.Controls.Add(this.arbTextBox);
            this.Controls.Add(this.arbLabel);
            this.Controls.Add(this.terminateCheckBox);
            this.Controls.Add(this.terminateLabel);
            this.Controls.Add(this.sigGenModelComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.frequencyStandardComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.loTextBox);
            this.Controls.Add(this.loLabel);
            this.Controls.Add(this.rfTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(3000, 230);
            this.MinimumSize = new System.Drawing.Size(375, 230);
            this.Name = "SigGenEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Signal Generator Details";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox loTextBox;
        private System.Windows.Forms.Label loLabel;
        private System.Windows.Forms.TextBox rfTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox frequencyStandardComboBox;
        private System.Windows.Forms.Label terminateLabel;
        private System.Windows.Forms.CheckBox terminateCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox sigGenModelComboBox;
        private System.Windows.Forms.TextBox arbTextBox;
        private System.Windows.Forms.Label arbLabel;
    }
}
