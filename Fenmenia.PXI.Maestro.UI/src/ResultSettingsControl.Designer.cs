namespace Fenmenia.PXI.Maestro.UI
{
    partial class ResultSettingsControl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.columnsLabel = new System.Windows.Forms.Label();
            this.columnsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.groupByLabel = new System.Windows.Forms.Label();
            this.groupByComboBox = new System.Windows.Forms.ComboBox();
            this.resultSearchLabel = new System.Windows.Forms.Label();
            this.resultSearchComboBox = new System.Windows.Forms.ComboBox();
            this.maxResultSetsLabel = new System.Windows.Forms.Label();
            this.maxResultSetsTextBox = new System.Windows.Forms.TextBox();
            this.autoScrollResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.showOnlyFailedResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.clearResultsOnStartCheckBox = new System.Windows.Forms.CheckBox();
            this.retainFailedResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.suppressDetailsCheckBox = new System.Windows.Forms.CheckBox();
            this.combineRetryResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.ignoreAllResultsCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // columnsLabel
            // 
            this.columnsLabel.AutoSize = true;
            this.columnsLabel.Location = new System.Drawing.Point(3, 6);
            this.columnsLabel.Name = "columnsLabel";
            this.columnsLabel.Size = new System.Drawing.Size(147, 13);
            this.columnsLabel.TabIndex = 0;
            this.columnsLabel.Text = "Visible Columns (display order)";
            // 
            // columnsCheckedListBox
            // 
            this.columnsCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.columnsCheckedListBox.CheckOnClick = true;
            this.columnsCheckedListBox.FormattingEnabled = true;
            this.columnsCheckedListBox.Location = new System.Drawing.Point(3, 22);
            this.columnsCheckedListBox.Name = "columnsCheckedListBox";
            this.columnsCheckedListBox.Size = new System.Drawing.Size(150, 184);
            this.columnsCheckedListBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.columnsCheckedListBox, "Columns shown in the result view, in display order.");
            this.columnsCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.columnsCheckedListBox_SelectedIndexChanged);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.moveUpButton.Location = new System.Drawing.Point(3, 215);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(73, 23);
            this.moveUpButton.TabIndex = 2;
            this.moveUpButton.Text = "Move Up";
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.moveDownButton.Location = new System.Drawing.Point(80, 215);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(73, 23);
            this.moveDownButton.TabIndex = 3;
            this.moveDownButton.Text = "Move Down";
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // groupByLabel
            // 
            this.groupByLabel.AutoSize = true;
            this.groupByLabel.Location = new System.Drawing.Point(165, 6);
            this.groupByLabel.Name = "groupByLabel";
            this.groupByLabel.Size = new System.Drawing.Size(51, 13);
            this.groupByLabel.TabIndex = 4;
            this.groupByLabel.Text = "Group By";
            // 
            // groupByComboBox
            // 
            this.groupByComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupByComboBox.FormattingEnabled = true;
            this.groupByComboBox.Location = new System.Drawing.Point(290, 3);
            this.groupByComboBox.Name = "groupByComboBox";
            this.groupByComboBox.Size = new System.Drawing.Size(107, 21);
            this.groupByComboBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.groupByComboBox, "Defines how results are grouped in the result view.");
            // 
            // resultSearchLabel
            // 
            this.resultSearchLabel.AutoSize = true;
            this.resultSearchLabel.Location = new System.Drawing.Point(165, 33);
            this.resultSearchLabel.Name = "resultSearchLabel";
            this.resultSearchLabel.Size = new System.Drawing.Size(116, 13);
            this.resultSearchLabel.TabIndex = 6;
            this.resultSearchLabel.Text = "Locate on Double-Click";
            // 
            // resultSearchComboBox
            // 
            this.resultSearchComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultSearchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultSearchComboBox.FormattingEnabled = true;
            this.resultSearchComboBox.Items.AddRange(new object[] {
            "Nothing",
            "Test Group",
            "Test Point",
            "Measurement",
            "Result Type",
            "Result View"});
            this.resultSearchComboBox.Location = new System.Drawing.Point(290, 30);
            this.resultSearchComboBox.Name = "resultSearchComboBox";
            this.resultSearchComboBox.Size = new System.Drawing.Size(107, 21);
            this.resultSearchComboBox.TabIndex = 7;
            this.toolTip1.SetToolTip(this.resultSearchComboBox, "Defines which test plan element is selected in the editor when a result is double-clicked.");
            // 
            // maxResultSetsLabel
            // 
            this.maxResultSetsLabel.AutoSize = true;
            this.maxResultSetsLabel.Location = new System.Drawing.Point(165, 60);
            this.maxResultSetsLabel.Name = "maxResultSetsLabel";
            this.maxResultSetsLabel.Size = new System.Drawing.Size(109, 13);
            this.maxResultSetsLabel.TabIndex = 8;
            this.maxResultSetsLabel.Text = "Maximum Result Sets";
            // 
            // maxResultSetsTextBox
            // 
            this.maxResultSetsTextBox.Location = new System.Drawing.Point(290, 57);
            this.maxResultSetsTextBox.Name = "maxResultSetsTextBox";
            this.maxResultSetsTextBox.Size = new System.Drawing.Size(60, 20);
            this.maxResultSetsTextBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.maxResultSetsTextBox, "Defines how many result sets are kept in the result view; the oldest are removed first.");
            // 
            // autoScrollResultsCheckBox
            // 
            this.autoScrollResultsCheckBox.AutoSize = true;
            this.autoScrollResultsCheckBox.Location = new System.Drawing.Point(165, 86);
            this.autoScrollResultsCheckBox.Name = "autoScrollResultsCheckBox";
            this.autoScrollResultsCheckBox.Size = new System.Drawing.Size(134, 17);
            this.autoScrollResultsCheckBox.TabIndex = 10;
            this.autoScrollResultsCheckBox.Text = "Auto-scroll results";
            this.toolTip1.SetToolTip(this.autoScrollResultsCheckBox, "Defines whether the result view scrolls to each new result.");
            // 
            // showOnlyFailedResultsCheckBox
            // 
            this.showOnlyFailedResultsCheckBox.AutoSize = true;
            this.showOnlyFailedResultsCheckBox.Location = new System.Drawing.Point(165, 108);
            this.showOnlyFailedResultsCheckBox.Name = "showOnlyFailedResultsCheckBox";
            this.showOnlyFailedResultsCheckBox.Size = new System.Drawing.Size(164, 17);
            this.showOnlyFailedResultsCheckBox.TabIndex = 11;
            this.showOnlyFailedResultsCheckBox.Text = "Show only failed results";
            this.toolTip1.SetToolTip(this.showOnlyFailedResultsCheckBox, "Defines whether only results that failed their limits are shown.");
            // 
            // clearResultsOnStartCheckBox
            // 
            this.clearResultsOnStartCheckBox.AutoSize = true;
            this.clearResultsOnStartCheckBox.Location = new System.Drawing.Point(165, 130);
            this.clearResultsOnStartCheckBox.Name = "clearResultsOnStartCheckBox";
            this.clearResultsOnStartCheckBox.Size = new System.Drawing.Size(152, 17);
            this.clearResultsOnStartCheckBox.TabIndex = 12;
            this.clearResultsOnStartCheckBox.Text = "Clear results on start";
            this.toolTip1.SetToolTip(this.clearResultsOnStartCheckBox, "Defines whether the result view is cleared when an execution starts.");
            // 
            // retainFailedResultsCheckBox
            // 
            this.retainFailedResultsCheckBox.AutoSize = true;
            this.retainFailedResultsCheckBox.Location = new System.Drawing.Point(165, 152);
            this.retainFailedResultsCheckBox.Name = "retainFailedResultsCheckBox";
            this.retainFailedResultsCheckBox.Size = new System.Drawing.Size(170, 17);
            this.retainFailedResultsCheckBox.TabIndex = 13;
            this.retainFailedResultsCheckBox.Text = "Retain failed result sets";
            this.toolTip1.SetToolTip(this.retainFailedResultsCheckBox, "Defines whether passed result sets are removed before failed ones when the maximum is reached.");
            // 
            // suppressDetailsCheckBox
            // 
            this.suppressDetailsCheckBox.AutoSize = true;
            this.suppressDetailsCheckBox.Location = new System.Drawing.Point(165, 174);
            this.suppressDetailsCheckBox.Name = "suppressDetailsCheckBox";
            this.suppressDetailsCheckBox.Size = new System.Drawing.Size(158, 17);
            this.suppressDetailsCheckBox.TabIndex = 14;
            this.suppressDetailsCheckBox.Text = "Suppress result details";
            this.toolTip1.SetToolTip(this.suppressDetailsCheckBox, "Defines whether the detail rows are left out of the result view.");
            // 
            // combineRetryResultsCheckBox
            // 
            this.combineRetryResultsCheckBox.AutoSize = true;
            this.combineRetryResultsCheckBox.Location = new System.Drawing.Point(165, 196);
            this.combineRetryResultsCheckBox.Name = "combineRetryResultsCheckBox";
            this.combineRetryResultsCheckBox.Size = new System.Drawing.Size(146, 17);
            this.combineRetryResultsCheckBox.TabIndex = 15;
            this.combineRetryResultsCheckBox.Text = "Combine retry results";
            this.toolTip1.SetToolTip(this.combineRetryResultsCheckBox, "Defines whether a result set filter also shows the earlier retries of the filtered result set.");
            // 
            // ignoreAllResultsCheckBox
            // 
            this.ignoreAllResultsCheckBox.AutoSize = true;
            this.ignoreAllResultsCheckBox.Location = new System.Drawing.Point(165, 218);
            this.ignoreAllResultsCheckBox.Name = "ignoreAllResultsCheckBox";
            this.ignoreAllResultsCheckBox.Size = new System.Drawing.Size(128, 17);
            this.ignoreAllResultsCheckBox.TabIndex = 16;
            this.ignoreAllResultsCheckBox.Text = "Ignore all results";
            this.toolTip1.SetToolTip(this.ignoreAllResultsCheckBox, "Defines whether results are not recorded for display at all.");
            // 
            // ResultSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.columnsLabel);
            this.Controls.Add(this.columnsCheckedListBox);
            this.Controls.Add(this.moveUpButton);
            this.Controls.Add(this.moveDownButton);
            this.Controls.Add(this.groupByLabel);
            this.Controls.Add(this.groupByComboBox);
            this.Controls.Add(this.resultSearchLabel);
            this.Controls.Add(this.resultSearchComboBox);
            this.Controls.Add(this.maxResultSetsLabel);
            this.Controls.Add(this.maxResultSetsTextBox);
            this.Controls.Add(this.autoScrollResultsCheckBox);
            this.Controls.Add(this.showOnlyFailedResultsCheckBox);
            this.Controls.Add(this.clearResultsOnStartCheckBox);
            this.Controls.Add(this.retainFailedResultsCheckBox);
            this.Controls.Add(this.suppressDetailsCheckBox);
            this.Controls.Add(this.combineRetryResultsCheckBox);
            this.Controls.Add(this.ignoreAllResultsCheckBox);
            this.MinimumSize = new System.Drawing.Size(400, 249);
            this.Name = "ResultSettingsControl";
            this.Size = new System.Drawing.Size(400, 249);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label columnsLabel;
        private System.Windows.Forms.CheckedListBox columnsCheckedListBox;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Label groupByLabel;
        private System.Windows.Forms.ComboBox groupByComboBox;
        private System.Windows.Forms.Label resultSearchLabel;
        private System.Windows.Forms.ComboBox resultSearchComboBox;
        private System.Windows.Forms.Label maxResultSetsLabel;
        private System.Windows.Forms.TextBox maxResultSetsTextBox;
        private System.Windows.Forms.CheckBox autoScrollResultsCheckBox;
        private System.Windows.Forms.CheckBox showOnlyFailedResultsCheckBox;
        private System.Windows.Forms.CheckBox clearResultsOnStartCheckBox;
        private System.Windows.Forms.CheckBox retainFailedResultsCheckBox;
        private System.Windows.Forms.CheckBox suppressDetailsCheckBox;
        private System.Windows.Forms.CheckBox combineRetryResultsCheckBox;
        private System.Windows.Forms.CheckBox ignoreAllResultsCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
