/*
 * Shows a fixed-size modal dialog where the user picks the source modulation type and direction to
 * copy loss template data from, and whether to append to the existing frequency list. The
 * constructor builds the controls, names the destination in the heading label, fills each
 * drop-down with every value of its enum and selects the first. OK and Cancel close the dialog
 * with their result, and the caller then reads the three properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    public class CopyLossTemplateForm : Form
    {
        private IContainer components = null;
        private System.Windows.Forms.Label copyDataLabel;
        private System.Windows.Forms.ComboBox directionComboBox;
        private System.Windows.Forms.ComboBox standardComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox appendCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            copyDataLabel = new Label();
            directionComboBox = new ComboBox();
            standardComboBox = new ComboBox();
            label2 = new Label();
            label3 = new Label();
            cancelButton = new Button();
            okButton = new Button();
            appendCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // copyDataLabel
            // 
            copyDataLabel.AutoSize = true;
            copyDataLabel.Location = new Point(12, 9);
            copyDataLabel.Name = "copyDataLabel";
            copyDataLabel.Size = new Size(124, 13);
            copyDataLabel.TabIndex = 0;
            copyDataLabel.Text = "Copy template data from:";
            // 
            // directionComboBox
            // 
            directionComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            directionComboBox.FormattingEnabled = true;
            directionComboBox.Location = new Point(155, 56);
            directionComboBox.Name = "directionComboBox";
            directionComboBox.Size = new Size(203, 21);
            directionComboBox.TabIndex = 4;
            // 
            // standardComboBox
            // 
            standardComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            standardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            standardComboBox.FormattingEnabled = true;
            standardComboBox.Location = new Point(154, 29);
            standardComboBox.Name = "standardComboBox";
            standardComboBox.Size = new Size(203, 21);
            standardComboBox.TabIndex = 2;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(27, 59);
            label2.Name = "label2";
            label2.Size = new Size(49, 13);
            label2.TabIndex = 3;
            label2.Text = "Direction";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(27, 32);
            label3.Name = "label3";
            label3.Size = new Size(86, 13);
            label3.TabIndex = 1;
            label3.Text = "Modulation Type";
            // 
            // cancelButton
            // 
            cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom)));
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(187, 115);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom)));
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(106, 115);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // appendCheckBox
            // 
            appendCheckBox.AutoSize = true;
            appendCheckBox.Checked = true;
            appendCheckBox.CheckState = CheckState.Checked;
            appendCheckBox.Location = new Point(30, 87);
            appendCheckBox.Name = "appendCheckBox";
            appendCheckBox.Size = new Size(178, 17);
            appendCheckBox.TabIndex = 7;
            appendCheckBox.Text = "Append to existing frequency list";
            appendCheckBox.UseVisualStyleBackColor = true;
            // 
            // CopyLossTemplateForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(369, 150);
            Controls.Add(appendCheckBox);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(directionComboBox);
            Controls.Add(standardComboBox);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(copyDataLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new Size(375, 178);
            MinimizeBox = false;
            MinimumSize = new Size(375, 178);
            Name = "CopyLossTemplateForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Copy Loss Template Data ";
            ResumeLayout(false);
            PerformLayout();

        }

        public CopyLossTemplateForm(DccCalModulationType destModulationType, DccCalDirection destDirection)
        {
            InitializeComponent();
            // This overwrites the designer's heading text, so it must run after
            // InitializeComponent.
            copyDataLabel.Text = string.Format("Copy template data for {0}, {1} from:", destModulationType, destDirection);
            foreach (DccCalModulationType standard in Enum.GetValues(typeof(DccCalModulationType)))
            {
                standardComboBox.Items.Add(standard);
            }
            // Selecting index 0 gives the list a selection before the dialog opens, and the count
            // check skips an enum with no values.
            if (standardComboBox.Items.Count > 0)
            {
                standardComboBox.SelectedIndex = 0;
            }
            foreach (DccCalDirection direction in Enum.GetValues(typeof(DccCalDirection)))
            {
                directionComboBox.Items.Add(direction);
            }
            if (directionComboBox.Items.Count > 0)
            {
                directionComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each getter casts the selected item straight back to the enum value that the constructor
        /// added.
        /// </summary>
        public DccCalModulationType ModulationType { get { return (DccCalModulationType)standardComboBox.SelectedItem; } }
        public DccCalDirection Direction { get { return (DccCalDirection)directionComboBox.SelectedItem; } }
        public bool Append { get { return appendCheckBox.Checked; } }
    }
}
