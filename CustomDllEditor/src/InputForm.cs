/*
 * Shows a modal prompt for one line of text. The static Show creates the form, sets the title,
 * prompt and initial text, and shows it. It copies the text back through the ref parameter only on
 * OK. The using block disposes the form on every path, after the text has been read.
 */
using System.Windows.Forms;

namespace CustomDllEditor
{
	/// <summary>
	/// Small dialog asking for one line of text, such as the name of a new enumeration, setting or
	/// result.
	/// </summary>
	public class InputForm : Form
	{
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.TextBox valueTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Shows the dialog with value as the initial text. On OK, value receives the text entered;
		/// on Cancel it is left unchanged.
		/// </summary>
		public static DialogResult Show(string prompt, string title, ref string value)
		{
			using (InputForm form = new InputForm())
			{
				form.Text = title;
				form.promptLabel.Text = prompt;
				form.valueTextBox.Text = value;
				// Both buttons carry a DialogResult, so either click, or Enter or Escape, ends
				// ShowDialog with that result.
				DialogResult result = form.ShowDialog();
				if (DialogResult.OK == result)
				{
					value = form.valueTextBox.Text;
				}
				return result;
			}
		}

		public InputForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialise the Windows Form Designer
		/// </summary>
		private void InitializeComponent()
		{
			this.promptLabel = new System.Windows.Forms.Label();
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.AutoSize = true;
			this.promptLabel.Location = new System.Drawing.Point(12, 9);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(60, 13);
			this.promptLabel.TabIndex = 0;
			this.promptLabel.Text = "Enter name";
			// 
			// valueTextBox
			// 
			this.valueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.valueTextBox.Location = new System.Drawing.Point(12, 28);
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new System.Drawing.Size(270, 20);
			this.valueTextBox.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(126, 58);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(207, 58);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// InputForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(294, 93);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.valueTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
