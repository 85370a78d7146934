/*
 * Collects the settings for updating an existing loss-calibration file and then runs the update.
 * The inputs are a hardware configuration, existing and output file names, the DUT cable loss
 * (either fixed values or frequency/loss rows), and optional signal-generator and digitizer offset
 * CSV files. Every input change goes through EnableControls, which enables Start only when each
 * checked section has its input and switches each section's sub-controls on or off. Start parses
 * the loss values and reads the offset CSVs through LoadCsvFile. It then splits the DCC resource
 * string and calls LossCalibration.UpdateLossCalibration, whose progress callback writes to a
 * progress form. The hardware list is built once in the constructor and rebuilt when the form is
 * shown, keeping the current choice.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
	/// <summary>
	/// Summary description for LossCalibrationUpdateForm.
	/// </summary>
	///
	public class LossCalibrationUpdateForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container that owns toolTip1, which is created with it in InitializeComponent, so
		/// disposing the container in Dispose also releases the tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox hardwareComboBox;
		
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox existingFileTextBox;
		private System.Windows.Forms.TextBox outputFileTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label fixedCableLossdBLabel;
		private System.Windows.Forms.TextBox dutCableLossTextBox;
		private System.Windows.Forms.Button browseExistingFileButton;
		private System.Windows.Forms.Button browseOutputFileButton;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.OpenFileDialog browseExistingFileDialog;
		private System.Windows.Forms.SaveFileDialog browseOutputFileDialog;
        private System.Windows.Forms.RadioButton fixedCableLossRadioButton;
		private System.Windows.Forms.RadioButton variableCableLossRadioButton;
		private System.Windows.Forms.ListView lossListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button addLossButton;
        private System.Windows.Forms.Button removeLossButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label dutCableLossHelpLabel;
        private System.Windows.Forms.CheckBox extrapolateDutCableLossCheckBox;
        private System.Windows.Forms.CheckBox useLossAsOffsetCheckBox;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.OpenFileDialog importDutCableLossFileDialog;
        private System.Windows.Forms.GroupBox sigGenOffsetsGroupBox;
        private System.Windows.Forms.CheckBox updateSigGenOffsetsCheckBox;
        private System.Windows.Forms.CheckBox useSigGenOffsetAsOffsetCheckBox;
        private System.Windows.Forms.CheckBox extrapolateSigGenOffsetsCheckBox;
        private System.Windows.Forms.Label sigGenOffsetFileLabel;
        private System.Windows.Forms.TextBox sigGenOffsetFileTextBox;
        private System.Windows.Forms.Button browseSigGenOffsetFileButton;
        private System.Windows.Forms.GroupBox digitizerOffsetsGroupBox;
        private System.Windows.Forms.CheckBox extrapolateDigitizerOffsetsCheckBox;
        private System.Windows.Forms.Label digitizerOffsetFileLabel;
        private System.Windows.Forms.TextBox digitizerOffsetFileTextBox;
        private System.Windows.Forms.Button browseDigitizerOffsetFileButton;
        private System.Windows.Forms.CheckBox updateDigitizerOffsetsCheckBox;
        private System.Windows.Forms.CheckBox useDigitizerOffsetAsOffsetCheckBox;
        private System.Windows.Forms.CheckBox updateDutCableLossCheckBox;
        private OpenFileDialog browseSigGenOffsetsFileDialog;
        private OpenFileDialog browseDigitizerOffsetsFileDialog;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Source of the user's hardware configurations and of the execution settings whose
        /// configuration is preselected when nothing else matches; null is tolerated and simply
        /// skipped.
        /// </summary>
        private UserPreferences userPreferences;
		/// <summary>
		/// Source of the system hardware configurations, which are listed ahead of the user's; null
		/// is tolerated.
		/// </summary>
		private SystemConfiguration systemConfiguration;
        private Label label4;
        /// <summary>
        /// Created on the first Start and reused afterwards; it is shown for each calibration
        /// update and hidden when the update ends.
        /// </summary>
        private LossCalibrationProgressForm progressForm;

		/// <summary>
		/// Releases the designer container and, through it, the tooltip; child controls are
		/// disposed by the base Form along with its Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: hardware list and Data Files group at the top, then a tab control
		/// holding the cable-loss page and the system-offsets page, whose two group boxes sit in a
		/// two-row 50/50 table, and Start and Close at the bottom. Input controls are wired to
		/// handlers that end in EnableControls. Close carries DialogResult.Cancel and has no
		/// handler of its own. Several tooltip texts are loaded from the form's resources.
		/// </summary>
		void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LossCalibrationUpdateForm));
            this.hardwareComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.existingFileTextBox = new System.Windows.Forms.TextBox();
            this.outputFileTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fixedCableLossdBLabel = new System.Windows.Forms.Label();
            this.dutCableLossTextBox = new System.Windows.Forms.TextBox();
            this.browseExistingFileButton = new System.Windows.Forms.Button();
            this.browseOutputFileButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.browseExistingFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.browseOutputFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.fixedCableLossRadioButton = new System.Windows.Forms.RadioButton();
            this.variableCableLossRadioButton = new System.Windows.Forms.RadioButton();
            this.lossListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.addLossButton = new System.Windows.Forms.Button();
            this.removeLossButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.extrapolateDutCableLossCheckBox = new System.Windows.Forms.CheckBox();
            this.useLossAsOffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.importButton = new System.Windows.Forms.Button();
            this.useSigGenOffsetAsOffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.updateSigGenOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.sigGenOffsetFileTextBox = new System.Windows.Forms.TextBox();
            this.extrapolateSigGenOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.extrapolateDigitizerOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.digitizerOffsetFileTextBox = new System.Windows.Forms.TextBox();
            this.updateDigitizerOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.useDigitizerOffsetAsOffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.updateDutCableLossCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dutCableLossHelpLabel = new System.Windows.Forms.Label();
            this.importDutCableLossFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.sigGenOffsetsGroupBox = new System.Windows.Forms.GroupBox();
            this.sigGenOffsetFileLabel = new System.Windows.Forms.Label();
            this.browseSigGenOffsetFileButton = new System.Windows.Forms.Button();
            this.digitizerOffsetsGroupBox = new System.Windows.Forms.GroupBox();
            this.digitizerOffsetFileLabel = new System.Windows.Forms.Label();
            this.browseDigitizerOffsetFileButton = new System.Windows.Forms.Button();
            this.browseSigGenOffsetsFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.browseDigitizerOffsetsFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.sigGenOffsetsGroupBox.SuspendLayout();
            this.digitizerOffsetsGroupBox.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // hardwareComboBox
            // 
            this.hardwareComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hardwareComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hardwareComboBox.FormattingEnabled = true;
            this.hardwareComboBox.Location = new System.Drawing.Point(184, 10);
            this.hardwareComboBox.Name = "hardwareComboBox";
            this.hardwareComboBox.Size = new System.Drawing.Size(370, 21);
            this.hardwareComboBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.hardwareComboBox, "The hardware configuration defining the PXI modules in the rack to be calibrated." +
                    "");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Hardware Configuration";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Existing Loss Data File";
            // 
            // existingFileTextBox
            // 
            this.existingFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.existingFileTextBox.Location = new System.Drawing.Point(171, 19);
            this.existingFileTextBox.Name = "existingFileTextBox";
            this.existingFileTextBox.Size = new System.Drawing.Size(278, 20);
            this.existingFileTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.existingFileTextBox, "Defines the name of the file containing the existing loss data to be adjusted.");
            this.existingFileTextBox.TextChanged += new System.EventHandler(this.existingFileTextBox_TextChanged);
            // 
            // outputFileTextBox
            // 
            this.outputFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.outputFileTextBox.Location = new System.Drawing.Point(171, 45);
            this.outputFileTextBox.Name = "outputFileTextBox";
            this.outputFileTextBox.Size = new System.Drawing.Size(278, 20);
            this.outputFileTextBox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.outputFileTextBox, "The name of the output file in which the calibration data should be stored.");
            this.outputFileTextBox.TextChanged += new System.EventHandler(this.outputFileTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Output Loss Data File";
            // 
            // fixedCableLossdBLabel
            // 
            this.fixedCableLossdBLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fixedCableLossdBLabel.AutoSize = true;
            this.fixedCableLossdBLabel.Location = new System.Drawing.Point(456, 93);
            this.fixedCableLossdBLabel.Name = "fixedCableLossdBLabel";
            this.fixedCableLossdBLabel.Size = new System.Drawing.Size(20, 13);
            this.fixedCableLossdBLabel.TabIndex = 16;
            this.fixedCableLossdBLabel.Text = "dB";
            // 
            // dutCableLossTextBox
            // 
            this.dutCableLossTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutCableLossTextBox.Location = new System.Drawing.Point(171, 90);
            this.dutCableLossTextBox.Name = "dutCableLossTextBox";
            this.dutCableLossTextBox.Size = new System.Drawing.Size(264, 20);
            this.dutCableLossTextBox.TabIndex = 15;
            this.toolTip1.SetToolTip(this.dutCableLossTextBox, resources.GetString("dutCableLossTextBox.ToolTip"));
            this.dutCableLossTextBox.TextChanged += new System.EventHandler(this.dutCableLossTextBox_TextChanged);
            // 
            // browseExistingFileButton
            // 
            this.browseExistingFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseExistingFileButton.Location = new System.Drawing.Point(467, 17);
            this.browseExistingFileButton.Name = "browseExistingFileButton";
            this.browseExistingFileButton.Size = new System.Drawing.Size(75, 23);
            this.browseExistingFileButton.TabIndex = 4;
            this.browseExistingFileButton.Text = "Browse...";
            this.browseExistingFileButton.UseVisualStyleBackColor = true;
            this.browseExistingFileButton.Click += new System.EventHandler(this.browseExistingFileButton_Click);
            // 
            // browseOutputFileButton
            // 
            this.browseOutputFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseOutputFileButton.Location = new System.Drawing.Point(467, 43);
            this.browseOutputFileButton.Name = "browseOutputFileButton";
            this.browseOutputFileButton.Size = new System.Drawing.Size(75, 23);
            this.browseOutputFileButton.TabIndex = 7;
            this.browseOutputFileButton.Text = "Browse...";
            this.browseOutputFileButton.UseVisualStyleBackColor = true;
            this.browseOutputFileButton.Click += new System.EventHandler(this.browseOutputFileButton_Click);
            // 
            // startButton
            // 
            this.startButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.startButton.Location = new System.Drawing.Point(190, 497);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 21;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(299, 497);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 22;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // browseExistingFileDialog
            // 
            this.browseExistingFileDialog.DefaultExt = "xml";
            this.browseExistingFileDialog.Filter = "XML Files|*.xml|All Files|*.*";
            this.browseExistingFileDialog.RestoreDirectory = true;
            this.browseExistingFileDialog.Title = "Select Existing Loss Data File";
            // 
            // browseOutputFileDialog
            // 
            this.browseOutputFileDialog.DefaultExt = "xml";
            this.browseOutputFileDialog.Filter = "XML Files|*.xml|All Files|*.*";
            this.browseOutputFileDialog.RestoreDirectory = true;
            this.browseOutputFileDialog.Title = "Select Output Loss Data File";
            // 
            // fixedCableLossRadioButton
            // 
            this.fixedCableLossRadioButton.AutoSize = true;
            this.fixedCableLossRadioButton.Checked = true;
            this.fixedCableLossRadioButton.Location = new System.Drawing.Point(36, 93);
            this.fixedCableLossRadioButton.Name = "fixedCableLossRadioButton";
            this.fixedCableLossRadioButton.Size = new System.Drawing.Size(50, 17);
            this.fixedCableLossRadioButton.TabIndex = 14;
            this.fixedCableLossRadioButton.TabStop = true;
            this.fixedCableLossRadioButton.Text = "Fixed";
            this.toolTip1.SetToolTip(this.fixedCableLossRadioButton, resources.GetString("fixedCableLossRadioButton.ToolTip"));
            this.fixedCableLossRadioButton.UseVisualStyleBackColor = true;
            this.fixedCableLossRadioButton.CheckedChanged += new System.EventHandler(this.fixedCableLossRadioButton_CheckedChanged);
            // 
            // variableCableLossRadioButton
            // 
            this.variableCableLossRadioButton.AutoSize = true;
            this.variableCableLossRadioButton.Location = new System.Drawing.Point(36, 116);
            this.variableCableLossRadioButton.Name = "variableCableLossRadioButton";
            this.variableCableLossRadioButton.Size = new System.Drawing.Size(129, 17);
            this.variableCableLossRadioButton.TabIndex = 17;
            this.variableCableLossRadioButton.Text = "Frequency-dependent";
            this.toolTip1.SetToolTip(this.variableCableLossRadioButton, resources.GetString("variableCableLossRadioButton.ToolTip"));
            this.variableCableLossRadioButton.UseVisualStyleBackColor = true;
            this.variableCableLossRadioButton.CheckedChanged += new System.EventHandler(this.variableCableLossRadioButton_CheckedChanged);
            // 
            // lossListView
            // 
            this.lossListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lossListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lossListView.FullRowSelect = true;
            this.lossListView.HideSelection = false;
            this.lossListView.Location = new System.Drawing.Point(173, 116);
            this.lossListView.MultiSelect = false;
            this.lossListView.Name = "lossListView";
            this.lossListView.Size = new System.Drawing.Size(262, 117);
            this.lossListView.TabIndex = 18;
            this.toolTip1.SetToolTip(this.lossListView, resources.GetString("lossListView.ToolTip"));
            this.lossListView.UseCompatibleStateImageBehavior = false;
            this.lossListView.View = System.Windows.Forms.View.Details;
            this.lossListView.SelectedIndexChanged += new System.EventHandler(this.lossListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Frequency (Hz)";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Loss (dB)";
            this.columnHeader2.Width = 128;
            // 
            // addLossButton
            // 
            this.addLossButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addLossButton.Location = new System.Drawing.Point(441, 116);
            this.addLossButton.Name = "addLossButton";
            this.addLossButton.Size = new System.Drawing.Size(75, 23);
            this.addLossButton.TabIndex = 19;
            this.addLossButton.Text = "Add...";
            this.toolTip1.SetToolTip(this.addLossButton, "Add a new frequency/loss pair.");
            this.addLossButton.UseVisualStyleBackColor = true;
            this.addLossButton.Click += new System.EventHandler(this.addLossButton_Click);
            // 
            // removeLossButton
            // 
            this.removeLossButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeLossButton.Location = new System.Drawing.Point(441, 145);
            this.removeLossButton.Name = "removeLossButton";
            this.removeLossButton.Size = new System.Drawing.Size(75, 23);
            this.removeLossButton.TabIndex = 20;
            this.removeLossButton.Text = "Remove";
            this.toolTip1.SetToolTip(this.removeLossButton, "Remove the selected frequency/loss pair.");
            this.removeLossButton.UseVisualStyleBackColor = true;
            this.removeLossButton.Click += new System.EventHandler(this.removeLossButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            // 
            // extrapolateDutCableLossCheckBox
            // 
            this.extrapolateDutCableLossCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.extrapolateDutCableLossCheckBox.AutoSize = true;
            this.extrapolateDutCableLossCheckBox.Location = new System.Drawing.Point(173, 239);
            this.extrapolateDutCableLossCheckBox.Name = "extrapolateDutCableLossCheckBox";
            this.extrapolateDutCableLossCheckBox.Size = new System.Drawing.Size(255, 17);
            this.extrapolateDutCableLossCheckBox.TabIndex = 22;
            this.extrapolateDutCableLossCheckBox.Text = "Extrapolate loss outside defined frequency range";
            this.toolTip1.SetToolTip(this.extrapolateDutCableLossCheckBox, resources.GetString("extrapolateDutCableLossCheckBox.ToolTip"));
            this.extrapolateDutCableLossCheckBox.UseVisualStyleBackColor = true;
            // 
            // useLossAsOffsetCheckBox
            // 
            this.useLossAsOffsetCheckBox.AutoSize = true;
            this.useLossAsOffsetCheckBox.Location = new System.Drawing.Point(16, 46);
            this.useLossAsOffsetCheckBox.Name = "useLossAsOffsetCheckBox";
            this.useLossAsOffsetCheckBox.Size = new System.Drawing.Size(339, 17);
            this.useLossAsOffsetCheckBox.TabIndex = 23;
            this.useLossAsOffsetCheckBox.Text = "Apply new DUT Cable Loss as an offset to existing calibration data";
            this.toolTip1.SetToolTip(this.useLossAsOffsetCheckBox, resources.GetString("useLossAsOffsetCheckBox.ToolTip"));
            this.useLossAsOffsetCheckBox.UseVisualStyleBackColor = true;
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Location = new System.Drawing.Point(441, 174);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 24;
            this.importButton.Text = "Import...";
            this.toolTip1.SetToolTip(this.importButton, "Import the DUT Cable Loss values from a CSV file.");
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // useSigGenOffsetAsOffsetCheckBox
            // 
            this.useSigGenOffsetAsOffsetCheckBox.AutoSize = true;
            this.useSigGenOffsetAsOffsetCheckBox.Location = new System.Drawing.Point(16, 67);
            this.useSigGenOffsetAsOffsetCheckBox.Name = "useSigGenOffsetAsOffsetCheckBox";
            this.useSigGenOffsetAsOffsetCheckBox.Size = new System.Drawing.Size(292, 17);
            this.useSigGenOffsetAsOffsetCheckBox.TabIndex = 24;
            this.useSigGenOffsetAsOffsetCheckBox.Text = "Apply new values as an offset to existing calibration data";
            this.toolTip1.SetToolTip(this.useSigGenOffsetAsOffsetCheckBox, resources.GetString("useSigGenOffsetAsOffsetCheckBox.ToolTip"));
            this.useSigGenOffsetAsOffsetCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateSigGenOffsetsCheckBox
            // 
            this.updateSigGenOffsetsCheckBox.AutoSize = true;
            this.updateSigGenOffsetsCheckBox.Location = new System.Drawing.Point(16, 19);
            this.updateSigGenOffsetsCheckBox.Name = "updateSigGenOffsetsCheckBox";
            this.updateSigGenOffsetsCheckBox.Size = new System.Drawing.Size(179, 17);
            this.updateSigGenOffsetsCheckBox.TabIndex = 25;
            this.updateSigGenOffsetsCheckBox.Text = "Update Signal Generator Offsets";
            this.toolTip1.SetToolTip(this.updateSigGenOffsetsCheckBox, "If this box is checked, the signal generator system offsets will be updated.\r\n");
            this.updateSigGenOffsetsCheckBox.UseVisualStyleBackColor = true;
            this.updateSigGenOffsetsCheckBox.CheckedChanged += new System.EventHandler(this.updateSigGenOffsetsCheckBox_CheckedChanged);
            // 
            // sigGenOffsetFileTextBox
            // 
            this.sigGenOffsetFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenOffsetFileTextBox.Location = new System.Drawing.Point(167, 41);
            this.sigGenOffsetFileTextBox.Name = "sigGenOffsetFileTextBox";
            this.sigGenOffsetFileTextBox.Size = new System.Drawing.Size(258, 20);
            this.sigGenOffsetFileTextBox.TabIndex = 27;
            this.toolTip1.SetToolTip(this.sigGenOffsetFileTextBox, resources.GetString("sigGenOffsetFileTextBox.ToolTip"));
            this.sigGenOffsetFileTextBox.TextChanged += new System.EventHandler(this.sigGenOffsetFileTextBox_TextChanged);
            // 
            // extrapolateSigGenOffsetsCheckBox
            // 
            this.extrapolateSigGenOffsetsCheckBox.AutoSize = true;
            this.extrapolateSigGenOffsetsCheckBox.Location = new System.Drawing.Point(16, 90);
            this.extrapolateSigGenOffsetsCheckBox.Name = "extrapolateSigGenOffsetsCheckBox";
            this.extrapolateSigGenOffsetsCheckBox.Size = new System.Drawing.Size(263, 17);
            this.extrapolateSigGenOffsetsCheckBox.TabIndex = 29;
            this.extrapolateSigGenOffsetsCheckBox.Text = "Extrapolate offset outside defined frequency range";
            this.toolTip1.SetToolTip(this.extrapolateSigGenOffsetsCheckBox, resources.GetString("extrapolateSigGenOffsetsCheckBox.ToolTip"));
            this.extrapolateSigGenOffsetsCheckBox.UseVisualStyleBackColor = true;
            // 
            // extrapolateDigitizerOffsetsCheckBox
            // 
            this.extrapolateDigitizerOffsetsCheckBox.AutoSize = true;
            this.extrapolateDigitizerOffsetsCheckBox.Location = new System.Drawing.Point(16, 90);
            this.extrapolateDigitizerOffsetsCheckBox.Name = "extrapolateDigitizerOffsetsCheckBox";
            this.extrapolateDigitizerOffsetsCheckBox.Size = new System.Drawing.Size(263, 17);
            this.extrapolateDigitizerOffsetsCheckBox.TabIndex = 29;
            this.extrapolateDigitizerOffsetsCheckBox.Text = "Extrapolate offset outside defined frequency range";
            this.toolTip1.SetToolTip(this.extrapolateDigitizerOffsetsCheckBox, resources.GetString("extrapolateDigitizerOffsetsCheckBox.ToolTip"));
            this.extrapolateDigitizerOffsetsCheckBox.UseVisualStyleBackColor = true;
            // 
            // digitizerOffsetFileTextBox
            // 
            this.digitizerOffsetFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerOffsetFileTextBox.Location = new System.Drawing.Point(167, 41);
            this.digitizerOffsetFileTextBox.Name = "digitizerOffsetFileTextBox";
            this.digitizerOffsetFileTextBox.Size = new System.Drawing.Size(258, 20);
            this.digitizerOffsetFileTextBox.TabIndex = 27;
            this.toolTip1.SetToolTip(this.digitizerOffsetFileTextBox, "The name of the file containing digitizer system offset values in CSV format (fr" +
                    "equency, offset). The offset should be positive if the value measured by the dig" +
                    "itizer is higher than the input level.");
            this.digitizerOffsetFileTextBox.TextChanged += new System.EventHandler(this.digitizerOffsetFileTextBox_TextChanged);
            // 
            // updateDigitizerOffsetsCheckBox
            // 
            this.updateDigitizerOffsetsCheckBox.AutoSize = true;
            this.updateDigitizerOffsetsCheckBox.Location = new System.Drawing.Point(16, 19);
            this.updateDigitizerOffsetsCheckBox.Name = "updateDigitizerOffsetsCheckBox";
            this.updateDigitizerOffsetsCheckBox.Size = new System.Drawing.Size(137, 17);
            this.updateDigitizerOffsetsCheckBox.TabIndex = 25;
            this.updateDigitizerOffsetsCheckBox.Text = "Update Digitizer Offsets";
            this.toolTip1.SetToolTip(this.updateDigitizerOffsetsCheckBox, "If this box is checked, the digitizer system offsets will be updated.\r\n");
            this.updateDigitizerOffsetsCheckBox.UseVisualStyleBackColor = true;
            this.updateDigitizerOffsetsCheckBox.CheckedChanged += new System.EventHandler(this.updateDigitizerOffsetsCheckBox_CheckedChanged);
            // 
            // useDigitizerOffsetAsOffsetCheckBox
            // 
            this.useDigitizerOffsetAsOffsetCheckBox.AutoSize = true;
            this.useDigitizerOffsetAsOffsetCheckBox.Location = new System.Drawing.Point(16, 67);
            this.useDigitizerOffsetAsOffsetCheckBox.Name = "useDigitizerOffsetAsOffsetCheckBox";
            this.useDigitizerOffsetAsOffsetCheckBox.Size = new System.Drawing.Size(292, 17);
            this.useDigitizerOffsetAsOffsetCheckBox.TabIndex = 24;
            this.useDigitizerOffsetAsOffsetCheckBox.Text = "Apply new values as an offset to existing calibration data";
            this.toolTip1.SetToolTip(this.useDigitizerOffsetAsOffsetCheckBox, resources.GetString("useDigitizerOffsetAsOffsetCheckBox.ToolTip"));
            this.useDigitizerOffsetAsOffsetCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateDutCableLossCheckBox
            // 
            this.updateDutCableLossCheckBox.AutoSize = true;
            this.updateDutCableLossCheckBox.Checked = true;
            this.updateDutCableLossCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.updateDutCableLossCheckBox.Location = new System.Drawing.Point(16, 23);
            this.updateDutCableLossCheckBox.Name = "updateDutCableLossCheckBox";
            this.updateDutCableLossCheckBox.Size = new System.Drawing.Size(142, 17);
            this.updateDutCableLossCheckBox.TabIndex = 26;
            this.updateDutCableLossCheckBox.Text = "Update DUT Cable Loss";
            this.toolTip1.SetToolTip(this.updateDutCableLossCheckBox, "If this box is checked, the DUT cable loss values will be updated.\r\n");
            this.updateDutCableLossCheckBox.UseVisualStyleBackColor = true;
            this.updateDutCableLossCheckBox.CheckedChanged += new System.EventHandler(this.updateDutCableLossCheckBox_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.existingFileTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.outputFileTextBox);
            this.groupBox1.Controls.Add(this.browseExistingFileButton);
            this.groupBox1.Controls.Add(this.browseOutputFileButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(549, 76);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Files";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.updateDutCableLossCheckBox);
            this.groupBox2.Controls.Add(this.importButton);
            this.groupBox2.Controls.Add(this.useLossAsOffsetCheckBox);
            this.groupBox2.Controls.Add(this.extrapolateDutCableLossCheckBox);
            this.groupBox2.Controls.Add(this.dutCableLossHelpLabel);
            this.groupBox2.Controls.Add(this.lossListView);
            this.groupBox2.Controls.Add(this.removeLossButton);
            this.groupBox2.Controls.Add(this.addLossButton);
            this.groupBox2.Controls.Add(this.variableCableLossRadioButton);
            this.groupBox2.Controls.Add(this.fixedCableLossRadioButton);
            this.groupBox2.Controls.Add(this.dutCableLossTextBox);
            this.groupBox2.Controls.Add(this.fixedCableLossdBLabel);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(535, 332);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Loss Data";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(203, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "Loss between calibration plane and DUT:";
            this.toolTip1.SetToolTip(this.label4, "The fixed or frequency-dependent loss of the external cable between the DUT calib" +
                    "ration point and the DUT.\r\n");
            // 
            // dutCableLossHelpLabel
            // 
            this.dutCableLossHelpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutCableLossHelpLabel.Location = new System.Drawing.Point(14, 259);
            this.dutCableLossHelpLabel.Name = "dutCableLossHelpLabel";
            this.dutCableLossHelpLabel.Size = new System.Drawing.Size(512, 61);
            this.dutCableLossHelpLabel.TabIndex = 21;
            this.dutCableLossHelpLabel.Text = resources.GetString("dutCableLossHelpLabel.Text");
            // 
            // importDutCableLossFileDialog
            // 
            this.importDutCableLossFileDialog.DefaultExt = "xml";
            this.importDutCableLossFileDialog.Filter = "CSV Files|*.csv|All Files|*.*";
            this.importDutCableLossFileDialog.RestoreDirectory = true;
            this.importDutCableLossFileDialog.Title = "Import DUT Cable Loss";
            // 
            // sigGenOffsetsGroupBox
            // 
            this.sigGenOffsetsGroupBox.Controls.Add(this.extrapolateSigGenOffsetsCheckBox);
            this.sigGenOffsetsGroupBox.Controls.Add(this.sigGenOffsetFileLabel);
            this.sigGenOffsetsGroupBox.Controls.Add(this.sigGenOffsetFileTextBox);
            this.sigGenOffsetsGroupBox.Controls.Add(this.browseSigGenOffsetFileButton);
            this.sigGenOffsetsGroupBox.Controls.Add(this.updateSigGenOffsetsCheckBox);
            this.sigGenOffsetsGroupBox.Controls.Add(this.useSigGenOffsetAsOffsetCheckBox);
            this.sigGenOffsetsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sigGenOffsetsGroupBox.Location = new System.Drawing.Point(3, 3);
            this.sigGenOffsetsGroupBox.Name = "sigGenOffsetsGroupBox";
            this.sigGenOffsetsGroupBox.Size = new System.Drawing.Size(529, 160);
            this.sigGenOffsetsGroupBox.TabIndex = 25;
            this.sigGenOffsetsGroupBox.TabStop = false;
            this.sigGenOffsetsGroupBox.Text = "Signal Generator System Offsets";
            // 
            // sigGenOffsetFileLabel
            // 
            this.sigGenOffsetFileLabel.AutoSize = true;
            this.sigGenOffsetFileLabel.Location = new System.Drawing.Point(52, 44);
            this.sigGenOffsetFileLabel.Name = "sigGenOffsetFileLabel";
            this.sigGenOffsetFileLabel.Size = new System.Drawing.Size(80, 13);
            this.sigGenOffsetFileLabel.TabIndex = 26;
            this.sigGenOffsetFileLabel.Text = "Offset Data File";
            // 
            // browseSigGenOffsetFileButton
            // 
            this.browseSigGenOffsetFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseSigGenOffsetFileButton.Location = new System.Drawing.Point(443, 39);
            this.browseSigGenOffsetFileButton.Name = "browseSigGenOffsetFileButton";
            this.browseSigGenOffsetFileButton.Size = new System.Drawing.Size(75, 23);
            this.browseSigGenOffsetFileButton.TabIndex = 28;
            this.browseSigGenOffsetFileButton.Text = "Browse...";
            this.browseSigGenOffsetFileButton.UseVisualStyleBackColor = true;
            this.browseSigGenOffsetFileButton.Click += new System.EventHandler(this.browseSigGenOffsetFileButton_Click);
            // 
            // digitizerOffsetsGroupBox
            // 
            this.digitizerOffsetsGroupBox.Controls.Add(this.extrapolateDigitizerOffsetsCheckBox);
            this.digitizerOffsetsGroupBox.Controls.Add(this.digitizerOffsetFileLabel);
            this.digitizerOffsetsGroupBox.Controls.Add(this.digitizerOffsetFileTextBox);
            this.digitizerOffsetsGroupBox.Controls.Add(this.browseDigitizerOffsetFileButton);
            this.digitizerOffsetsGroupBox.Controls.Add(this.updateDigitizerOffsetsCheckBox);
            this.digitizerOffsetsGroupBox.Controls.Add(this.useDigitizerOffsetAsOffsetCheckBox);
            this.digitizerOffsetsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digitizerOffsetsGroupBox.Location = new System.Drawing.Point(3, 169);
            this.digitizerOffsetsGroupBox.Name = "digitizerOffsetsGroupBox";
            this.digitizerOffsetsGroupBox.Size = new System.Drawing.Size(529, 160);
            this.digitizerOffsetsGroupBox.TabIndex = 26;
            this.digitizerOffsetsGroupBox.TabStop = false;
            this.digitizerOffsetsGroupBox.Text = "Digitizer System Offsets";
            // 
            // digitizerOffsetFileLabel
            // 
            this.digitizerOffsetFileLabel.AutoSize = true;
            this.digitizerOffsetFileLabel.Location = new System.Drawing.Point(52, 44);
            this.digitizerOffsetFileLabel.Name = "digitizerOffsetFileLabel";
            this.digitizerOffsetFileLabel.Size = new System.Drawing.Size(80, 13);
            this.digitizerOffsetFileLabel.TabIndex = 26;
            this.digitizerOffsetFileLabel.Text = "Offset Data File";
            // 
            // browseDigitizerOffsetFileButton
            // 
            this.browseDigitizerOffsetFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseDigitizerOffsetFileButton.Location = new System.Drawing.Point(443, 39);
            this.browseDigitizerOffsetFileButton.Name = "browseDigitizerOffsetFileButton";
            this.browseDigitizerOffsetFileButton.Size = new System.Drawing.Size(75, 23);
            this.browseDigitizerOffsetFileButton.TabIndex = 28;
            this.browseDigitizerOffsetFileButton.Text = "Browse...";
            this.browseDigitizerOffsetFileButton.UseVisualStyleBackColor = true;
            this.browseDigitizerOffsetFileButton.Click += new System.EventHandler(this.browseDigitizerOffsetFileButton_Click);
            // 
            // browseSigGenOffsetsFileDialog
            // 
            this.browseSigGenOffsetsFileDialog.DefaultExt = "xml";
            this.browseSigGenOffsetsFileDialog.Filter = "CSV Files|*.csv|All Files|*.*";
            this.browseSigGenOffsetsFileDialog.RestoreDirectory = true;
            this.browseSigGenOffsetsFileDialog.Title = "Load Signal Generator System Offsets";
            // 
            // browseDigitizerOffsetsFileDialog
            // 
            this.browseDigitizerOffsetsFileDialog.DefaultExt = "xml";
            this.browseDigitizerOffsetsFileDialog.Filter = "CSV Files|*.csv|All Files|*.*";
            this.browseDigitizerOffsetsFileDialog.RestoreDirectory = true;
            this.browseDigitizerOffsetsFileDialog.Title = "Load Digitizer System Offsets";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 119);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(549, 364);
            this.tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(541, 338);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Cable Losses";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tableLayoutPanel1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(541, 338);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "System Offsets";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.sigGenOffsetsGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.digitizerOffsetsGroupBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(535, 332);
            this.tableLayoutPanel1.TabIndex = 27;
            // 
            // LossCalibrationUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 532);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.hardwareComboBox);
            this.Controls.Add(this.label3);
            this.MinimumSize = new System.Drawing.Size(588, 570);
            this.Name = "LossCalibrationUpdateForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loss Calibration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.sigGenOffsetsGroupBox.ResumeLayout(false);
            this.sigGenOffsetsGroupBox.PerformLayout();
            this.digitizerOffsetsGroupBox.ResumeLayout(false);
            this.digitizerOffsetsGroupBox.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#region Constructor

		/// <summary>
		/// Both fields are assigned before the list is filled because
		/// UpdateHardwareConfigurationList reads them. That call throws ApplicationException when
		/// neither source yields a configuration, so construction fails in that case.
		/// </summary>
		public LossCalibrationUpdateForm(UserPreferences userPreferences, SystemConfiguration systemConfiguration)
		{
			this.userPreferences = userPreferences;
			this.systemConfiguration = systemConfiguration;
			InitializeComponent();

			UpdateHardwareConfigurationList(true);
			// Default fixed loss; the text may hold several comma-separated values, each parsed
			// when Start is pressed.
			dutCableLossTextBox.Text = ("0.5");

            // Brings enable states in line with the initial values; the hardware combo box has no
            // change handler, so its selection from the list fill triggers nothing by itself.
            EnableControls();
        }

		/// <summary>
		/// Rebuilds the list each time the form appears, reselecting the current choice by its
		/// display text if it still exists.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			UpdateHardwareConfigurationList(false);
			base.OnShown(e);
		}

		#endregion

		#region Controls

		/// <summary>
		/// Fills the combo box with system configurations (flag true) followed by user ones (flag
		/// false), then chooses a selection in order: index 0, then the item whose text equals the
		/// previous selection, and only if that fails the item matching the execution settings'
		/// configuration text. With initial true no previous selection is read. Throws
		/// ApplicationException when both sources are null or empty.
		/// </summary>
		void UpdateHardwareConfigurationList(bool initial)
		{
			// Update the list of hardware configurations.

			// Save the user's selection so we can re-select it if possible
			string previousSelection = null;
            if (!initial)
            {
                // Read before Items.Clear, which drops the current selection.
                LossCalibrationForm.Configuration previousConfiguration = (LossCalibrationForm.Configuration)hardwareComboBox.SelectedItem;
				previousSelection = previousConfiguration.ToString();
			}

            hardwareComboBox.Items.Clear();
			if (systemConfiguration != null)
			{
				foreach (HardwareConfiguration configuration in systemConfiguration.HardwareConfigurations)
				{
					hardwareComboBox.Items.Add(new LossCalibrationForm.Configuration(configuration, true));
				}
			}
			if (userPreferences != null)
			{
				foreach (HardwareConfiguration configuration in userPreferences.HardwareConfigurations)
				{
					hardwareComboBox.Items.Add(new LossCalibrationForm.Configuration(configuration, false));
				}
			}
			if (hardwareComboBox.Items.Count == 0)
			{
				throw new ApplicationException("No hardware settings configured");
			}
			// Fallback so an item is selected even when neither text match below succeeds.
			hardwareComboBox.SelectedIndex = 0;
			bool selected = false;
			if (previousSelection != null)
			{
				foreach (LossCalibrationForm.Configuration item in hardwareComboBox.Items)
				{
					// Items are matched by display text because the rebuilt list holds new
					// Configuration objects; if two items share a text, the first one wins.
					if (item.ToString() == previousSelection.ToString())
					{
						hardwareComboBox.SelectedItem = item;
						selected = true;
						break;
					}
				}
			}
			if (!selected && userPreferences != null)
			{
				ExecutionSettings executionSettings = userPreferences.ExecutionSettings;
				if (executionSettings != null)
				{
					ExecutionSettings.Configuration executionConfiguration = executionSettings.HardwareConfiguration;
					if (executionConfiguration != null)
					{
						foreach (LossCalibrationForm.Configuration item in hardwareComboBox.Items)
						{
							if (item.ToString() == executionConfiguration.ToString())
							{
								hardwareComboBox.SelectedItem = item;
								break;
							}
						}
					}
				}
			}
		}
		#endregion

		#region Controls

		/// <summary>
		/// Central enable rule, rerun after every input change. Start needs both file names, a
		/// hardware selection and the input of each checked section: non-empty text in fixed mode
		/// or at least one row in frequency-dependent mode for the cable loss, and a file name for
		/// each checked offset section. Only presence is checked here; contents are parsed when
		/// Start is pressed.
		/// </summary>
		void EnableControls()
		{
			bool enabled = (existingFileTextBox.Text.Length > 0) &&
                (outputFileTextBox.Text.Length > 0) &&
                (hardwareComboBox.SelectedIndex >= 0);
			
            if (updateDutCableLossCheckBox.Checked)
            {
                if (fixedCableLossRadioButton.Checked)
                {
                    if (dutCableLossTextBox.Text.Length == 0)
                    {
                        enabled = false;
                    }
                }
                else if (lossListView.Items.Count < 1)
                {
                    enabled = false;
                }
            }
            if (updateSigGenOffsetsCheckBox.Checked && sigGenOffsetFileTextBox.Text.Length == 0)
            {
                enabled = false;
            }
            if (updateDigitizerOffsetsCheckBox.Checked && digitizerOffsetFileTextBox.Text.Length == 0)
            {
                enabled = false;
            }

            startButton.Enabled = enabled;

            // With cable loss unchecked, everything in the loss group except that checkbox is
            // disabled. Otherwise the radio buttons choose between the text box (fixed) and the
            // list with its buttons and extrapolate option (frequency-dependent).
            bool lossEnabled = updateDutCableLossCheckBox.Checked;
            dutCableLossTextBox.Enabled = (lossEnabled && fixedCableLossRadioButton.Checked);
			lossListView.Enabled = (lossEnabled && !fixedCableLossRadioButton.Checked);
            extrapolateDutCableLossCheckBox.Enabled = (lossEnabled && !fixedCableLossRadioButton.Checked);
            addLossButton.Enabled = (lossEnabled && !fixedCableLossRadioButton.Checked);
            // Remove also needs a selected row; lossListView_SelectedIndexChanged reruns this
            // method so the button follows the selection.
            removeLossButton.Enabled = (lossEnabled && !fixedCableLossRadioButton.Checked && lossListView.SelectedIndices.Count > 0);
            importButton.Enabled = (lossEnabled && !fixedCableLossRadioButton.Checked);
            fixedCableLossRadioButton.Enabled = lossEnabled;
			variableCableLossRadioButton.Enabled = lossEnabled;
            dutCableLossHelpLabel.Enabled = lossEnabled;
            useLossAsOffsetCheckBox.Enabled = lossEnabled;
            
            // Each offset section's controls follow only its own update checkbox.
            bool sgOffsetEnabled = updateSigGenOffsetsCheckBox.Checked;
            sigGenOffsetFileLabel.Enabled = sgOffsetEnabled;
            sigGenOffsetFileTextBox.Enabled = sgOffsetEnabled;
            browseSigGenOffsetFileButton.Enabled = sgOffsetEnabled;
            useSigGenOffsetAsOffsetCheckBox.Enabled = sgOffsetEnabled;
            extrapolateSigGenOffsetsCheckBox.Enabled = sgOffsetEnabled;

            bool dOffsetEnabled = updateDigitizerOffsetsCheckBox.Checked;
            digitizerOffsetFileLabel.Enabled = dOffsetEnabled;
            digitizerOffsetFileTextBox.Enabled = dOffsetEnabled;
            browseDigitizerOffsetFileButton.Enabled = dOffsetEnabled;
            useDigitizerOffsetAsOffsetCheckBox.Enabled = dOffsetEnabled;
            extrapolateDigitizerOffsetsCheckBox.Enabled = dOffsetEnabled;
        }
		#endregion

		#region Event Handlers

        /// <summary>
        /// These handlers only re-evaluate enable states.
        /// </summary>
        private void updateDutCableLossCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void updateSigGenOffsetsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void updateDigitizerOffsetsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void sigGenOffsetFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void digitizerOffsetFileTextBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void existingFileTextBox_TextChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void outputFileTextBox_TextChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void dutCableLossTextBox_TextChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		/// <summary>
		/// When a file is chosen, setting Text already reruns EnableControls through TextChanged;
		/// the explicit call also covers a cancelled dialog.
		/// </summary>
		private void browseExistingFileButton_Click(object sender, EventArgs e)
		{
			if (browseExistingFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				existingFileTextBox.Text = browseExistingFileDialog.FileName;
			}
			EnableControls();
		}

		private void browseOutputFileButton_Click(object sender, EventArgs e)
		{
			if (browseOutputFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				outputFileTextBox.Text = browseOutputFileDialog.FileName;
			}
			EnableControls();
		}

		private void fixedCableLossRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void variableCableLossRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void lossListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		/// <summary>
		/// Adds one frequency row from AddLossForm. The row's Tag holds the FrequencyLoss that
		/// Start reads, and the second column is display text only. In that text the losses are
		/// joined by ", " with NaN entries left blank, so losses {0.5, NaN, 0.7} show as "0.5, ,
		/// 0.7".
		/// </summary>
		private void addLossButton_Click(object sender, EventArgs e)
		{
			// Add a new loss pair
			AddLossForm form = new AddLossForm();
			if (form.ShowDialog() == DialogResult.OK)
			{
                LossCalibrationForm.FrequencyLoss frequencyLoss = new LossCalibrationForm.FrequencyLoss(form.Frequency, form.Loss);
                string lossString = "";
                bool first = true;
                foreach (double loss in form.Loss)
                {
                    if (!first) lossString += ", ";
                    if (!double.IsNaN(loss)) lossString += loss;
                    first = false;
                }

                string[] row = { form.Frequency.ToString(), lossString };
				ListViewItem item = new ListViewItem(row);
				item.Tag = frequencyLoss;
				lossListView.Items.Add(item);
				EnableControls();
			}
		}

		/// <summary>
		/// MultiSelect is off, so this removes at most one row.
		/// </summary>
		private void removeLossButton_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in lossListView.SelectedItems)
			{
				lossListView.Items.Remove(item);
			}
			EnableControls();
		}

		private void importButton_Click(object sender, EventArgs e)
		{
			if (importDutCableLossFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				ImportDutCableLoss(importDutCableLossFileDialog.FileName);
			}
			EnableControls();
		}

		/// <summary>
		/// Replaces the list with the rows of a CSV file, formatted and tagged the same way as
		/// addLossButton_Click. The list is cleared only after the file has loaded, so a failed
		/// import keeps the existing rows.
		/// </summary>
		void ImportDutCableLoss(string filename)
		{
            List<double> frequencyTable;
            List<List<double>> lossTable;
            if (!LoadCsvFile(filename, out frequencyTable, out lossTable))
            {
                return;
            }
            lossListView.Items.Clear();
            for (int i = 0; i < frequencyTable.Count; i++)
            {
                string lossString = "";
                bool first = true;
                foreach (double loss in lossTable[i])
                {
                    if (!first) lossString += ", ";
                    if (!double.IsNaN(loss)) lossString += loss;
                    first = false;
                }

                string[] row = { frequencyTable[i].ToString(), lossString };
                ListViewItem item = new ListViewItem(row);
                item.Tag = new LossCalibrationForm.FrequencyLoss(frequencyTable[i], lossTable[i].ToArray());
                lossListView.Items.Add(item);
            }
       }

		/// <summary>
		/// Reads a CSV file into two parallel lists, one entry per accepted line: the first field
		/// is the frequency and every later field is a value. Lines with fewer than two
		/// comma-separated fields are skipped, and blank fields become NaN. For example
		/// "1000000,0.5,,0.7" gives frequency 1000000 and values {0.5, NaN, 0.7}. Any failure,
		/// including an unreadable file or an unparseable field, is shown in a message box and
		/// returns false, and callers then stop.
		/// </summary>
		private static bool LoadCsvFile(string filename, out List<double> frequencyTable, out List<List<double>> lossTable)
		{
            frequencyTable = new List<double>();
            lossTable = new List<List<double>>();
			StreamReader streamReader = null;
			try
			{
				streamReader = new StreamReader(filename);
				string line;
				int lineno = 1;
				while ((line = streamReader.ReadLine()) != null)
				{
                    string[] values = line.Split(',');
					if (values.Length >= 2)
					{
                        bool isFreq = true;
                        string valueType = "Frequency";
                        double frequency = 0.0;
                        List<double> loss = new List<double>();
						foreach (string valueString in values)
						{
							double value;
							if (valueString.Trim().Length == 0)
							{
								value = double.NaN;
							}
							else if (!double.TryParse(valueString, out value))
							{
								throw new ApplicationException(string.Format("Illegal {0} value: {1} on line {2}", valueType, valueString, lineno));
							}
                            if (isFreq)
                            {
                                frequency = value;
                            }
                            else
                            {
                                loss.Add(value);
                            }
                            // Every field after the first is a value, so the label and flag switch
                            // after the first field.
                            valueType = "Loss";
                            isFreq = false;
                        }
                        frequencyTable.Add(frequency);
                        lossTable.Add(loss);
                        lineno++;
					}
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show("Error importing DUT cable loss data: " + ex.Message);
                return false;
			}
			finally
			{
				// Closes the reader whether loading succeeded or failed.
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
            return true;
        }

		private void browseSigGenOffsetFileButton_Click(object sender, EventArgs e)
		{
            if (browseSigGenOffsetsFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                sigGenOffsetFileTextBox.Text = browseSigGenOffsetsFileDialog.FileName;
            }
            EnableControls();
        }

        private void browseDigitizerOffsetFileButton_Click(object sender, EventArgs e)
        {
            if (browseDigitizerOffsetsFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                digitizerOffsetFileTextBox.Text = browseDigitizerOffsetsFileDialog.FileName;
            }
            EnableControls();
        }

        /// <summary>
        /// Gathers and validates every input, then runs the update. Any validation failure shows a
        /// message and returns before the progress form appears.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
		{
            bool updateDutCableLoss = updateDutCableLossCheckBox.Checked;
            bool updateSigGenOffset = updateSigGenOffsetsCheckBox.Checked;
            bool updateDigitizerOffset = updateDigitizerOffsetsCheckBox.Checked;

            // Get the list of DUT cable loss frequencies and values
            double[] fixedLoss = { };
            List<double> lossFrequencies = new List<double>();
            List<double[]> lossValues = new List<double[]>();
            if (updateDutCableLoss)
            {
                // Fixed mode: every comma-separated entry must parse, so "0.5" gives {0.5} and
                // "0.5,0.7" gives {0.5, 0.7}, while "0.5," fails on its empty second entry.
                if (fixedCableLossRadioButton.Checked)
                {
                    string[] lossStrings = dutCableLossTextBox.Text.Split(',');
                    List<double> lossList = new List<double>();
                    foreach (string lossString in lossStrings)
                    {
                        double value;
                        if (!double.TryParse(lossString, out value))
                        {
                            MessageBox.Show("Illegal DUT Cable Loss");
                            return;
                        }
                        lossList.Add(value);
                    }
                    fixedLoss = lossList.ToArray();
                }
                else
                {
                    // Frequency-dependent mode passes a one-element zero array as the fixed loss
                    // and takes the rows' data from their Tags.
                    fixedLoss = new double[1];
                    List<LossCalibrationForm.FrequencyLoss> frequencyLosses = new List<LossCalibrationForm.FrequencyLoss>();
                    foreach (ListViewItem item in lossListView.Items)
                    {
                        frequencyLosses.Add(item.Tag as LossCalibrationForm.FrequencyLoss);
                    }
                    // Sorting by ascending frequency keeps lossFrequencies and lossValues parallel
                    // and ordered whatever order the rows were entered in.
                    frequencyLosses.Sort(CompareFrequencyLoss);
                    foreach (LossCalibrationForm.FrequencyLoss frequencyLoss in frequencyLosses)
                    {
                        lossFrequencies.Add(frequencyLoss.Frequency);
                        lossValues.Add(frequencyLoss.Loss);
                    }
                }
            }

            // Get the list of signal generator system offset frequencies and values
            List <double> signalGeneratorOffsetFrequencies = new List<double>();
            List<double> signalGeneratorOffsetValues = new List<double>();
            if (updateSigGenOffset)
            {
                List<List<double>> valueTable = new List<List<double>>();
                // The file must give exactly one value per frequency; a blank value still counts
                // as one value (NaN).
                if (!LoadCsvFile(sigGenOffsetFileTextBox.Text, out signalGeneratorOffsetFrequencies, out valueTable))
                {
                    return;
                }
                if (signalGeneratorOffsetFrequencies.Count == 0)
                {
                    MessageBox.Show("No Signal Generator Offsets defined");
                    return;
                }
                foreach (List<double> values in valueTable)
                {
                    if (values.Count != 1)
                    {
                        MessageBox.Show("Multiple Signal Generator Offsets defined for single frequency");
                        return;
                    }
                    signalGeneratorOffsetValues.Add(values[0]);
                }
            }

            // Get the list of digitizer system offset frequencies and values
            List<double> digitizerOffsetFrequencies = new List<double>();
            List<double> digitizerOffsetValues = new List<double>();
            if (updateDigitizerOffset)
            {
                List<List<double>> valueTable = new List<List<double>>();
                // Same rules as the signal-generator file: at least one row, and exactly one value
                // per row.
                if (!LoadCsvFile(digitizerOffsetFileTextBox.Text, out digitizerOffsetFrequencies, out valueTable))
                {
                    return;
                }
                if (digitizerOffsetFrequencies.Count == 0)
                {
                    MessageBox.Show("No Digitizer Offsets defined");
                    return;
                }
                foreach (List<double> values in valueTable)
                {
                    if (values.Count != 1)
                    {
                        MessageBox.Show("Multiple Digitizer Offsets defined for single frequency");
                        return;
                    }
                    digitizerOffsetValues.Add(values[0]);
                }
            }

            // The selected item's HardwareConfiguration supplies the DCC library path and resource
            // string.
            LossCalibrationForm.Configuration configuration = (LossCalibrationForm.Configuration)hardwareComboBox.SelectedItem;
            HardwareConfiguration hardwareConfiguration = configuration.HardwareConfiguration;

			string dccDll = hardwareConfiguration.Dcc.DllPath;
			string dccDllLower = dccDll.ToLower();
            // chassisType is the path text before "dutconnectioncontrol", matched without regard
            // to case, with a leading "afpt" or "af" removed. For example
            // "AFPTXyzDutConnectionControl.dll" gives "Xyz". It stays empty when the text is
            // missing or starts the path.
            int index = dccDllLower.IndexOf("dutconnectioncontrol");
            string chassisType = "";
            if (index > 0)
            {
                chassisType = dccDll.Substring(0, index);
            }
            // "afpt" is tested first because it also starts with "af".
            if (chassisType.ToLower().StartsWith("afpt"))
            {
                chassisType = chassisType.Substring(4);
            }
            else if (chassisType.ToLower().StartsWith("af"))
            {
                chassisType = chassisType.Substring(2);
            }

            string resourceString = hardwareConfiguration.Dcc.ResourceString;
            // The first ';' field is the logical name. invalidLocations stays null unless there
            // are more than two fields. It holds every field between the first and the last. For
            // example, "L;B;C" gives "B" and "L;B;C;D;E" gives "B;C;D".
            string[] parameters = resourceString.Split(';');
            string logicalName = parameters[0];
            string invalidLocations = null;
            if (parameters.Length > 2)
            {
                invalidLocations = parameters[1];
                for (int i = 2; i < parameters.Length - 1; i++)
                {
                    invalidLocations += ";" + parameters[i];
                }
            }

            var digFreqStdResource = hardwareConfiguration.Digitizer.FrequencyStandard;
            var gen1FreqStdResource = hardwareConfiguration.SignalGenerator.FrequencyStandard;
            bool digTerminate = hardwareConfiguration.Digitizer.TerminateFrequencyStandard;
            bool gen1Terminate = hardwareConfiguration.SignalGenerator.TerminateFrequencyStandard;

            // Created lazily and kept in the field, so later runs reuse the same window.
            if (progressForm == null)
            {
                progressForm = new LossCalibrationProgressForm();
            }
            progressForm.StartPosition = FormStartPosition.Manual;
            // Centres the progress form over this form. For example, this form at X 100 with width
            // 588 and a progress form 300 wide gives X = 100 + (588 - 300) / 2 = 244.
            progressForm.Location = new Point(this.Location.X + (this.Width - progressForm.Width) / 2, this.Location.Y + (this.Height - progressForm.Height) / 2);
            progressForm.Show();

            // Arguments go in three groups (cable loss, signal-generator offsets, digitizer
            // offsets), each with an update flag, a fixed value, frequency and value arrays, an
            // extrapolate flag and an apply-as-offset flag. The offset groups pass 0.0 as their
            // fixed value. Exceptions are shown in a message box rather than rethrown.
            try
			{
                LossCalibration lossCalibration = new LossCalibration();
                lossCalibration.UpdateLossCalibration(dccDll, logicalName, invalidLocations,
                    existingFileTextBox.Text, outputFileTextBox.Text,
                    updateDutCableLoss, fixedLoss, lossFrequencies.ToArray(), lossValues.ToArray(), extrapolateDutCableLossCheckBox.Checked, useLossAsOffsetCheckBox.Checked,
                    updateSigGenOffset, 0.0, signalGeneratorOffsetFrequencies.ToArray(), signalGeneratorOffsetValues.ToArray(), extrapolateSigGenOffsetsCheckBox.Checked, useSigGenOffsetAsOffsetCheckBox.Checked,
                    updateDigitizerOffset, 0.0, digitizerOffsetFrequencies.ToArray(), digitizerOffsetValues.ToArray(), extrapolateDigitizerOffsetsCheckBox.Checked, useDigitizerOffsetAsOffsetCheckBox.Checked,
                    new ProgressCallbackDelegate(ProgressCallback));
            }
            catch (Exception ex)
			{
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
            // Reached after success or a caught exception, so the progress form is hidden in both
            // cases.
            progressForm.Hide();
        }

         /// <summary>
         /// Receives status text from UpdateLossCalibration; Refresh repaints the progress form at
         /// once instead of waiting for the message loop.
         /// </summary>
         void ProgressCallback(string message)
         {
            progressForm.Message = message;
            progressForm.Refresh();
        }

        /// <summary>
        /// Orders FrequencyLoss items by Frequency for List.Sort: 0 when equal, 1 when a is higher,
        /// and -1 otherwise.
        /// </summary>
        int CompareFrequencyLoss(LossCalibrationForm.FrequencyLoss a, LossCalibrationForm.FrequencyLoss b)
        {
            if (a.Frequency == b.Frequency) return 0;
            if (a.Frequency > b.Frequency) return 1;
            return -1;
        }

        #endregion
    }
}
