/*
 * Edits a custom measurement module configuration, held in a single CustomMeasModuleXML object,
 * through a five-tab Windows Forms window: general properties, enumerations, settings, measurement
 * IDs and results. Tab controls edit that shared object in place through property grids and
 * data-bound grids, and handlers set its IsModified flag so New, Open and closing can warn about
 * unsaved work. ValidateConfigFile refreshes the error list at the bottom of the window after
 * loads, focus changes and menu actions, and every generation step refuses to run while it reports
 * errors. Saving writes the XML with XmlSerializer and then goes straight on to compiling the GUI
 * definitions DLL. The populating flag keeps the combo selection handlers quiet while lists are
 * rebuilt, and the static GuiListNames lists of enumeration types and measurement names are
 * rebuilt after each change to those collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace CustomDllEditor
{
	/// <summary>
	/// Main window; its constructor wires the designer controls to a fresh blank configuration, and
	/// Open or New later replace configFile and rebuild every tab through PopulateGui.
	/// </summary>
	public class MainForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabMeasurements;
		private System.Windows.Forms.DataGridView measurementGrid;
		private System.Windows.Forms.ToolStripMenuItem generationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem gUIDllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem customDLLTemplateToolStripMenuItem;
		/// <summary>
		/// Reused between template generations, so its SelectedPath keeps the last chosen folder
		/// and is only seeded from the XML file's folder while it is still empty.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog customDllFolderDlg;
		private System.Windows.Forms.PropertyGrid generalProperties;
		/// <summary>
		/// The measurement columns bind to the DisplayName and id properties of each measurement;
		/// the constructor sets their value types to String and UInt32.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn measurementNameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn measurementNumberColumn;
		private System.Windows.Forms.ListBox errorList;
		private System.Windows.Forms.TabPage tabEnumerations;
		private System.Windows.Forms.SplitContainer enumSplitContainer;
		private System.Windows.Forms.TabPage tabSettings;
		private System.Windows.Forms.TabPage tabResults;
		private System.Windows.Forms.Button enumAddButton;
		private System.Windows.Forms.Button enumDeleteButton;
		private System.Windows.Forms.Button enumRenameButton;
		private System.Windows.Forms.ComboBox enumNameCombo;
		private System.Windows.Forms.DataGridView enumGrid;
		/// <summary>
		/// The enumeration grid columns bind to each member's name and value; the value column
		/// accepts at most 10 characters and is typed UInt32 by the constructor.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.SplitContainer settingsSsplitContainer;
		private System.Windows.Forms.Button settingsAddButton;
		private System.Windows.Forms.Button settingsDeleteButton;
		private System.Windows.Forms.Button settingsRenameButton;
		private System.Windows.Forms.ComboBox settingsNameCombo;
		private System.Windows.Forms.SplitContainer resultSplitContainer;
		private System.Windows.Forms.Button resultAddButton;
		private System.Windows.Forms.Button resultDeleteButton;
		private System.Windows.Forms.Button resultRenameButton;
		private System.Windows.Forms.ComboBox resultNameCombo;
		private System.Windows.Forms.PropertyGrid resultProperties;
		private System.Windows.Forms.PropertyGrid settingsProperties;
		private System.Windows.Forms.ToolStripMenuItem validateConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showHelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.HelpProvider helpProvider;

		/// <summary>
		/// The configuration being edited; every tab reads and writes this object directly, so
		/// replacing it requires PopulateGui to rebind the controls.
		/// </summary>
		private	CustomMeasModuleXML		configFile;
		/// <summary>
		/// Empty until Open or a Save dialog supplies a path; while empty, SaveFile asks for a file
		/// name and the DLL dialog takes its default name from the module name.
		/// </summary>
		private	String					currentFileName;
		/// <summary>
		/// True while PopulateGui or a selection handler is rebuilding controls; most handlers
		/// return early while it is set, so programmatic selection changes do not re-enter them.
		/// </summary>
		private bool					populating;
		/// <summary>
		/// Reset by the constructor and New but not by Open; decides the second argument passed to
		/// the template writer.
		/// </summary>
		private bool                    hasBackedUp;
		/// <summary>
		/// Help file opened by the View Help menu; helpProvider.HelpNamespace is set to the same
		/// name separately, so both must change together.
		/// </summary>
		private static String			helpFile = "afPtCustom.chm";

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed designer components are released here, and only when called from
			// Dispose rather than from a finalizer.
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Initialise the Windows Form Designer
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.validateConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gUIDllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.customDLLTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.generalProperties = new System.Windows.Forms.PropertyGrid();
			this.tabEnumerations = new System.Windows.Forms.TabPage();
			this.enumSplitContainer = new System.Windows.Forms.SplitContainer();
			this.enumAddButton = new System.Windows.Forms.Button();
			this.enumDeleteButton = new System.Windows.Forms.Button();
			this.enumRenameButton = new System.Windows.Forms.Button();
			this.enumNameCombo = new System.Windows.Forms.ComboBox();
			this.enumGrid = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.settingsSsplitContainer = new System.Windows.Forms.SplitContainer();
			this.settingsAddButton = new System.Windows.Forms.Button();
			this.settingsDeleteButton = new System.Windows.Forms.Button();
			this.settingsRenameButton = new System.Windows.Forms.Button();
			this.settingsNameCombo = new System.Windows.Forms.ComboBox();
			this.settingsProperties = new System.Windows.Forms.PropertyGrid();
			this.tabMeasurements = new System.Windows.Forms.TabPage();
			this.measurementGrid = new System.Windows.Forms.DataGridView();
			this.measurementNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.measurementNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabResults = new System.Windows.Forms.TabPage();
			this.resultSplitContainer = new System.Windows.Forms.SplitContainer();
			this.resultAddButton = new System.Windows.Forms.Button();
			this.resultDeleteButton = new System.Windows.Forms.Button();
			this.resultRenameButton = new System.Windows.Forms.Button();
			this.resultNameCombo = new System.Windows.Forms.ComboBox();
			this.resultProperties = new System.Windows.Forms.PropertyGrid();
			this.customDllFolderDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.errorList = new System.Windows.Forms.ListBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.menuStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabEnumerations.SuspendLayout();
			this.enumSplitContainer.Panel1.SuspendLayout();
			this.enumSplitContainer.Panel2.SuspendLayout();
			this.enumSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.enumGrid)).BeginInit();
			this.tabSettings.SuspendLayout();
			this.settingsSsplitContainer.Panel1.SuspendLayout();
			this.settingsSsplitContainer.Panel2.SuspendLayout();
			this.settingsSsplitContainer.SuspendLayout();
			this.tabMeasurements.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.measurementGrid)).BeginInit();
			this.tabResults.SuspendLayout();
			this.resultSplitContainer.Panel1.SuspendLayout();
			this.resultSplitContainer.Panel2.SuspendLayout();
			this.resultSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.generationToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(690, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.newToolStripMenuItem.Text = "&New";
			this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.openToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.openToolStripMenuItem.Text = "&Open";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(137, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.exitToolStripMenuItem.Text = "&Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// generationToolStripMenuItem
			// 
			this.generationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.validateConfigurationToolStripMenuItem,
            this.gUIDllToolStripMenuItem,
            this.customDLLTemplateToolStripMenuItem});
			this.generationToolStripMenuItem.Name = "generationToolStripMenuItem";
			this.generationToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
			this.generationToolStripMenuItem.Text = "&Generation";
			// 
			// validateConfigurationToolStripMenuItem
			// 
			this.validateConfigurationToolStripMenuItem.Name = "validateConfigurationToolStripMenuItem";
			this.validateConfigurationToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.validateConfigurationToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.validateConfigurationToolStripMenuItem.Text = "Validate Configuration";
			this.validateConfigurationToolStripMenuItem.Click += new System.EventHandler(this.validateConfigurationToolStripMenuItem_Click);
			// 
			// gUIDllToolStripMenuItem
			// 
			this.gUIDllToolStripMenuItem.Name = "gUIDllToolStripMenuItem";
			this.gUIDllToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.gUIDllToolStripMenuItem.Text = "GUI Definitions DLL";
			this.gUIDllToolStripMenuItem.Click += new System.EventHandler(this.gUIDllToolStripMenuItem_Click);
			// 
			// customDLLTemplateToolStripMenuItem
			// 
			this.customDLLTemplateToolStripMenuItem.Name = "customDLLTemplateToolStripMenuItem";
			this.customDLLTemplateToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.customDLLTemplateToolStripMenuItem.Text = "Custom Measurement DLL Template";
			this.customDLLTemplateToolStripMenuItem.Click += new System.EventHandler(this.customDLLTemplateToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHelpToolStripMenuItem,
            this.toolStripMenuItem2,
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// showHelpToolStripMenuItem
			// 
			this.showHelpToolStripMenuItem.Name = "showHelpToolStripMenuItem";
			this.showHelpToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
			this.showHelpToolStripMenuItem.Text = "View &Help";
			this.showHelpToolStripMenuItem.Click += new System.EventHandler(this.showHelpToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(117, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
			this.aboutToolStripMenuItem.Text = "&About...";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.tabGeneral);
			this.tabControl.Controls.Add(this.tabEnumerations);
			this.tabControl.Controls.Add(this.tabSettings);
			this.tabControl.Controls.Add(this.tabMeasurements);
			this.tabControl.Controls.Add(this.tabResults);
			this.helpProvider.SetHelpKeyword(this.tabControl, "");
			this.helpProvider.SetHelpNavigator(this.tabControl, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabControl.Location = new System.Drawing.Point(12, 27);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.helpProvider.SetShowHelp(this.tabControl, true);
			this.tabControl.Size = new System.Drawing.Size(666, 348);
			this.tabControl.TabIndex = 1;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabGeneral
			// 
			this.tabGeneral.BackColor = System.Drawing.Color.Transparent;
			this.tabGeneral.Controls.Add(this.generalProperties);
			this.helpProvider.SetHelpKeyword(this.tabGeneral, "General properties");
			this.helpProvider.SetHelpNavigator(this.tabGeneral, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(9);
			this.helpProvider.SetShowHelp(this.tabGeneral, true);
			this.tabGeneral.Size = new System.Drawing.Size(658, 322);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			this.tabGeneral.UseVisualStyleBackColor = true;
			// 
			// generalProperties
			// 
			this.generalProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.generalProperties.Enabled = false;
			this.helpProvider.SetHelpKeyword(this.generalProperties, "General properties");
			this.helpProvider.SetHelpNavigator(this.generalProperties, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.generalProperties.Location = new System.Drawing.Point(12, 12);
			this.generalProperties.Name = "generalProperties";
			this.helpProvider.SetShowHelp(this.generalProperties, true);
			this.generalProperties.Size = new System.Drawing.Size(634, 298);
			this.generalProperties.TabIndex = 6;
			this.generalProperties.Validated += new System.EventHandler(this.properties_Validated);
			// 
			// tabEnumerations
			// 
			this.tabEnumerations.BackColor = System.Drawing.Color.Transparent;
			this.tabEnumerations.Controls.Add(this.enumSplitContainer);
			this.helpProvider.SetHelpKeyword(this.tabEnumerations, "Enumerations page");
			this.helpProvider.SetHelpNavigator(this.tabEnumerations, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabEnumerations.Location = new System.Drawing.Point(4, 22);
			this.tabEnumerations.Name = "tabEnumerations";
			this.helpProvider.SetShowHelp(this.tabEnumerations, true);
			this.tabEnumerations.Size = new System.Drawing.Size(658, 322);
			this.tabEnumerations.TabIndex = 5;
			this.tabEnumerations.Text = "Enumerations";
			this.tabEnumerations.UseVisualStyleBackColor = true;
			// 
			// enumSplitContainer
			// 
			this.enumSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.enumSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.enumSplitContainer.Name = "enumSplitContainer";
			// 
			// enumSplitContainer.Panel1
			// 
			this.enumSplitContainer.Panel1.Controls.Add(this.enumAddButton);
			this.enumSplitContainer.Panel1.Controls.Add(this.enumDeleteButton);
			this.enumSplitContainer.Panel1.Controls.Add(this.enumRenameButton);
			this.enumSplitContainer.Panel1.Controls.Add(this.enumNameCombo);
			// 
			// enumSplitContainer.Panel2
			// 
			this.enumSplitContainer.Panel2.Controls.Add(this.enumGrid);
			this.enumSplitContainer.Size = new System.Drawing.Size(658, 322);
			this.enumSplitContainer.SplitterDistance = 196;
			this.enumSplitContainer.TabIndex = 0;
			// 
			// enumAddButton
			// 
			this.enumAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.enumAddButton.Location = new System.Drawing.Point(12, 290);
			this.enumAddButton.Name = "enumAddButton";
			this.enumAddButton.Size = new System.Drawing.Size(56, 23);
			this.enumAddButton.TabIndex = 7;
			this.enumAddButton.Text = "Add";
			this.enumAddButton.UseVisualStyleBackColor = true;
			this.enumAddButton.Click += new System.EventHandler(this.enumAddButton_Click);
			// 
			// enumDeleteButton
			// 
			this.enumDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.enumDeleteButton.Enabled = false;
			this.enumDeleteButton.Location = new System.Drawing.Point(136, 290);
			this.enumDeleteButton.Name = "enumDeleteButton";
			this.enumDeleteButton.Size = new System.Drawing.Size(56, 23);
			this.enumDeleteButton.TabIndex = 6;
			this.enumDeleteButton.Text = "Delete";
			this.enumDeleteButton.UseVisualStyleBackColor = true;
			this.enumDeleteButton.Click += new System.EventHandler(this.enumDeleteButton_Click);
			// 
			// enumRenameButton
			// 
			this.enumRenameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.enumRenameButton.Enabled = false;
			this.enumRenameButton.Location = new System.Drawing.Point(74, 290);
			this.enumRenameButton.Name = "enumRenameButton";
			this.enumRenameButton.Size = new System.Drawing.Size(56, 23);
			this.enumRenameButton.TabIndex = 5;
			this.enumRenameButton.Text = "Rename";
			this.enumRenameButton.UseVisualStyleBackColor = true;
			this.enumRenameButton.Click += new System.EventHandler(this.enumRenameButton_Click);
			// 
			// enumNameCombo
			// 
			this.enumNameCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.enumNameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.enumNameCombo.Enabled = false;
			this.enumNameCombo.FormattingEnabled = true;
			this.enumNameCombo.Location = new System.Drawing.Point(12, 12);
			this.enumNameCombo.Name = "enumNameCombo";
			this.enumNameCombo.Size = new System.Drawing.Size(180, 272);
			this.enumNameCombo.TabIndex = 4;
			this.enumNameCombo.SelectedIndexChanged += new System.EventHandler(this.enumNameCombo_SelectedIndexChanged);
			// 
			// enumGrid
			// 
			this.enumGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.enumGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.enumGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
			this.enumGrid.Enabled = false;
			this.enumGrid.Location = new System.Drawing.Point(4, 12);
			this.enumGrid.Name = "enumGrid";
			this.enumGrid.Size = new System.Drawing.Size(442, 298);
			this.enumGrid.TabIndex = 1;
			this.enumGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.enumGrid_DataError);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "name";
			this.dataGridViewTextBoxColumn1.HeaderText = "Name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 200;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "value";
			this.dataGridViewTextBoxColumn2.HeaderText = "Value";
			this.dataGridViewTextBoxColumn2.MaxInputLength = 10;
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// tabSettings
			// 
			this.tabSettings.BackColor = System.Drawing.Color.Transparent;
			this.tabSettings.Controls.Add(this.settingsSsplitContainer);
			this.helpProvider.SetHelpKeyword(this.tabSettings, "Settings page");
			this.helpProvider.SetHelpNavigator(this.tabSettings, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabSettings.Location = new System.Drawing.Point(4, 22);
			this.tabSettings.Name = "tabSettings";
			this.helpProvider.SetShowHelp(this.tabSettings, true);
			this.tabSettings.Size = new System.Drawing.Size(658, 322);
			this.tabSettings.TabIndex = 6;
			this.tabSettings.Text = "Settings";
			this.tabSettings.UseVisualStyleBackColor = true;
			// 
			// settingsSsplitContainer
			// 
			this.settingsSsplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.settingsSsplitContainer.Location = new System.Drawing.Point(0, 0);
			this.settingsSsplitContainer.Name = "settingsSsplitContainer";
			// 
			// settingsSsplitContainer.Panel1
			// 
			this.settingsSsplitContainer.Panel1.Controls.Add(this.settingsAddButton);
			this.settingsSsplitContainer.Panel1.Controls.Add(this.settingsDeleteButton);
			this.settingsSsplitContainer.Panel1.Controls.Add(this.settingsRenameButton);
			this.settingsSsplitContainer.Panel1.Controls.Add(this.settingsNameCombo);
			// 
			// settingsSsplitContainer.Panel2
			// 
			this.settingsSsplitContainer.Panel2.Controls.Add(this.settingsProperties);
			this.settingsSsplitContainer.Size = new System.Drawing.Size(658, 322);
			this.settingsSsplitContainer.SplitterDistance = 196;
			this.settingsSsplitContainer.TabIndex = 0;
			// 
			// settingsAddButton
			// 
			this.settingsAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.settingsAddButton.Location = new System.Drawing.Point(8, 289);
			this.settingsAddButton.Name = "settingsAddButton";
			this.settingsAddButton.Size = new System.Drawing.Size(56, 23);
			this.settingsAddButton.TabIndex = 11;
			this.settingsAddButton.Text = "Add";
			this.settingsAddButton.UseVisualStyleBackColor = true;
			this.settingsAddButton.Click += new System.EventHandler(this.settingsAddButton_Click);
			// 
			// settingsDeleteButton
			// 
			this.settingsDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.settingsDeleteButton.Enabled = false;
			this.settingsDeleteButton.Location = new System.Drawing.Point(132, 289);
			this.settingsDeleteButton.Name = "settingsDeleteButton";
			this.settingsDeleteButton.Size = new System.Drawing.Size(56, 23);
			this.settingsDeleteButton.TabIndex = 10;
			this.settingsDeleteButton.Text = "Delete";
			this.settingsDeleteButton.UseVisualStyleBackColor = true;
			this.settingsDeleteButton.Click += new System.EventHandler(this.settingsDeleteButton_Click);
			// 
			// settingsRenameButton
			// 
			this.settingsRenameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.settingsRenameButton.Enabled = false;
			this.settingsRenameButton.Location = new System.Drawing.Point(70, 289);
			this.settingsRenameButton.Name = "settingsRenameButton";
			this.settingsRenameButton.Size = new System.Drawing.Size(56, 23);
			this.settingsRenameButton.TabIndex = 9;
			this.settingsRenameButton.Text = "Rename";
			this.settingsRenameButton.UseVisualStyleBackColor = true;
			this.settingsRenameButton.Click += new System.EventHandler(this.settingsRenameButton_Click);
			// 
			// settingsNameCombo
			// 
			this.settingsNameCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.settingsNameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.settingsNameCombo.FormattingEnabled = true;
			this.settingsNameCombo.Location = new System.Drawing.Point(8, 11);
			this.settingsNameCombo.Name = "settingsNameCombo";
			this.settingsNameCombo.Size = new System.Drawing.Size(180, 272);
			this.settingsNameCombo.TabIndex = 8;
			this.settingsNameCombo.SelectedIndexChanged += new System.EventHandler(this.settingsNameCombo_SelectedIndexChanged);
			// 
			// settingsProperties
			// 
			this.settingsProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.settingsProperties.Enabled = false;
			this.settingsProperties.Location = new System.Drawing.Point(7, 12);
			this.settingsProperties.Name = "settingsProperties";
			this.settingsProperties.Size = new System.Drawing.Size(439, 300);
			this.settingsProperties.TabIndex = 4;
			// 
			// tabMeasurements
			// 
			this.tabMeasurements.BackColor = System.Drawing.Color.Transparent;
			this.tabMeasurements.Controls.Add(this.measurementGrid);
			this.helpProvider.SetHelpKeyword(this.tabMeasurements, "Measurement IDs page");
			this.helpProvider.SetHelpNavigator(this.tabMeasurements, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabMeasurements.Location = new System.Drawing.Point(4, 22);
			this.tabMeasurements.Name = "tabMeasurements";
			this.tabMeasurements.Padding = new System.Windows.Forms.Padding(9);
			this.helpProvider.SetShowHelp(this.tabMeasurements, true);
			this.tabMeasurements.Size = new System.Drawing.Size(658, 322);
			this.tabMeasurements.TabIndex = 3;
			this.tabMeasurements.Text = "Measurement IDs";
			this.tabMeasurements.UseVisualStyleBackColor = true;
			// 
			// measurementGrid
			// 
			this.measurementGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.measurementGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.measurementGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.measurementNameColumn,
            this.measurementNumberColumn});
			this.measurementGrid.Location = new System.Drawing.Point(12, 12);
			this.measurementGrid.Name = "measurementGrid";
			this.measurementGrid.Size = new System.Drawing.Size(634, 298);
			this.measurementGrid.TabIndex = 0;
			this.measurementGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.measurementGrid_CellValueChanged);
			this.measurementGrid.Validated += new System.EventHandler(this.properties_Validated);
			this.measurementGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.measurementGrid_DataError);
			// 
			// measurementNameColumn
			// 
			this.measurementNameColumn.DataPropertyName = "DisplayName";
			this.measurementNameColumn.HeaderText = "Display Name";
			this.measurementNameColumn.Name = "measurementNameColumn";
			this.measurementNameColumn.Width = 200;
			// 
			// measurementNumberColumn
			// 
			this.measurementNumberColumn.DataPropertyName = "id";
			this.measurementNumberColumn.HeaderText = "Numerical ID";
			this.measurementNumberColumn.Name = "measurementNumberColumn";
			// 
			// tabResults
			// 
			this.tabResults.BackColor = System.Drawing.Color.Transparent;
			this.tabResults.Controls.Add(this.resultSplitContainer);
			this.helpProvider.SetHelpKeyword(this.tabResults, "Results page");
			this.helpProvider.SetHelpNavigator(this.tabResults, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.tabResults.Location = new System.Drawing.Point(4, 22);
			this.tabResults.Name = "tabResults";
			this.helpProvider.SetShowHelp(this.tabResults, true);
			this.tabResults.Size = new System.Drawing.Size(658, 322);
			this.tabResults.TabIndex = 7;
			this.tabResults.Text = "Results";
			this.tabResults.UseVisualStyleBackColor = true;
			// 
			// resultSplitContainer
			// 
			this.resultSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.resultSplitContainer.Name = "resultSplitContainer";
			// 
			// resultSplitContainer.Panel1
			// 
			this.resultSplitContainer.Panel1.Controls.Add(this.resultAddButton);
			this.resultSplitContainer.Panel1.Controls.Add(this.resultDeleteButton);
			this.resultSplitContainer.Panel1.Controls.Add(this.resultRenameButton);
			this.resultSplitContainer.Panel1.Controls.Add(this.resultNameCombo);
			// 
			// resultSplitContainer.Panel2
			// 
			this.resultSplitContainer.Panel2.Controls.Add(this.resultProperties);
			this.resultSplitContainer.Size = new System.Drawing.Size(658, 322);
			this.resultSplitContainer.SplitterDistance = 196;
			this.resultSplitContainer.TabIndex = 0;
			// 
			// resultAddButton
			// 
			this.resultAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.resultAddButton.Location = new System.Drawing.Point(8, 289);
			this.resultAddButton.Name = "resultAddButton";
			this.resultAddButton.Size = new System.Drawing.Size(56, 23);
			this.resultAddButton.TabIndex = 11;
			this.resultAddButton.Text = "Add";
			this.resultAddButton.UseVisualStyleBackColor = true;
			this.resultAddButton.Click += new System.EventHandler(this.resultAddButton_Click);
			// 
			// resultDeleteButton
			// 
			this.resultDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.resultDeleteButton.Enabled = false;
			this.resultDeleteButton.Location = new System.Drawing.Point(132, 289);
			this.resultDeleteButton.Name = "resultDeleteButton";
			this.resultDeleteButton.Size = new System.Drawing.Size(56, 23);
			this.resultDeleteButton.TabIndex = 10;
			this.resultDeleteButton.Text = "Delete";
			this.resultDeleteButton.UseVisualStyleBackColor = true;
			this.resultDeleteButton.Click += new System.EventHandler(this.resultDeleteButton_Click);
			// 
			// resultRenameButton
			// 
			this.resultRenameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.resultRenameButton.Enabled = false;
			this.resultRenameButton.Location = new System.Drawing.Point(70, 289);
			this.resultRenameButton.Name = "resultRenameButton";
			this.resultRenameButton.Size = new System.Drawing.Size(56, 23);
			this.resultRenameButton.TabIndex = 9;
			this.resultRenameButton.Text = "Rename";
			this.resultRenameButton.UseVisualStyleBackColor = true;
			this.resultRenameButton.Click += new System.EventHandler(this.resultRenameButton_Click);
			// 
			// resultNameCombo
			// 
			this.resultNameCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resultNameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.resultNameCombo.Enabled = false;
			this.resultNameCombo.FormattingEnabled = true;
			this.resultNameCombo.Location = new System.Drawing.Point(8, 11);
			this.resultNameCombo.Name = "resultNameCombo";
			this.resultNameCombo.Size = new System.Drawing.Size(180, 272);
			this.resultNameCombo.TabIndex = 8;
			this.resultNameCombo.SelectedIndexChanged += new System.EventHandler(this.resultNameCombo_SelectedIndexChanged);
			// 
			// resultProperties
			// 
			this.resultProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resultProperties.Enabled = false;
			this.resultProperties.Location = new System.Drawing.Point(8, 12);
			this.resultProperties.Name = "resultProperties";
			this.resultProperties.Size = new System.Drawing.Size(435, 298);
			this.resultProperties.TabIndex = 6;
			// 
			// customDllFolderDlg
			// 
			this.customDllFolderDlg.Description = "Custom Measurement DLL Template folder";
			// 
			// errorList
			// 
			this.errorList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.errorList.FormattingEnabled = true;
			this.helpProvider.SetHelpKeyword(this.errorList, "Validate configuration");
			this.helpProvider.SetHelpNavigator(this.errorList, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.errorList.Location = new System.Drawing.Point(12, 381);
			this.errorList.Name = "errorList";
			this.helpProvider.SetShowHelp(this.errorList, true);
			this.errorList.Size = new System.Drawing.Size(666, 69);
			this.errorList.TabIndex = 2;
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "afPtCustom.chm";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(690, 463);
			this.Controls.Add(this.errorList);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.menuStrip);
			this.helpProvider.SetHelpKeyword(this, "Custom DLL Configuration Editor");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.helpProvider.SetShowHelp(this, true);
			this.Text = "PXI Maestro Custom DLL Configuration Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabEnumerations.ResumeLayout(false);
			this.enumSplitContainer.Panel1.ResumeLayout(false);
			this.enumSplitContainer.Panel2.ResumeLayout(false);
			this.enumSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.enumGrid)).EndInit();
			this.tabSettings.ResumeLayout(false);
			this.settingsSsplitContainer.Panel1.ResumeLayout(false);
			this.settingsSsplitContainer.Panel2.ResumeLayout(false);
			this.settingsSsplitContainer.ResumeLayout(false);
			this.tabMeasurements.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.measurementGrid)).EndInit();
			this.tabResults.ResumeLayout(false);
			this.resultSplitContainer.Panel1.ResumeLayout(false);
			this.resultSplitContainer.Panel2.ResumeLayout(false);
			this.resultSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Shows one error box whose text is the title, the outer message, then the message of each
		/// inner exception in turn, outermost first.
		/// </summary>
		private void ReportException(String title, Exception ex)
		{
			StringBuilder builder = new StringBuilder(title);
			builder.AppendLine();
			builder.AppendLine(ex.Message);
			// Walks the whole InnerException chain; inner exceptions with empty messages are
			// skipped so the box has no blank lines, but the outer message is always added.
			while (null != ex.InnerException)
			{
				ex = ex.InnerException;
				if (! String.IsNullOrEmpty(ex.Message))
				{
					builder.AppendLine(ex.Message);
				}
			}
			MessageBox.Show(builder.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Rebuilds every tab from configFile, or clears and disables them when it is null; any
		/// exception is shown as a read error rather than propagated.
		/// </summary>
		private void PopulateGui()
		{
			populating = true;
			try
			{
				// Runs first so the error list matches the configuration being displayed even if
				// filling the controls fails later.
				ValidateConfigFile();
				// With no configuration, every list is emptied and the edit controls disabled,
				// though the Add buttons stay enabled.
				if (null == configFile)
				{
					generalProperties.Enabled = false;
					generalProperties.SelectedObject = null;
					enumNameCombo.Text = "";
					enumNameCombo.Items.Clear();
					enumNameCombo.Enabled = false;
					enumGrid.DataSource = null;
					enumGrid.Rows.Clear();
					enumGrid.Enabled = false;
					enumRenameButton.Enabled = false;
					enumDeleteButton.Enabled = false;
					settingsNameCombo.Text = "";
					settingsNameCombo.Items.Clear();
					settingsNameCombo.Enabled = false;
					settingsProperties.Enabled = false;
					settingsProperties.SelectedObject = null;
					settingsRenameButton.Enabled = false;
					settingsDeleteButton.Enabled = false;
					measurementGrid.DataSource = null;
					measurementGrid.Rows.Clear();
					resultNameCombo.Text = "";
					resultNameCombo.Items.Clear();
					resultNameCombo.Enabled = false;
					resultProperties.Enabled = false;
					resultProperties.SelectedObject = null;
					resultRenameButton.Enabled = false;
					resultDeleteButton.Enabled = false;
				}
				else
				{
					generalProperties.Enabled = true;
					generalProperties.SelectedObject = new GeneralProperties(configFile);
					enumNameCombo.Text = "";
					enumNameCombo.Items.Clear();
					enumNameCombo.Enabled = true;
					foreach (CustomMeasModuleEnumerationsEnumeration enumeration in configFile.Enumerations)
					{
						enumNameCombo.Items.Add(enumeration.name);
					}
					enumGrid.DataSource = null;

					// Each enumeration contributes its name and an array form, so an enumeration
					// called Mode adds both "Mode" and "Mode[]" to the type names offered
					// elsewhere.
					List<string> enumTypes = new List<string>();
					foreach (CustomMeasModuleEnumerationsEnumeration enumeration in configFile.Enumerations)
					{
						enumTypes.Add(enumeration.name);
						enumTypes.Add(enumeration.name + "[]");
					}
					GuiListNames.EnumTypes = enumTypes;

					settingsNameCombo.Text = "";
					settingsNameCombo.Items.Clear();
					settingsNameCombo.Enabled = true;
					foreach (CustomMeasModuleSettingsSetting setting in configFile.Settings)
					{
						settingsNameCombo.Items.Add(setting.name);
					}
					settingsProperties.Enabled = false;
					settingsProperties.SelectedObject = null;
					// The measurement list is bound through a BindingSource, so grid edits change
					// the measurement objects inside configFile directly.
					BindingSource bindingSource = new BindingSource();
					bindingSource.DataSource = configFile.Measurements;
					measurementGrid.DataSource = bindingSource;

					// Publishes the current display names for other editors;
					// measurementGrid_CellValueChanged rebuilds this same list after each cell
					// edit.
					List<string> measNames = new List<string>();
					foreach (CustomMeasModuleMeasurementsMeasurement meas in configFile.Measurements)
					{
						measNames.Add(meas.DisplayName);
					}
					GuiListNames.MeasurementNames = measNames;

					resultNameCombo.Text = "";
					resultNameCombo.Items.Clear();
					resultNameCombo.Enabled = true;
					foreach (CustomMeasModuleResultsResult resultMeas in configFile.Results)
					{
						resultNameCombo.Items.Add(resultMeas.name);
					}
					resultProperties.Enabled = false;
					resultProperties.SelectedObject = null;
					// Cleared before selecting the first item of each list so the selection
					// handlers run and bind the grid and property panes; with an empty list
					// nothing is selected and those panes stay disabled.
					populating = false;
					if (0 < enumNameCombo.Items.Count)
						enumNameCombo.SelectedIndex = 0;
					if (0 < settingsNameCombo.Items.Count)
						settingsNameCombo.SelectedIndex = 0;
					if (0 < resultNameCombo.Items.Count)
						resultNameCombo.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				ReportException("Error reading file: ", ex);
			}
			// Also reached after an exception, so a failed populate never leaves the selection
			// handlers switched off.
			populating = false;
		}

		/// <summary>
		/// Returns true when there is nothing to lose (no configuration or no unsaved change) or
		/// when the user answers Yes to discarding changes.
		/// </summary>
		private bool CheckModified()
		{
			if ((null == configFile) || (! configFile.IsModified))
				return true;
			return (DialogResult.Yes == MessageBox.Show("The file has changed. If you continue, those changes will be lost. Do you wish to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning));
		}

		/// <summary>
		/// Returns true only when the XML is written and the GUI DLL is then generated; cancelling
		/// the DLL dialog therefore returns false even though the XML file was saved, which also
		/// keeps the window open when closing.
		/// </summary>
		private bool SaveFile()
		{
			if (ValidateConfigFile())
			{
				// Only the first save of a new configuration asks for a path; later saves
				// overwrite currentFileName without a dialog.
				if (String.IsNullOrEmpty(currentFileName))
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.Title = "Save Custom Module details file";
					saveFileDialog.Filter = "Custom Module details file (*.xml)|*.xml";
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						currentFileName = saveFileDialog.FileName;
					}
					else
					{
						return false;
					}
				}

				try
				{
					// FileMode.Create truncates an existing file, so the previous XML content is
					// replaced in full.
					using (FileStream fs = new FileStream(currentFileName, FileMode.Create))
					{
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomMeasModuleXML));
						xmlSerializer.Serialize(fs, configFile);
						// Cleared only after Serialize returns, so a failed write leaves the
						// configuration marked as changed.
						configFile.IsModified = false;
					}
				}
				catch (Exception ex)
				{
					ReportException("Error saving XML file: ", ex);
					return false;
				}

				//lets try and do the GUI
				return GenerateGuiFile();
			}
			else
			{
				MessageBox.Show("Failed to save the XML Configuration File.\nPlease fix the validation issues and try again.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		/// <summary>
		/// Validates, proposes a DLL name beside the XML file, and compiles the assembly; returns
		/// false on validation failure, dialog cancel or a compile exception.
		/// </summary>
		private bool GenerateGuiFile()
		{
			if (ValidateConfigFile())
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Title = "Generate GUI DLL";
				saveFileDialog.Filter = "GUI DLL (*.dll)|*.dll";
				if (!String.IsNullOrEmpty(currentFileName))
				{
					saveFileDialog.FileName = currentFileName.Substring(0, currentFileName.LastIndexOf('.')) + ".UI.dll";
				}
				else
				{
					// Without a saved file the module's own name is used, for example Meter giving
					// Meter.UI.dll in the dialog's starting folder.
					saveFileDialog.FileName = configFile.name + ".UI.dll";
				}
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						CustomGUIDefinitionsFileWriter.CompileAssembly(configFile, saveFileDialog.FileName);
						return true;
					}
					catch (Exception ex)
					{
						ReportException("Failed to generate the GUI Definitions DLL - ", ex);
					}
				}
			}
			else
			{
				MessageBox.Show("Failed to generate the GUI Definitions DLL.\nPlease fix the validation issues and try again.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		/// <summary>
		/// Clears and refills the error list from configFile.Validate and returns true when that
		/// list is empty; with no configuration it shows nothing and returns true.
		/// </summary>
		private bool ValidateConfigFile()
		{
			errorList.Items.Clear();
			if (null != configFile)
			{
				List<String> errors = configFile.Validate();

				// This warning is shown but does not count as an error, so saving and generation
				// still proceed when it is the only entry.
				if (configFile.IsModified &&
					 !configFile.IsVersionModified)
				{
					errorList.Items.Add("Warning - Configuration has changed, but not GuiDllVersion");
				}
				foreach (string error in errors.ToArray())
				{
					errorList.Items.Add(error);
				}
				return (0 == errors.Count);
			}
			return true;
		}

		/// <summary>
		/// Starts with an empty configuration so every tab is usable at once, then clears the
		/// modified flag so closing an untouched window does not prompt.
		/// </summary>
		public		MainForm()
		{
			configFile = new CustomMeasModuleXML();
			currentFileName = "";
			hasBackedUp = false;

			InitializeComponent();

			// Column types are set after InitializeComponent so the grids convert typed text; text
			// that is not a valid UInt32 in the second column raises DataError, handled below.
			enumGrid.Columns[0].ValueType = typeof(System.String);
			enumGrid.Columns[1].ValueType = typeof(System.UInt32);

			measurementGrid.Columns[0].ValueType = typeof(System.String);
			measurementGrid.Columns[1].ValueType = typeof(System.UInt32);

			PopulateGui();

			configFile.IsModified = false;
		}

		/// <summary>
		/// Replaces the configuration with a blank one after the unsaved-changes check and forgets
		/// the file path, so the next save asks for a name.
		/// </summary>
		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!CheckModified())
			{
				return;
			}
			configFile = new CustomMeasModuleXML();
			currentFileName = "";
			hasBackedUp = false;
			PopulateGui();
		}

		/// <summary>
		/// Loads a chosen XML file into a new configuration, starting the dialog in the current
		/// file's folder when there is one.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!CheckModified())
			{
				return;
			}
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Title = "Open Custom Module details file";
			if (!String.IsNullOrEmpty(currentFileName))
				openFileDialog.InitialDirectory = Path.GetDirectoryName(currentFileName);
			openFileDialog.Filter = "Custom Module details file (*.xml)|*.xml";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Captured before loading so a failure can put back the old object's
				// unsaved-changes flag.
				Boolean wasModified = configFile.IsModified;
				try
				{
					using (FileStream fs = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read))
					{
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomMeasModuleXML));
						configFile = (CustomMeasModuleXML) xmlSerializer.Deserialize(fs);
						configFile.IsModified = false;
						// Run after deserialization and before PopulateGui so the result entries
						// carry measurement names before the Results tab is filled.
						configFile.PopulateResultMeasNames();
						currentFileName = openFileDialog.FileName;
						ValidateConfigFile();
						PopulateGui();
					}
				}
				catch (Exception ex)
				{
					// If deserialization throws, configFile still refers to the previous
					// configuration, which stays loaded.
					configFile.IsModified = wasModified;
					ReportException("Error reading file: ", ex);
				}
			}
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveFile();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void validateConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ValidateConfigFile();
		}
		private void gUIDllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GenerateGuiFile();
		}

		private void customDLLTemplateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (ValidateConfigFile())
			{
				try
				{
					// The first template generation defaults the folder dialog to the XML file's
					// folder; after that the last chosen folder is kept.
					if (String.IsNullOrEmpty(customDllFolderDlg.SelectedPath) && !String.IsNullOrEmpty(currentFileName))
					{
						customDllFolderDlg.SelectedPath = Path.GetDirectoryName(currentFileName);
					}
					if (DialogResult.OK == customDllFolderDlg.ShowDialog())
					{
						CustomDllTemplateWriter writer = new CustomDllTemplateWriter(configFile);
						// The overwrite question is only asked when the writer reports existing
						// files; answering No abandons the generation without writing.
						if (writer.DoesFolderHaveFiles(customDllFolderDlg.SelectedPath) &&
							 DialogResult.No == MessageBox.Show("Selected folder contains files that will be overwritten by generated code files. Proceed?", "File exists", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
						{
							return;
						}
						// The second argument is true only for the first template write since the
						// constructor or New; the flag is then set so later writes pass false.
						writer.WriteFiles(customDllFolderDlg.SelectedPath, !hasBackedUp);
						hasBackedUp = true;
					}
				}
				catch (Exception ex)
				{
					ReportException("Failed to generate the Custom Measurement DLL Template.", ex);
				}
			}
			else
			{
				MessageBox.Show("Failed to generate the Custom Measurement DLL Template.\nPlease fix the validation issues and try again.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Yes saves and keeps the window open if saving fails or is cancelled, Cancel keeps it
		/// open, and No closes without saving.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ((null != configFile) && configFile.IsModified)
			{
				DialogResult result = MessageBox.Show("The configuration has changed. Do you wish to save?", "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (result)
				{
					case DialogResult.Yes:
						e.Cancel = !SaveFile();
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Binds the enumeration grid to the members of the selected enumeration, looked up by
		/// name, and enables the grid and the Rename and Delete buttons only while an item is
		/// selected.
		/// </summary>
		private void enumNameCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != enumNameCombo.SelectedItem)
					{
						// Set while rebinding so events raised by the new data source do not
						// re-enter selection handling.
						populating = true;
						String name = enumNameCombo.SelectedItem.ToString();
						CustomMeasModuleEnumerationsEnumeration group = configFile.GetEnumeration(name);
						if (null != group)
						{
							BindingSource bindingSource = new BindingSource();
							bindingSource.DataSource = group.Member;
							enumGrid.DataSource = bindingSource;
						}
						else
						{
							enumGrid.DataSource = null;
						}
						populating = false;
					}
					else
					{
						enumGrid.DataSource = null;
					}
					enumGrid.Enabled = !(null == enumNameCombo.SelectedItem);
					enumDeleteButton.Enabled = !(null == enumNameCombo.SelectedItem);
					enumRenameButton.Enabled = !(null == enumNameCombo.SelectedItem);
				}
			}
		}

		/// <summary>
		/// Adds an enumeration after asking for its name, then selects it, which runs the selection
		/// handler and binds the empty member grid.
		/// </summary>
		private void enumAddButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					String name = "";
					if (DialogResult.OK == InputForm.Show("Enter name", "Add enumeration", ref name))
					{
						// Empty names and names already in the list (exact, case-sensitive match)
						// are ignored without any message.
						if ((0 < name.Length) && !enumNameCombo.Items.Contains(name))
						{
							CustomMeasModuleEnumerationsEnumeration group = new CustomMeasModuleEnumerationsEnumeration();
							group.name = name;
							configFile.Enumerations.Add(group);
							configFile.IsModified = true;

							int i = enumNameCombo.Items.Add(name);
							List<string> enumTypes = new List<string>();
							foreach (CustomMeasModuleEnumerationsEnumeration enumeration in configFile.Enumerations)
							{
								enumTypes.Add(enumeration.name);
								enumTypes.Add(enumeration.name + "[]");
							}
							GuiListNames.EnumTypes = enumTypes;

							enumNameCombo.Enabled = true;
							enumNameCombo.SelectedValue = name;
							// Setting SelectedIndex is what selects the new entry and fires the
							// selection handler.
							enumNameCombo.SelectedIndex = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames the selected enumeration in the model and in place in the list, then rebuilds
		/// the published enumeration type names so the new name and its [] form appear.
		/// </summary>
		private void enumRenameButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != enumNameCombo.SelectedItem)
					{
						String name = enumNameCombo.SelectedItem.ToString();
						CustomMeasModuleEnumerationsEnumeration group = configFile.GetEnumeration(name);
						if (null != group)
						{
							String newname = group.name;
							if (DialogResult.OK == InputForm.Show("Enter new name", "Rename enumeration", ref newname))
							{
								group.name = newname;
								enumNameCombo.Items[enumNameCombo.SelectedIndex] = newname;

								List<string> enumTypes = new List<string>();
								foreach (CustomMeasModuleEnumerationsEnumeration enumeration in configFile.Enumerations)
								{
									enumTypes.Add(enumeration.name);
									enumTypes.Add(enumeration.name + "[]");
								}
								GuiListNames.EnumTypes = enumTypes;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// After confirmation removes the enumeration from the list and the model, rebuilds the
		/// published type names and marks the configuration changed.
		/// </summary>
		private void enumDeleteButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != enumNameCombo.SelectedItem)
					{
						String name = enumNameCombo.SelectedItem.ToString();
						CustomMeasModuleEnumerationsEnumeration group = configFile.GetEnumeration(name);
						if (null != group)
						{
							if (DialogResult.Yes == MessageBox.Show("This will permanently delete \"" + name + "\".\nDo you wish to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
							{
								enumGrid.Rows.Clear();
								enumNameCombo.Items.Remove(enumNameCombo.SelectedItem);
								enumNameCombo.Text = "";
								configFile.Enumerations.Remove(group);

								List<string> enumTypes = new List<string>();
								foreach (CustomMeasModuleEnumerationsEnumeration enumeration in configFile.Enumerations)
								{
									enumTypes.Add(enumeration.name);
									enumTypes.Add(enumeration.name + "[]");
								}
								GuiListNames.EnumTypes = enumTypes;

								configFile.IsModified = true;
							}
						}
						// Removing the selected item leaves nothing selected, so these disable the
						// grid and buttons; after a refused confirmation they stay enabled.
						enumGrid.Enabled = !(null == enumNameCombo.SelectedItem);
						enumDeleteButton.Enabled = !(null == enumNameCombo.SelectedItem);
						enumRenameButton.Enabled = !(null == enumNameCombo.SelectedItem);
					}
				}
			}
		}

		/// <summary>
		/// A cell value the grid cannot convert, such as letters in the UInt32 value column, is
		/// replaced with "0" instead of showing the default error dialog.
		/// </summary>
		private void enumGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			enumGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "0";
		}

		/// <summary>
		/// Shows the selected setting in the property grid, wrapped in a SettingProperties object
		/// that also receives the whole configuration.
		/// </summary>
		private void settingsNameCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != settingsNameCombo.SelectedItem)
					{
						populating = true;
						String name = settingsNameCombo.SelectedItem.ToString();
						CustomMeasModuleSettingsSetting group = configFile.GetSetting(name);
						if (null != group)
						{
							SettingProperties sp = new SettingProperties(configFile);
							sp.SelectedObject = group;
							settingsProperties.SelectedObject = sp;
						}
						populating = false;
					}
					settingsProperties.Enabled = !(null == settingsNameCombo.SelectedItem);
					settingsDeleteButton.Enabled = !(null == settingsNameCombo.SelectedItem);
					settingsRenameButton.Enabled = !(null == settingsNameCombo.SelectedItem);
				}
			}
		}

		/// <summary>
		/// Same flow as adding an enumeration: empty or duplicate names are ignored, and selecting
		/// the new index shows it in the property grid.
		/// </summary>
		private void settingsAddButton_Click(object sender, EventArgs e)
		{
			if (null != configFile)
			{
				String name = "";
				if (DialogResult.OK == InputForm.Show("Enter name", "Add setting", ref name))
				{
					if ((0 < name.Length) && !settingsNameCombo.Items.Contains(name))
					{
						CustomMeasModuleSettingsSetting setting = new CustomMeasModuleSettingsSetting();
						setting.name = name;
						int i = settingsNameCombo.Items.Add(name);
						configFile.Settings.Add(setting);
						configFile.IsModified = true;

						settingsNameCombo.Enabled = true;
						settingsNameCombo.SelectedValue = name;
						settingsNameCombo.SelectedIndex = i;
					}
				}
			}
		}

		/// <summary>
		/// Renames the selected setting in the model and replaces its list entry at the same index.
		/// </summary>
		private void settingsRenameButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != settingsNameCombo.SelectedItem)
					{
						String name = settingsNameCombo.SelectedItem.ToString();
						CustomMeasModuleSettingsSetting setting = configFile.GetSetting(name);
						if (null != setting)
						{
							String newname = setting.name;
							if (DialogResult.OK == InputForm.Show("Enter new name", "Rename setting", ref newname))
							{
								setting.name = newname;
								settingsNameCombo.Items[settingsNameCombo.SelectedIndex] = newname;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// After confirmation clears the property grid, removes the setting from the list and the
		/// model, and marks the configuration changed.
		/// </summary>
		private void settingsDeleteButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != settingsNameCombo.SelectedItem)
					{
						String name = settingsNameCombo.SelectedItem.ToString();
						CustomMeasModuleSettingsSetting setting = configFile.GetSetting(name);
						if (null != setting)
						{
							if (DialogResult.Yes == MessageBox.Show("This will permanently delete \"" + name + "\".\nDo you wish to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
							{
								settingsProperties.SelectedObject = null;
								settingsNameCombo.Items.Remove(settingsNameCombo.SelectedItem);
								settingsNameCombo.Text = "";
								configFile.Settings.Remove(setting);
								configFile.IsModified = true;
							}
						}
						settingsProperties.Enabled = !(null == settingsNameCombo.SelectedItem);
						settingsDeleteButton.Enabled = !(null == settingsNameCombo.SelectedItem);
						settingsRenameButton.Enabled = !(null == settingsNameCombo.SelectedItem);
					}
				}
			}
		}

		/// <summary>
		/// After any cell edit, republishes the measurement display names and copies the change
		/// into the result entries that refer to that measurement.
		/// </summary>
		private void measurementGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			List<string> measNames = new List<string>();
			foreach (CustomMeasModuleMeasurementsMeasurement meas in configFile.Measurements)
			{
				measNames.Add(meas.DisplayName);
			}
			GuiListNames.MeasurementNames = measNames;
			
			if (e.RowIndex>= 0)
			{
				object cell1 = measurementGrid.Rows[e.RowIndex].Cells[0].Value;
				object cell2 = measurementGrid.Rows[e.RowIndex].Cells[1].Value;
				int resultColumn = 0;
				// In the normal layout cell1 is the String name and cell2 the UInt32 id, giving
				// resultColumn 0; otherwise the two are swapped so cell1 holds the name and
				// resultColumn points at column 1.
				if ((cell2 is System.String) || (!(cell1 is System.String)))
				{
					object c = cell2;
					cell2 = cell1;
					cell1 = c;
					resultColumn = 1;
				}

				String measurementName = null == cell1 ? null : cell1.ToString();
				// A missing id becomes -1; otherwise the id is parsed from its text, so a stored 7
				// gives 7.
				int measurementId = null == cell2 ? -1 : System.Convert.ToInt32(cell2.ToString());
				//Sync the results page if you change a meas name or id
				if (e.ColumnIndex == resultColumn)
				{
					// The name was edited: each result whose id matches this row takes the new
					// name, so renaming id 7 to Power renames every result with id 7.
					foreach (CustomMeasModuleResultsResult result in configFile.Results)
					{
						if (result.MeasurementId == measurementId)
						{
							result.MeasurementName = measurementName;
						}
					}
				}
				else 
				{
					// The id was edited: each result whose name matches this row takes the new id.
					foreach (CustomMeasModuleResultsResult result in configFile.Results)
					{
						if (result.MeasurementName == measurementName)
						{
							result.MeasurementId = measurementId;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unconvertible input, for example text in the Numerical ID column, is replaced with "0".
		/// </summary>
		private void measurementGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			measurementGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "0";
		}

		/// <summary>
		/// Shows the selected result in the property grid through a ResultProperties wrapper whose
		/// Module is set to the whole configuration.
		/// </summary>
		private void resultNameCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != resultNameCombo.SelectedItem)
					{
						populating = true;
						String name = resultNameCombo.SelectedItem.ToString();
						CustomMeasModuleResultsResult group = configFile.GetResult(name);
						if (null != group)
						{
							ResultProperties rp = new ResultProperties();
							rp.SelectedObject = group;
							rp.Module = configFile;
							resultProperties.SelectedObject = rp;
						}
						populating = false;
					}
					resultProperties.Enabled = !(null == resultNameCombo.SelectedItem);
					resultDeleteButton.Enabled = !(null == resultNameCombo.SelectedItem);
					resultRenameButton.Enabled = !(null == resultNameCombo.SelectedItem);
				}
			}
		}

		/// <summary>
		/// Adds a result with the entered name; empty or duplicate names are ignored, and the new
		/// entry is selected.
		/// </summary>
		private void resultAddButton_Click(object sender, EventArgs e)
		{
			if (null != configFile)
			{
				String name = "";
				if (DialogResult.OK == InputForm.Show("Enter name", "Add result", ref name))
				{
					if ((0 < name.Length) && !resultNameCombo.Items.Contains(name))
					{
						CustomMeasModuleResultsResult setting = new CustomMeasModuleResultsResult();
						setting.name = name;
						int i = resultNameCombo.Items.Add(name);
						configFile.Results.Add(setting);
						configFile.IsModified = true;

						resultNameCombo.Enabled = true;
						resultNameCombo.SelectedValue = name;
						resultNameCombo.SelectedIndex = i;
					}
				}
			}
		}

		/// <summary>
		/// Renames the selected result in the model and replaces its list entry at the same index.
		/// </summary>
		private void resultRenameButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != resultNameCombo.SelectedItem)
					{
						String name = resultNameCombo.SelectedItem.ToString();
						CustomMeasModuleResultsResult setting = configFile.GetResult(name);
						if (null != setting)
						{
							String newname = setting.name;
							if (DialogResult.OK == InputForm.Show("Enter new name", "Rename result", ref newname))
							{
								setting.name = newname;
								resultNameCombo.Items[resultNameCombo.SelectedIndex] = newname;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// After confirmation clears the property grid, removes the result from the list and the
		/// model, and marks the configuration changed.
		/// </summary>
		private void resultDeleteButton_Click(object sender, EventArgs e)
		{
			if (!populating)
			{
				if (null != configFile)
				{
					if (null != resultNameCombo.SelectedItem)
					{
						String name = resultNameCombo.SelectedItem.ToString();
						CustomMeasModuleResultsResult setting = configFile.GetResult(name);
						if (null != setting)
						{
							if (DialogResult.Yes == MessageBox.Show("This will permanently delete \"" + name + "\".\nDo you wish to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
							{
								resultProperties.SelectedObject = null;
								resultNameCombo.Items.Remove(resultNameCombo.SelectedItem);
								resultNameCombo.Text = "";
								configFile.Results.Remove(setting);
								configFile.IsModified = true;
							}
						}
						resultProperties.Enabled = !(null == resultNameCombo.SelectedItem);
						resultDeleteButton.Enabled = !(null == resultNameCombo.SelectedItem);
						resultRenameButton.Enabled = !(null == resultNameCombo.SelectedItem);
					}
				}
			}
		}

		/// <summary>
		/// Shared by the general property grid and the measurement grid, so the error list updates
		/// when focus leaves either one.
		/// </summary>
		private void properties_Validated(object sender, EventArgs e)
		{
			ValidateConfigFile();
		}
		/// <summary>
		/// Opens the help file at the keyword index entry for the editor as a whole.
		/// </summary>
		private void showHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, helpFile, HelpNavigator.KeywordIndex, "Custom DLL Editor");
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			About aBoutBox = new About();
			aBoutBox.ShowDialog();
		}

		/// <summary>
		/// Indexes follow the order the tabs were added (General, Enumerations, Settings,
		/// Measurement IDs, Results), so F1 on the tab strip opens the topic for the visible page;
		/// reordering tabs means updating these cases.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (tabControl.SelectedIndex)
			{
				case 0:
					helpProvider.SetHelpKeyword(tabControl, "General properties");
					break;
				case 1:
					helpProvider.SetHelpKeyword(tabControl, "Enumerations page");
					break;
				case 2:
					helpProvider.SetHelpKeyword(tabControl, "Settings page");
					break;
				case 3:
					helpProvider.SetHelpKeyword(tabControl, "Measurement IDs page");
					break;
				case 4:
					helpProvider.SetHelpKeyword(tabControl, "Results page");
					break;
				default:
					break;
			}
		}
	}
}
