namespace Fenmenia.PXI.Maestro.UI
{
    partial class ProductionExecutionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.splitContainerExecutionControl = new System.Windows.Forms.SplitContainer();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.startButton = new System.Windows.Forms.Button();
            this.abortButton = new System.Windows.Forms.Button();
            this.configurationGroupBox = new System.Windows.Forms.GroupBox();
            this.loopConfigurationPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.delayTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.loopCountTextBox = new System.Windows.Forms.TextBox();
            this.enableLoopCheckBox = new System.Windows.Forms.CheckBox();
            this.dutSelectorControl1 = new DutSelectorControl();
            this.cumulativeStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.yieldLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dutsFailedLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dutsPassedLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dutsTestedLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.executionStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.progressLabel = new System.Windows.Forms.Label();
            this.totalExecutionTimeLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.iterationLabel = new System.Windows.Forms.Label();
            this.recentDutsGroupBox = new System.Windows.Forms.GroupBox();
            this.productionDUTHistoryControl1 = new ProductionDUTHistoryControl();
            this.testPlanGroupBox = new System.Windows.Forms.GroupBox();
            this.testPlanLabel = new System.Windows.Forms.Label();
            this.productionDUTControl1 = new ProductionDUTControl();
            this.blinkTimer = new System.Windows.Forms.Timer(this.components);
            this.resultDisplayTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerTop.Panel1.SuspendLayout();
            this.splitContainerTop.Panel2.SuspendLayout();
            this.splitContainerTop.SuspendLayout();
            this.splitContainerExecutionControl.Panel1.SuspendLayout();
            this.splitContainerExecutionControl.Panel2.SuspendLayout();
            this.splitContainerExecutionControl.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.configurationGroupBox.SuspendLayout();
            this.loopConfigurationPanel.SuspendLayout();
            this.cumulativeStatusGroupBox.SuspendLayout();
            this.executionStatusGroupBox.SuspendLayout();
            this.recentDutsGroupBox.SuspendLayout();
            this.testPlanGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerTop);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.productionDUTControl1);
            this.splitContainerMain.Panel2.SizeChanged += new System.EventHandler(this.splitContainerMain_Panel2_SizeChanged);
            this.splitContainerMain.Size = new System.Drawing.Size(963, 578);
            this.splitContainerMain.SplitterDistance = 208;
            this.splitContainerMain.TabIndex = 0;
            // 
            // splitContainerTop
            // 
            this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTop.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTop.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTop.Name = "splitContainerTop";
            // 
            // splitContainerTop.Panel1
            // 
            this.splitContainerTop.Panel1.Controls.Add(this.splitContainerExecutionControl);
            // 
            // splitContainerTop.Panel2
            // 
            this.splitContainerTop.Panel2.Controls.Add(this.recentDutsGroupBox);
            this.splitContainerTop.Panel2.Controls.Add(this.testPlanGroupBox);
            this.splitContainerTop.Size = new System.Drawing.Size(963, 208);
            this.splitContainerTop.SplitterDistance = 700;
            this.splitContainerTop.TabIndex = 0;
            // 
            // splitContainerExecutionControl
            // 
            this.splitContainerExecutionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerExecutionControl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerExecutionControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerExecutionControl.Name = "splitContainerExecutionControl";
            // 
            // splitContainerExecutionControl.Panel1
            // 
            this.splitContainerExecutionControl.Panel1.Controls.Add(this.buttonPanel);
            this.splitContainerExecutionControl.Panel1.Controls.Add(this.configurationGroupBox);
            this.splitContainerExecutionControl.Panel1.SizeChanged += new System.EventHandler(this.splitContainerExecutionControl_Panel1_SizeChanged);
            // 
            // splitContainerExecutionControl.Panel2
            // 
            this.splitContainerExecutionControl.Panel2.Controls.Add(this.cumulativeStatusGroupBox);
            this.splitContainerExecutionControl.Panel2.Controls.Add(this.executionStatusGroupBox);
            this.splitContainerExecutionControl.Size = new System.Drawing.Size(700, 208);
            this.splitContainerExecutionControl.SplitterDistance = 279;
            this.splitContainerExecutionControl.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.startButton);
            this.buttonPanel.Controls.Add(this.abortButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(0, 125);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(279, 83);
            this.buttonPanel.TabIndex = 6;
            // 
            // startButton
            // 
            this.startButton.BackColor = System.Drawing.Color.LimeGreen;
            this.startButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.startButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.startButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.startButton.Location = new System.Drawing.Point(0, 0);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(135, 83);
            this.startButton.TabIndex = 3;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.MouseLeave += new System.EventHandler(this.startStopButton_MouseLeave);
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            this.startButton.MouseEnter += new System.EventHandler(this.startStopButton_MouseEnter);
            // 
            // abortButton
            // 
            this.abortButton.BackColor = System.Drawing.Color.FromArgb(200, 50, 50);
            this.abortButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.abortButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.abortButton.Location = new System.Drawing.Point(147, 0);
            this.abortButton.Name = "abortButton";
            this.abortButton.Size = new System.Drawing.Size(132, 83);
            this.abortButton.TabIndex = 4;
            this.abortButton.Text = "Abort";
            this.abortButton.UseVisualStyleBackColor = false;
            this.abortButton.MouseLeave += new System.EventHandler(this.startStopButton_MouseLeave);
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            this.abortButton.MouseEnter += new System.EventHandler(this.startStopButton_MouseEnter);
            // 
            // configurationGroupBox
            // 
            this.configurationGroupBox.Controls.Add(this.loopConfigurationPanel);
            this.configurationGroupBox.Controls.Add(this.dutSelectorControl1);
            this.configurationGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.configurationGroupBox.Location = new System.Drawing.Point(0, 0);
            this.configurationGroupBox.Name = "configurationGroupBox";
            this.configurationGroupBox.Size = new System.Drawing.Size(279, 125);
            this.configurationGroupBox.TabIndex = 5;
            this.configurationGroupBox.TabStop = false;
            this.configurationGroupBox.Text = "Configuration";
            // 
            // loopConfigurationPanel
            // 
            this.loopConfigurationPanel.AutoSize = true;
            this.loopConfigurationPanel.Controls.Add(this.label3);
            this.loopConfigurationPanel.Controls.Add(this.delayTextBox);
            this.loopConfigurationPanel.Controls.Add(this.label4);
            this.loopConfigurationPanel.Controls.Add(this.label2);
            this.loopConfigurationPanel.Controls.Add(this.loopCountTextBox);
            this.loopConfigurationPanel.Controls.Add(this.enableLoopCheckBox);
            this.loopConfigurationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.loopConfigurationPanel.Location = new System.Drawing.Point(3, 67);
            this.loopConfigurationPanel.Name = "loopConfigurationPanel";
            this.loopConfigurationPanel.Size = new System.Drawing.Size(273, 53);
            this.loopConfigurationPanel.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(118, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(148, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "seconds between executions.";
            // 
            // delayTextBox
            // 
            this.delayTextBox.Location = new System.Drawing.Point(59, 30);
            this.delayTextBox.Name = "delayTextBox";
            this.delayTextBox.Size = new System.Drawing.Size(53, 20);
            this.delayTextBox.TabIndex = 11;
            this.delayTextBox.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "    Wait";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(118, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "times.";
            // 
            // loopCountTextBox
            // 
            this.loopCountTextBox.Location = new System.Drawing.Point(59, 4);
            this.loopCountTextBox.Name = "loopCountTextBox";
            this.loopCountTextBox.Size = new System.Drawing.Size(53, 20);
            this.loopCountTextBox.TabIndex = 8;
            this.loopCountTextBox.Text = "1";
            // 
            // enableLoopCheckBox
            // 
            this.enableLoopCheckBox.AutoSize = true;
            this.enableLoopCheckBox.Location = new System.Drawing.Point(3, 6);
            this.enableLoopCheckBox.Name = "enableLoopCheckBox";
            this.enableLoopCheckBox.Size = new System.Drawing.Size(50, 17);
            this.enableLoopCheckBox.TabIndex = 1;
            this.enableLoopCheckBox.Text = "Loop";
            this.enableLoopCheckBox.UseVisualStyleBackColor = true;
            this.enableLoopCheckBox.CheckedChanged += new System.EventHandler(this.enableLoopCheckBox_CheckedChanged);
            // 
            // dutSelectorControl1
            // 
            this.dutSelectorControl1.AutoSize = true;
            this.dutSelectorControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dutSelectorControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dutSelectorControl1.Location = new System.Drawing.Point(3, 16);
            this.dutSelectorControl1.Name = "dutSelectorControl1";
            this.dutSelectorControl1.Size = new System.Drawing.Size(273, 51);
            this.dutSelectorControl1.TabIndex = 0;
            // 
            // cumulativeStatusGroupBox
            // 
            this.cumulativeStatusGroupBox.Controls.Add(this.resetButton);
            this.cumulativeStatusGroupBox.Controls.Add(this.yieldLabel);
            this.cumulativeStatusGroupBox.Controls.Add(this.label11);
            this.cumulativeStatusGroupBox.Controls.Add(this.dutsFailedLabel);
            this.cumulativeStatusGroupBox.Controls.Add(this.label1);
            this.cumulativeStatusGroupBox.Controls.Add(this.dutsPassedLabel);
            this.cumulativeStatusGroupBox.Controls.Add(this.label6);
            this.cumulativeStatusGroupBox.Controls.Add(this.dutsTestedLabel);
            this.cumulativeStatusGroupBox.Controls.Add(this.label9);
            this.cumulativeStatusGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.cumulativeStatusGroupBox.Location = new System.Drawing.Point(0, 125);
            this.cumulativeStatusGroupBox.Name = "cumulativeStatusGroupBox";
            this.cumulativeStatusGroupBox.Size = new System.Drawing.Size(417, 83);
            this.cumulativeStatusGroupBox.TabIndex = 15;
            this.cumulativeStatusGroupBox.TabStop = false;
            this.cumulativeStatusGroupBox.Text = "Cumulative Execution Status";
            // 
            // resetButton
            // 
            this.resetButton.Location = new System.Drawing.Point(296, 51);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 16;
            this.resetButton.Text = "Reset";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // yieldLabel
            // 
            this.yieldLabel.AutoSize = true;
            this.yieldLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.yieldLabel.Location = new System.Drawing.Point(127, 42);
            this.yieldLabel.Name = "yieldLabel";
            this.yieldLabel.Size = new System.Drawing.Size(137, 37);
            this.yieldLabel.TabIndex = 15;
            this.yieldLabel.Text = "            ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label11.Location = new System.Drawing.Point(8, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(54, 20);
            this.label11.TabIndex = 14;
            this.label11.Text = "Yield:";
            // 
            // dutsFailedLabel
            // 
            this.dutsFailedLabel.AutoSize = true;
            this.dutsFailedLabel.Location = new System.Drawing.Point(246, 23);
            this.dutsFailedLabel.Name = "dutsFailedLabel";
            this.dutsFailedLabel.Size = new System.Drawing.Size(61, 13);
            this.dutsFailedLabel.TabIndex = 13;
            this.dutsFailedLabel.Text = "                  ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(204, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Failed:";
            // 
            // dutsPassedLabel
            // 
            this.dutsPassedLabel.AutoSize = true;
            this.dutsPassedLabel.Location = new System.Drawing.Point(147, 23);
            this.dutsPassedLabel.Name = "dutsPassedLabel";
            this.dutsPassedLabel.Size = new System.Drawing.Size(52, 13);
            this.dutsPassedLabel.TabIndex = 11;
            this.dutsPassedLabel.Text = "               ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(98, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Passed:";
            // 
            // dutsTestedLabel
            // 
            this.dutsTestedLabel.AutoSize = true;
            this.dutsTestedLabel.Location = new System.Drawing.Point(55, 23);
            this.dutsTestedLabel.Name = "dutsTestedLabel";
            this.dutsTestedLabel.Size = new System.Drawing.Size(37, 13);
            this.dutsTestedLabel.TabIndex = 9;
            this.dutsTestedLabel.Text = "          ";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Tested:";
            // 
            // executionStatusGroupBox
            // 
            this.executionStatusGroupBox.Controls.Add(this.progressLabel);
            this.executionStatusGroupBox.Controls.Add(this.totalExecutionTimeLabel);
            this.executionStatusGroupBox.Controls.Add(this.progressBar);
            this.executionStatusGroupBox.Controls.Add(this.label5);
            this.executionStatusGroupBox.Controls.Add(this.label10);
            this.executionStatusGroupBox.Controls.Add(this.iterationLabel);
            this.executionStatusGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.executionStatusGroupBox.Location = new System.Drawing.Point(0, 0);
            this.executionStatusGroupBox.Name = "executionStatusGroupBox";
            this.executionStatusGroupBox.Size = new System.Drawing.Size(417, 125);
            this.executionStatusGroupBox.TabIndex = 17;
            this.executionStatusGroupBox.TabStop = false;
            this.executionStatusGroupBox.Text = "Execution Status";
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.progressLabel.Location = new System.Drawing.Point(8, 46);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(85, 20);
            this.progressLabel.TabIndex = 18;
            this.progressLabel.Text = "Progress:";
            // 
            // totalExecutionTimeLabel
            // 
            this.totalExecutionTimeLabel.AutoSize = true;
            this.totalExecutionTimeLabel.Location = new System.Drawing.Point(295, 20);
            this.totalExecutionTimeLabel.Name = "totalExecutionTimeLabel";
            this.totalExecutionTimeLabel.Size = new System.Drawing.Size(52, 13);
            this.totalExecutionTimeLabel.TabIndex = 5;
            this.totalExecutionTimeLabel.Text = "               ";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Location = new System.Drawing.Point(11, 77);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(403, 40);
            this.progressBar.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(165, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Last Execution Time:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "Loop:";
            // 
            // iterationLabel
            // 
            this.iterationLabel.AutoSize = true;
            this.iterationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.iterationLabel.Location = new System.Drawing.Point(55, 20);
            this.iterationLabel.Name = "iterationLabel";
            this.iterationLabel.Size = new System.Drawing.Size(47, 13);
            this.iterationLabel.TabIndex = 9;
            this.iterationLabel.Text = "          ";
            // 
            // recentDutsGroupBox
            // 
            this.recentDutsGroupBox.Controls.Add(this.productionDUTHistoryControl1);
            this.recentDutsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recentDutsGroupBox.Location = new System.Drawing.Point(0, 35);
            this.recentDutsGroupBox.Name = "recentDutsGroupBox";
            this.recentDutsGroupBox.Size = new System.Drawing.Size(259, 173);
            this.recentDutsGroupBox.TabIndex = 0;
            this.recentDutsGroupBox.TabStop = false;
            this.recentDutsGroupBox.Text = "Recent DUTs";
            // 
            // productionDUTHistoryControl1
            // 
            this.productionDUTHistoryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productionDUTHistoryControl1.Location = new System.Drawing.Point(3, 16);
            this.productionDUTHistoryControl1.Name = "productionDUTHistoryControl1";
            this.productionDUTHistoryControl1.Size = new System.Drawing.Size(253, 154);
            this.productionDUTHistoryControl1.TabIndex = 0;
            // 
            // testPlanGroupBox
            // 
            this.testPlanGroupBox.Controls.Add(this.testPlanLabel);
            this.testPlanGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.testPlanGroupBox.Location = new System.Drawing.Point(0, 0);
            this.testPlanGroupBox.Name = "testPlanGroupBox";
            this.testPlanGroupBox.Size = new System.Drawing.Size(259, 35);
            this.testPlanGroupBox.TabIndex = 1;
            this.testPlanGroupBox.TabStop = false;
            this.testPlanGroupBox.Text = "Test Plan";
            // 
            // testPlanLabel
            // 
            this.testPlanLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.testPlanLabel.AutoEllipsis = true;
            this.testPlanLabel.Location = new System.Drawing.Point(3, 16);
            this.testPlanLabel.Name = "testPlanLabel";
            this.testPlanLabel.Size = new System.Drawing.Size(250, 13);
            this.testPlanLabel.TabIndex = 0;
            this.testPlanLabel.Text = "...";
            this.testPlanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // productionDUTControl1
            // 
            this.productionDUTControl1.Location = new System.Drawing.Point(0, 0);
            this.productionDUTControl1.Name = "productionDUTControl1";
            this.productionDUTControl1.Size = new System.Drawing.Size(332, 346);
            this.productionDUTControl1.TabIndex = 1;
            // 
            // blinkTimer
            // 
            this.blinkTimer.Interval = 1000;
            this.blinkTimer.Tick += new System.EventHandler(this.blinkTimer_Tick);
            // 
            // resultDisplayTimer
            // 
            this.resultDisplayTimer.Interval = 750;
            this.resultDisplayTimer.Tick += new System.EventHandler(this.resultDisplayTimer_Tick);
            // 
            // ProductionExecutionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Name = "ProductionExecutionControl";
            this.Size = new System.Drawing.Size(963, 578);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerTop.Panel1.ResumeLayout(false);
            this.splitContainerTop.Panel2.ResumeLayout(false);
            this.splitContainerTop.ResumeLayout(false);
            this.splitContainerExecutionControl.Panel1.ResumeLayout(false);
            this.splitContainerExecutionControl.Panel2.ResumeLayout(false);
            this.splitContainerExecutionControl.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.configurationGroupBox.ResumeLayout(false);
            this.configurationGroupBox.PerformLayout();
            this.loopConfigurationPanel.ResumeLayout(false);
            this.loopConfigurationPanel.PerformLayout();
            this.cumulativeStatusGroupBox.ResumeLayout(false);
            this.cumulativeStatusGroupBox.PerformLayout();
            this.executionStatusGroupBox.ResumeLayout(false);
            this.executionStatusGroupBox.PerformLayout();
            this.recentDutsGroupBox.ResumeLayout(false);
            this.testPlanGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerTop;
        private System.Windows.Forms.SplitContainer splitContainerExecutionControl;
        private System.Windows.Forms.Panel loopConfigurationPanel;
        private System.Windows.Forms.CheckBox enableLoopCheckBox;
        private DutSelectorControl dutSelectorControl1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox delayTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox loopCountTextBox;
        private System.Windows.Forms.Button abortButton;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.GroupBox cumulativeStatusGroupBox;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Label yieldLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label dutsFailedLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label dutsPassedLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label dutsTestedLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label totalExecutionTimeLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label iterationLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox recentDutsGroupBox;
        private ProductionDUTHistoryControl productionDUTHistoryControl1;
        private ProductionDUTControl productionDUTControl1;
        private System.Windows.Forms.GroupBox configurationGroupBox;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.GroupBox executionStatusGroupBox;
        private System.Windows.Forms.Timer blinkTimer;
        private System.Windows.Forms.Timer resultDisplayTimer;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.GroupBox testPlanGroupBox;
        private System.Windows.Forms.Label testPlanLabel;
    }
}
