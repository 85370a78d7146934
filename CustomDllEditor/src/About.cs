using System.Reflection;
using System.Windows.Forms;

namespace CustomDllEditor
{
	/// <summary>
	/// About box: product name, version, copyright and company of the editor, read from the
	/// assembly.
	/// </summary>
	public class About : Form
	{
		private System.Windows.Forms.Label productLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.Button okButton;

		public About()
		{
			// Creates the labels; it must run before the text below is set, or the labels are
			// still null.
			InitializeComponent();

			Assembly assembly = Assembly.GetExecutingAssembly();
			object[] copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			this.Text = "About " + Application.ProductName;
			productLabel.Text = Application.ProductName;
			versionLabel.Text = "Version " + Application.ProductVersion;
			copyrightLabel.Text = (0 < copyright.Length) ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : "";
			companyLabel.Text = Application.CompanyName;
		}

		/// <summary>
		/// Initialise the Windows Form Designer
		/// </summary>
		private void InitializeComponent()
		{
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.companyLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productLabel
			// 
			this.productLabel.AutoSize = true;
			this.productLabel.Location = new System.Drawing.Point(12, 12);
			this.productLabel.Name = "productLabel";
			this.productLabel.TabIndex = 0;
			// 
			// versionLabel
			// 
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(12, 34);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.TabIndex = 1;
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.AutoSize = true;
			this.copyrightLabel.Location = new System.Drawing.Point(12, 56);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.TabIndex = 2;
			// 
			// companyLabel
			// 
			this.companyLabel.AutoSize = true;
			this.companyLabel.Location = new System.Drawing.Point(12, 78);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(267, 104);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// About
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(354, 139);
			this.Controls.Add(this.productLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.companyLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
