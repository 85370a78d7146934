namespace Fenmenia.PXI.Maestro.UI
{
    partial class ProductionDUTControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusPanel = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listView1 = new ResultListView();
            this.testColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.resultColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.statusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.titleGroupBox = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.yieldLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dutsFailedLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dutsPassedLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dutsTestedLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.serialNumberPanel = new System.Windows.Forms.Panel();
            this.serialNumberTextBox = new System.Windows.Forms.TextBox();
            this.pingPongModePanel = new System.Windows.Forms.Panel();
            this.pingPongButtonsPanel = new System.Windows.Forms.Panel();
            this.abortButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.statusPanel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.serialNumberPanel.SuspendLayout();
            this.pingPongModePanel.SuspendLayout();
            this.pingPongButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusPanel
            // 
            this.statusPanel.Controls.Add(this.textBox1);
            this.statusPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusPanel.Location = new System.Drawing.Point(3, 76);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(315, 50);
            this.statusPanel.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ShortcutsEnabled = false;
            this.textBox1.Size = new System.Drawing.Size(315, 49);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "Testing...";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.testColumnHeader,
            this.resultColumnHeader,
            this.statusColumnHeader});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(3, 162);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowItemToolTips = true;
            this.listView1.Size = new System.Drawing.Size(315, 272);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // testColumnHeader
            // 
            this.testColumnHeader.Text = "Test";
            this.testColumnHeader.Width = 124;
            // 
            // resultColumnHeader
            // 
            this.resultColumnHeader.Text = "Result";
            this.resultColumnHeader.Width = 129;
            // 
            // statusColumnHeader
            // 
            this.statusColumnHeader.Text = "Status";
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Controls.Add(this.listView1);
            this.titleGroupBox.Controls.Add(this.panel1);
            this.titleGroupBox.Controls.Add(this.serialNumberPanel);
            this.titleGroupBox.Controls.Add(this.statusPanel);
            this.titleGroupBox.Controls.Add(this.pingPongModePanel);
            this.titleGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleGroupBox.Location = new System.Drawing.Point(0, 0);
            this.titleGroupBox.Name = "titleGroupBox";
            this.titleGroupBox.Size = new System.Drawing.Size(321, 477);
            this.titleGroupBox.TabIndex = 4;
            this.titleGroupBox.TabStop = false;
            this.titleGroupBox.Text = "DUT";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.yieldLabel);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.dutsFailedLabel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.dutsPassedLabel);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.dutsTestedLabel);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 434);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(315, 40);
            this.panel1.TabIndex = 4;
            // 
            // yieldLabel
            // 
            this.yieldLabel.AutoSize = true;
            this.yieldLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yieldLabel.Location = new System.Drawing.Point(50, 27);
            this.yieldLabel.Name = "yieldLabel";
            this.yieldLabel.Size = new System.Drawing.Size(79, 13);
            this.yieldLabel.TabIndex = 23;
            this.yieldLabel.Text = "                  ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 27);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(33, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "Yield:";
            // 
            // dutsFailedLabel
            // 
            this.dutsFailedLabel.AutoSize = true;
            this.dutsFailedLabel.Location = new System.Drawing.Point(241, 6);
            this.dutsFailedLabel.Name = "dutsFailedLabel";
            this.dutsFailedLabel.Size = new System.Drawing.Size(61, 13);
            this.dutsFailedLabel.TabIndex = 21;
            this.dutsFailedLabel.Text = "                  ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(199, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Failed:";
            // 
            // dutsPassedLabel
            // 
            this.dutsPassedLabel.AutoSize = true;
            this.dutsPassedLabel.Location = new System.Drawing.Point(142, 6);
            this.dutsPassedLabel.Name = "dutsPassedLabel";
            this.dutsPassedLabel.Size = new System.Drawing.Size(52, 13);
            this.dutsPassedLabel.TabIndex = 19;
            this.dutsPassedLabel.Text = "               ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(93, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Passed:";
            // 
            // dutsTestedLabel
            // 
            this.dutsTestedLabel.AutoSize = true;
            this.dutsTestedLabel.Location = new System.Drawing.Point(50, 6);
            this.dutsTestedLabel.Name = "dutsTestedLabel";
            this.dutsTestedLabel.Size = new System.Drawing.Size(37, 13);
            this.dutsTestedLabel.TabIndex = 17;
            this.dutsTestedLabel.Text = "          ";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "Tested:";
            // 
            // serialNumberPanel
            // 
            this.serialNumberPanel.Controls.Add(this.serialNumberTextBox);
            this.serialNumberPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.serialNumberPanel.Location = new System.Drawing.Point(3, 126);
            this.serialNumberPanel.Name = "serialNumberPanel";
            this.serialNumberPanel.Size = new System.Drawing.Size(315, 36);
            this.serialNumberPanel.TabIndex = 6;
            // 
            // serialNumberTextBox
            // 
            this.serialNumberTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serialNumberTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serialNumberTextBox.Location = new System.Drawing.Point(0, 0);
            this.serialNumberTextBox.Name = "serialNumberTextBox";
            this.serialNumberTextBox.ReadOnly = true;
            this.serialNumberTextBox.ShortcutsEnabled = false;
            this.serialNumberTextBox.Size = new System.Drawing.Size(315, 35);
            this.serialNumberTextBox.TabIndex = 0;
            this.serialNumberTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.serialNumberTextBox.TextChanged += new System.EventHandler(this.serialNumberTextBox_TextChanged);
            // 
            // pingPongModePanel
            // 
            this.pingPongModePanel.Controls.Add(this.pingPongButtonsPanel);
            this.pingPongModePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pingPongModePanel.Location = new System.Drawing.Point(3, 16);
            this.pingPongModePanel.Name = "pingPongModePanel";
            this.pingPongModePanel.Size = new System.Drawing.Size(315, 60);
            this.pingPongModePanel.TabIndex = 5;
            this.pingPongModePanel.SizeChanged += new System.EventHandler(this.pingPongModePanel_SizeChanged);
            // 
            // pingPongButtonsPanel
            // 
            this.pingPongButtonsPanel.Controls.Add(this.abortButton);
            this.pingPongButtonsPanel.Controls.Add(this.startButton);
            this.pingPongButtonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pingPongButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.pingPongButtonsPanel.Name = "pingPongButtonsPanel";
            this.pingPongButtonsPanel.Size = new System.Drawing.Size(315, 60);
            this.pingPongButtonsPanel.TabIndex = 6;
            // 
            // abortButton
            // 
            this.abortButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.abortButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.abortButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.abortButton.Location = new System.Drawing.Point(183, 0);
            this.abortButton.Name = "abortButton";
            this.abortButton.Size = new System.Drawing.Size(132, 60);
            this.abortButton.TabIndex = 6;
            this.abortButton.Text = "Abort Group";
            this.abortButton.UseVisualStyleBackColor = false;
            this.abortButton.MouseLeave += new System.EventHandler(this.startStopButton_MouseLeave);
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            this.abortButton.MouseEnter += new System.EventHandler(this.startStopButton_MouseEnter);
            // 
            // startButton
            // 
            this.startButton.BackColor = System.Drawing.Color.CornflowerBlue;
            this.startButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.startButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.startButton.Location = new System.Drawing.Point(0, 0);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(135, 60);
            this.startButton.TabIndex = 5;
            this.startButton.Text = "Start Group";
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.MouseLeave += new System.EventHandler(this.startStopButton_MouseLeave);
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            this.startButton.MouseEnter += new System.EventHandler(this.startStopButton_MouseEnter);
            // 
            // ProductionDUTControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titleGroupBox);
            this.Name = "ProductionDUTControl";
            this.Size = new System.Drawing.Size(321, 477);
            this.Resize += new System.EventHandler(this.ProductionDUTControl_Resize);
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            this.titleGroupBox.ResumeLayout(false);
            this.titleGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.serialNumberPanel.ResumeLayout(false);
            this.serialNumberPanel.PerformLayout();
            this.pingPongModePanel.ResumeLayout(false);
            this.pingPongButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.TextBox textBox1;
        private ResultListView listView1;
        private System.Windows.Forms.ColumnHeader testColumnHeader;
        private System.Windows.Forms.ColumnHeader resultColumnHeader;
        private System.Windows.Forms.ColumnHeader statusColumnHeader;
        private System.Windows.Forms.GroupBox titleGroupBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label yieldLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label dutsFailedLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label dutsPassedLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label dutsTestedLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel pingPongModePanel;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button abortButton;
        private System.Windows.Forms.Panel pingPongButtonsPanel;
        private System.Windows.Forms.Panel serialNumberPanel;
        private System.Windows.Forms.TextBox serialNumberTextBox;
    }
}
