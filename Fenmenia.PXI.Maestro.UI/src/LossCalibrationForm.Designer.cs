namespace Fenmenia.PXI.Maestro.UI
{
    partial class LossCalibrationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LossCalibrationForm));
            this.hardwareComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.templateFileTextBox = new System.Windows.Forms.TextBox();
            this.outputFileTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dutPortLossTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dutCableLossTextBox = new System.Windows.Forms.TextBox();
            this.browseTemplateFileButton = new System.Windows.Forms.Button();
            this.browseOutputFileButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.browseTemplateFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.browseOutputFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.fixedCableLossRadioButton = new System.Windows.Forms.RadioButton();
            this.variableCableLossRadioButton = new System.Windows.Forms.RadioButton();
            this.lossListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.addLossButton = new System.Windows.Forms.Button();
            this.removeLossButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.extrapolateDutCableLossCheckBox = new System.Windows.Forms.CheckBox();
            this.importButton = new System.Windows.Forms.Button();
            this.updateSigGenOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.digitizerOffsetFileTextBox = new System.Windows.Forms.TextBox();
            this.updateDigitizerOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.useSigGenOffsetAsOffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.sigGenOffsetFileTextBox = new System.Windows.Forms.TextBox();
            this.extrapolateSigGenOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.extrapolateDigitizerOffsetsCheckBox = new System.Windows.Forms.CheckBox();
            this.useDigitizerOffsetAsOffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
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
            this.toolTip1.SetToolTip(this.hardwareComboBox, "The hardware configuration defining the PXI modules in the rack to be calibrated.");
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
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Template Loss Data File";
            // 
            // templateFileTextBox
            // 
            this.templateFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.templateFileTextBox.Location = new System.Drawing.Point(171, 19);
            this.templateFileTextBox.Name = "templateFileTextBox";
            this.templateFileTextBox.Size = new System.Drawing.Size(278, 20);
            this.templateFileTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.templateFileTextBox, "Defines the name of a file containing a template of the loss data that is required.\r\nThe losses will be calibrated for the ports and frequencies that are defined in this file.");
            this.templateFileTextBox.TextChanged += new System.EventHandler(this.templateFileTextBox_TextChanged);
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
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(456, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "dB";
            // 
            // dutPortLossTextBox
            // 
            this.dutPortLossTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutPortLossTextBox.Location = new System.Drawing.Point(326, 17);
            this.dutPortLossTextBox.Name = "dutPortLossTextBox";
            this.dutPortLossTextBox.Size = new System.Drawing.Size(109, 20);
            this.dutPortLossTextBox.TabIndex = 12;
            this.toolTip1.SetToolTip(this.dutPortLossTextBox, resources.GetString("dutPortLossTextBox.ToolTip"));
            this.dutPortLossTextBox.TextChanged += new System.EventHandler(this.dutPortLossTextBox_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(260, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Nominal loss between DCC port and calibration plane:";
            this.toolTip1.SetToolTip(this.label7, "The nominal loss between the DCC port and the calibration point (the DUT port).\r\nThis may be due to one or more external pads and/or splitters together with the associated cables between these points.");
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(456, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "dB";
            // 
            // dutCableLossTextBox
            // 
            this.dutCableLossTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dutCableLossTextBox.Location = new System.Drawing.Point(326, 60);
            this.dutCableLossTextBox.Name = "dutCableLossTextBox";
            this.dutCableLossTextBox.Size = new System.Drawing.Size(111, 20);
            this.dutCableLossTextBox.TabIndex = 15;
            this.toolTip1.SetToolTip(this.dutCableLossTextBox, resources.GetString("dutCableLossTextBox.ToolTip"));
            this.dutCableLossTextBox.TextChanged += new System.EventHandler(this.dutCableLossTextBox_TextChanged);
            // 
            // browseTemplateFileButton
            // 
            this.browseTemplateFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseTemplateFileButton.Location = new System.Drawing.Point(467, 17);
            this.browseTemplateFileButton.Name = "browseTemplateFileButton";
            this.browseTemplateFileButton.Size = new System.Drawing.Size(75, 23);
            this.browseTemplateFileButton.TabIndex = 4;
            this.browseTemplateFileButton.Text = "Browse...";
            this.browseTemplateFileButton.UseVisualStyleBackColor = true;
            this.browseTemplateFileButton.Click += new System.EventHandler(this.browseTemplateFileButton_Click);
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
            this.startButton.Location = new System.Drawing.Point(199, 450);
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
            this.closeButton.Location = new System.Drawing.Point(298, 450);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 22;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // browseTemplateFileDialog
            // 
            this.browseTemplateFileDialog.DefaultExt = "xml";
            this.browseTemplateFileDialog.Filter = "XML Files|*.xml|All Files|*.*";
            this.browseTemplateFileDialog.RestoreDirectory = true;
            this.browseTemplateFileDialog.Title = "Select Template Loss Data File";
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
            this.fixedCableLossRadioButton.Location = new System.Drawing.Point(33, 63);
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
            this.variableCableLossRadioButton.Location = new System.Drawing.Point(33, 86);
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
            this.lossListView.Location = new System.Drawing.Point(168, 86);
            this.lossListView.MultiSelect = false;
            this.lossListView.Name = "lossListView";
            this.lossListView.Size = new System.Drawing.Size(267, 118);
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
            this.addLossButton.Location = new System.Drawing.Point(441, 86);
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
            this.removeLossButton.Location = new System.Drawing.Point(441, 115);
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
            this.extrapolateDutCableLossCheckBox.Location = new System.Drawing.Point(168, 210);
            this.extrapolateDutCableLossCheckBox.Name = "extrapolateDutCableLossCheckBox";
            this.extrapolateDutCableLossCheckBox.Size = new System.Drawing.Size(255, 17);
            this.extrapolateDutCableLossCheckBox.TabIndex = 22;
            this.extrapolateDutCableLossCheckBox.Text = "Extrapolate loss outside defined frequency range";
            this.toolTip1.SetToolTip(this.extrapolateDutCableLossCheckBox, resources.GetString("extrapolateDutCableLossCheckBox.ToolTip"));
            this.extrapolateDutCableLossCheckBox.UseVisualStyleBackColor = true;
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Location = new System.Drawing.Point(442, 144);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 23;
            this.importButton.Text = "Import...";
            this.toolTip1.SetToolTip(this.importButton, "Import the DUT Cable Loss values from a CSV file.");
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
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
            // digitizerOffsetFileTextBox
            // 
            this.digitizerOffsetFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitizerOffsetFileTextBox.Location = new System.Drawing.Point(167, 41);
            this.digitizerOffsetFileTextBox.Name = "digitizerOffsetFileTextBox";
            this.digitizerOffsetFileTextBox.Size = new System.Drawing.Size(258, 20);
            this.digitizerOffsetFileTextBox.TabIndex = 27;
            this.toolTip1.SetToolTip(this.digitizerOffsetFileTextBox, "The name of the file containing digitizer system offset values in CSV format (frequency, offset). The offset should be positive if the value measured by the digitizer is higher than the input level.");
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
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(203, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Loss between calibration plane and DUT:";
            this.toolTip1.SetToolTip(this.label4, "The fixed or frequency-dependent loss of the external cable between the DUT calibration point and the DUT.\r\n");
            // 
            // useSigGenOffsetAsOffsetCheckBox
            // 
            this.useSigGenOffsetAsOffsetCheckBox.AutoSize = true;
            this.useSigGenOffsetAsOffsetCheckBox.Location = new System.Drawing.Point(16, 67);
            this.useSigGenOffsetAsOffsetCheckBox.Name = "useSigGenOffsetAsOffsetCheckBox";
            this.useSigGenOffsetAsOffsetCheckBox.Size = new System.Drawing.Size(292, 17);
            this.useSigGenOffsetAsOffsetCheckBox.TabIndex = 24;
            this.useSigGenOffsetAsOffsetCheckBox.Text = "Apply new values as an offset to existing calibration data";
            this.useSigGenOffsetAsOffsetCheckBox.UseVisualStyleBackColor = true;
            // 
            // sigGenOffsetFileTextBox
            // 
            this.sigGenOffsetFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sigGenOffsetFileTextBox.Location = new System.Drawing.Point(167, 41);
            this.sigGenOffsetFileTextBox.Name = "sigGenOffsetFileTextBox";
            this.sigGenOffsetFileTextBox.Size = new System.Drawing.Size(258, 20);
            this.sigGenOffsetFileTextBox.TabIndex = 27;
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
            this.extrapolateDigitizerOffsetsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useDigitizerOffsetAsOffsetCheckBox
            // 
            this.useDigitizerOffsetAsOffsetCheckBox.AutoSize = true;
            this.useDigitizerOffsetAsOffsetCheckBox.Location = new System.Drawing.Point(16, 67);
            this.useDigitizerOffsetAsOffsetCheckBox.Name = "useDigitizerOffsetAsOffsetCheckBox";
            this.useDigitizerOffsetAsOffsetCheckBox.Size = new System.Drawing.Size(292, 17);
            this.useDigitizerOffsetAsOffsetCheckBox.TabIndex = 24;
            this.useDigitizerOffsetAsOffsetCheckBox.Text = "Apply new values as an offset to existing calibration data";
            this.useDigitizerOffsetAsOffsetCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.templateFileTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.outputFileTextBox);
            this.groupBox1.Controls.Add(this.browseTemplateFileButton);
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
            this.groupBox2.Controls.Add(this.importButton);
            this.groupBox2.Controls.Add(this.extrapolateDutCableLossCheckBox);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.lossListView);
            this.groupBox2.Controls.Add(this.removeLossButton);
            this.groupBox2.Controls.Add(this.addLossButton);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.variableCableLossRadioButton);
            this.groupBox2.Controls.Add(this.dutPortLossTextBox);
            this.groupBox2.Controls.Add(this.fixedCableLossRadioButton);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.dutCableLossTextBox);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(535, 293);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Loss Data";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.Location = new System.Drawing.Point(15, 231);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(512, 59);
            this.label9.TabIndex = 21;
            this.label9.Text = resources.GetString("label9.Text");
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
            this.sigGenOffsetsGroupBox.Size = new System.Drawing.Size(529, 140);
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
            this.digitizerOffsetsGroupBox.Location = new System.Drawing.Point(3, 149);
            this.digitizerOffsetsGroupBox.Name = "digitizerOffsetsGroupBox";
            this.digitizerOffsetsGroupBox.Size = new System.Drawing.Size(529, 141);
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
            this.tabControl1.Size = new System.Drawing.Size(549, 325);
            this.tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(541, 299);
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
            this.tabPage2.Size = new System.Drawing.Size(541, 299);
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(535, 293);
            this.tableLayoutPanel1.TabIndex = 27;
            // 
            // LossCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 482);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.hardwareComboBox);
            this.Controls.Add(this.label3);
            this.MinimumSize = new System.Drawing.Size(588, 520);
            this.Name = "LossCalibrationForm";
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

        #endregion

        private System.Windows.Forms.ComboBox hardwareComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox templateFileTextBox;
        private System.Windows.Forms.TextBox outputFileTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox dutPortLossTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox dutCableLossTextBox;
        private System.Windows.Forms.Button browseTemplateFileButton;
        private System.Windows.Forms.Button browseOutputFileButton;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.OpenFileDialog browseTemplateFileDialog;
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
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox extrapolateDutCableLossCheckBox;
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
        private System.Windows.Forms.OpenFileDialog browseSigGenOffsetsFileDialog;
        private System.Windows.Forms.OpenFileDialog browseDigitizerOffsetsFileDialog;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label4;
    }
}
