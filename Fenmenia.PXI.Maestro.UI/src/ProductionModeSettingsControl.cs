/*
 * Lets the user view and edit a ProductionModeSettings object. Configure copies a settings object
 * into the controls and fills the display mode list. The Configuration property builds a fresh
 * settings object from whatever the controls hold. ValidateData checks the typed numbers and the
 * auto-start DLL, and warns when ping-pong changes need a restart. EnableControls keeps the
 * ping-pong fields enabled or greyed out to match the checkboxes; Configure and every
 * CheckedChanged handler call it. Configuration reads the display mode list that only Configure
 * fills, so Configure has to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
	/// <summary>
	/// User control to set configuration settings for production mode.
	/// </summary>
	public class ProductionModeSettingsControl : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Maps each display mode value to the wrapper shown in the combo box. Configure fills it
		/// with Add, so a second Configure call on the same control throws on the first repeated
		/// key.
		/// </summary>
		private Dictionary<ProductionModeSettings.DisplayModeType, EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>> 
			displayModeWrapperList = new Dictionary<ProductionModeSettings.DisplayModeType,EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>>();

		/// <summary>
		/// Construct the control.
		/// </summary>
		public ProductionModeSettingsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Item order is meaningful: index 0 means disabled DUTs are excluded and index 1 means
			// they are included, matching the IncludeDisabledDuts mapping in Configure and
			// Configuration.
			this.dutGroupMethodComboBox.Items.Add("Enabled DUTs only");
			this.dutGroupMethodComboBox.Items.Add("All DUTs (enabled or disabled)");

			this.dutGroupMethodComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Configure the control to reflect the specified settings.
		/// </summary>
		public void Configure(ProductionModeSettings settings)
		{
			// Each defined enum value gets one wrapper. If settings.DisplayMode matches none of
			// them, selectedItem stays null and the combo box ends up with no selection.
			Array enumValues = Enum.GetValues(typeof(ProductionModeSettings.DisplayModeType));
			EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>
				selectedItem = null;
			foreach (ProductionModeSettings.DisplayModeType enumValue in enumValues)
			{
				EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>
					wrapper = new EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>(enumValue);
				this.displayModeWrapperList.Add(enumValue, wrapper);
				this.displayModeComboBox.Items.Add(wrapper);
				if (settings.DisplayMode == enumValue)
				{
					selectedItem = wrapper;
				}
			}
			this.displayModeComboBox.SelectedItem = selectedItem;
			this.maxResultsTextBox.Text = settings.MaxRecentDutCount.ToString();
			this.showOnlyFailedResultsCheckBox.Checked = settings.ShowOnlyFailedResults;
			this.showDutDetailsCheckBox.Checked = settings.ShowRecentDutDetails;
			this.showUserPropertiesCheckBox.Checked = settings.ShowRecentDutUserProperties;
			this.autoScrollResultsCheckBox.Checked = settings.AutoScrollResults;
			this.displaySerialNumberCheckBox.Checked = settings.DisplaySerialNumber;
			this.clearResultsOnRetryCheckBox.Checked = settings.ClearResultsOnRetry;

			this.enablePingPongModeCheckBox.Checked = settings.EnablePingPongMode;
			// Both radio buttons are set explicitly so exactly one is checked whatever their
			// previous state.
			this.numDutsPerGroupRadioButton.Checked = settings.UseNumDutsPerGroup;
			this.numDutGroupsRadioButton.Checked = !settings.UseNumDutsPerGroup;
			this.numDutsPerGroupTextBox.Text = settings.NumDutsPerGroup.ToString();
			this.numDutGroupsTextBox.Text = settings.NumDutGroups.ToString();
			this.dutGroupMethodComboBox.SelectedIndex = settings.IncludeDisabledDuts ? 1 : 0;
			this.useAutoStartCheckBox.Checked = settings.UseAutoStart;
			this.fixtureControlDllTextBox.Text = settings.FixtureControlDllName;
			this.fixtureControlResourceStringTextBox.Text = settings.FixtureControlResourceString;
			// Runs last because it reads the checkbox and radio states set just above.
			this.EnableControls();
		}

		/// <summary>
		/// Gets settings from the control.
		/// </summary>
		[Browsable(false)]
		public ProductionModeSettings Configuration
		{
			get
			{
				uint maxRecentDutCount;
				// Text that is not an unsigned integer (empty, "abc", "-5") falls back to 50. Text
				// "0" parses, so this getter can return 0; only ValidateData rejects it.
				if (! uint.TryParse(this.maxResultsTextBox.Text, out maxRecentDutCount))
				{
					maxRecentDutCount = 50;
				}
				uint numDutsPerGroup;
				if (!uint.TryParse(this.numDutsPerGroupTextBox.Text, out numDutsPerGroup))
				{
					// Same fallback pattern: 1 DUT per group and 2 groups when the text does not
					// parse.
					numDutsPerGroup = 1;
				}
				uint numDutGroups;
				if (!uint.TryParse(this.numDutGroupsTextBox.Text, out numDutGroups))
				{
					numDutGroups = 2;
				}
				// Both group counts are returned, but the radio flag tells the consumer which one
				// applies.
				return new ProductionModeSettings(
					((EnumDisplayWrapper<ProductionModeSettings.DisplayModeType>)
					this.displayModeComboBox.SelectedItem).Value,
					maxRecentDutCount,
					this.showOnlyFailedResultsCheckBox.Checked,
					this.showDutDetailsCheckBox.Checked,
					this.showUserPropertiesCheckBox.Checked,
					this.autoScrollResultsCheckBox.Checked,
					this.displaySerialNumberCheckBox.Checked,
					this.clearResultsOnRetryCheckBox.Checked,
					this.enablePingPongModeCheckBox.Checked,
					this.numDutsPerGroupRadioButton.Checked,
					numDutsPerGroup,
					numDutGroups,
					this.dutGroupMethodComboBox.SelectedIndex == 1,
					this.useAutoStartCheckBox.Checked,
					this.fixtureControlDllTextBox.Text,
					this.fixtureControlResourceStringTextBox.Text
					);
			}
		}

		/// <summary>
		/// Ping-pong sub-controls follow the ping-pong checkbox. Each count text box also needs its
		/// own radio button checked. The auto-start DLL and resource string fields, and the browse
		/// button, also need the auto-start checkbox checked.
		/// </summary>
		private void EnableControls()
		{
			bool pingPongEnabled = this.enablePingPongModeCheckBox.Checked;
			this.numDutsPerGroupRadioButton.Enabled = pingPongEnabled;
			this.numDutsPerGroupTextBox.Enabled = pingPongEnabled && this.numDutsPerGroupRadioButton.Checked;
			this.numDutGroupsRadioButton.Enabled = pingPongEnabled;
			this.numDutGroupsTextBox.Enabled = pingPongEnabled && this.numDutGroupsRadioButton.Checked;
			this.dutGroupMethodLabel.Enabled = pingPongEnabled;
			this.dutGroupMethodComboBox.Enabled = pingPongEnabled;
			this.useAutoStartCheckBox.Enabled = pingPongEnabled;
			this.fixtureControlDllLabel.Enabled = pingPongEnabled && this.useAutoStartCheckBox.Checked;
			this.fixtureControlDllTextBox.Enabled = pingPongEnabled && this.useAutoStartCheckBox.Checked;
			this.fixtureControlResourceStringLabel.Enabled = pingPongEnabled && this.useAutoStartCheckBox.Checked;
			this.fixtureControlResourceStringTextBox.Enabled = pingPongEnabled && this.useAutoStartCheckBox.Checked;
			this.dllBrowseButton.Enabled = pingPongEnabled && this.useAutoStartCheckBox.Checked;
		}

		/// <summary>
		/// Validate the data on the control and optionally displays a message box if the data
		/// is not valid.
		/// </summary>
		/// <param name="displayMessage">true to display an appropriate message if appropriate.</param>
		/// <param name="inPingPongMode">true if ping-pong mode is active.</param>
		/// <param name="oldSettings">old settings (valid only if inPingPongMode is true).</param>
		/// <returns>true if the data is valid, false otherwise.</returns>
		public bool ValidateData(bool displayMessage, ProductionModeSettings oldSettings, bool inPingPongMode)
		{
			// Checks run in order and stop at the first failure, returning false. The result set
			// count must parse and be at least 1, so "0" fails here.
			uint maxRetainedDutCount;
			if ((!uint.TryParse(this.maxResultsTextBox.Text, out maxRetainedDutCount)) ||
				(maxRetainedDutCount < 1))
			{
				if (displayMessage)
				{
					MessageBox.Show("Invalid maximum result set count");
				}
				return false;
			}
			// if ping-pong mode is active then verify that certain changes are not made
			// while it is active.
			uint numDutsPerGroup = 0;
			// Both counts start at 0. Only the one for the selected radio button is parsed, and
			// the later comparison reads only that one.
			uint numDutGroups = 0;
			if (this.enablePingPongModeCheckBox.Checked)
			{
				if (this.numDutsPerGroupRadioButton.Checked)
				{
					if ((! uint.TryParse(this.numDutsPerGroupTextBox.Text, out numDutsPerGroup)) ||
						(numDutsPerGroup < 1))
					{
						if (displayMessage)
						{
							MessageBox.Show("Invalid number of DUTs per group");
						}
						return false;
					}
				}
				else
				{
					if ((! uint.TryParse(this.numDutGroupsTextBox.Text, out numDutGroups)) ||
						(numDutGroups < 1))
					{
						if (displayMessage)
						{
							MessageBox.Show("Invalid number of DUT groups");
						}
						return false;
					}
				}
				// Trimming means a DLL name of only spaces counts as missing. The resource string
				// is not required.
				if ((this.useAutoStartCheckBox.Checked) 
					&& (this.fixtureControlDllTextBox.Text.Trim().Length == 0))
				{
					if (displayMessage)
					{
						MessageBox.Show("Fixture Control DLL must be defined");
					}
					return false;
				}
				// The restart check below only informs the user. It never makes validation fail,
				// so the method still returns true.
				if (inPingPongMode && (oldSettings != null))
				{
					bool restartMessage = false;
					if ((! this.enablePingPongModeCheckBox.Checked) ||
						(oldSettings.UseNumDutsPerGroup != this.numDutsPerGroupRadioButton.Checked))
					{
						restartMessage = true;
					}
					else if (this.numDutsPerGroupRadioButton.Checked)
					{
						// Example: the old settings have 4 DUTs per group and the box now holds
						// "6", so the restart message is shown.
						if (oldSettings.NumDutsPerGroup != numDutsPerGroup)
						{
							restartMessage = true;
						}
					}
					else if (this.numDutGroupsRadioButton.Checked)
					{
						if (oldSettings.NumDutGroups != numDutGroups)
						{
							restartMessage = true;
						}
					}
					// Auto-start differences are checked only when no group change was already
					// found, so at most one message appears.
					if (! restartMessage)
					{
						if (oldSettings.UseAutoStart != this.useAutoStartCheckBox.Checked)
						{
							restartMessage = true;
						}
						else if (this.useAutoStartCheckBox.Checked)
						{
							// Both strings are compared exactly, without trimming and with case
							// mattering, so "a.dll" and "A.dll" count as a change.
							if (oldSettings.FixtureControlDllName != this.fixtureControlDllTextBox.Text)
							{
								restartMessage = true;
							}
							else if (oldSettings.FixtureControlResourceString != this.fixtureControlResourceStringTextBox.Text)
							{
								restartMessage = true;
							}
						}
					}
					if (restartMessage)
					{
						MessageBox.Show("To apply changes to Ping-Pong mode settings, please exit and re-start Ping-Pong mode");
					}
				}
			}
			else
			{
				// Unchecking ping-pong while a session runs still validates as true. It only warns
				// that the change takes effect after leaving the current ping-pong mode.
				if (inPingPongMode && (oldSettings != null) && oldSettings.EnablePingPongMode)
				{
					MessageBox.Show("Ping-Pong mode will be disabled after exiting current Ping-Pong mode");
				}
			}
			return true;
		}

		/// <summary>
		/// Each CheckedChanged handler simply re-applies the enable rules. A radio button pair
		/// raises the event on both the newly checked and the unchecked button.
		/// </summary>
		private void enablePingPongModeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableControls();
		}

		private void numDutGroupsRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableControls();
		}

		private void numDutsPerGroupRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableControls();
		}

		private void useAutoStartCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableControls();
		}

		private void dllBrowseButton_Click(object sender, System.EventArgs e)
		{
			// The text box is updated only when the user confirms a file. Cancel leaves the
			// current DLL path unchanged.
			if (this.browseDllDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.fixtureControlDllTextBox.Text = this.browseDllDialog.FileName;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call; the
			// designer's InitializeComponent registers toolTip1 with it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductionModeSettingsControl));
			this.maxResultsLabel = new System.Windows.Forms.Label();
			this.maxResultsTextBox = new System.Windows.Forms.TextBox();
			this.displayModeComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.showOnlyFailedResultsCheckBox = new System.Windows.Forms.CheckBox();
			this.showDutDetailsCheckBox = new System.Windows.Forms.CheckBox();
			this.showUserPropertiesCheckBox = new System.Windows.Forms.CheckBox();
			this.enablePingPongModeCheckBox = new System.Windows.Forms.CheckBox();
			this.numDutGroupsTextBox = new System.Windows.Forms.TextBox();
			this.numDutsPerGroupTextBox = new System.Windows.Forms.TextBox();
			this.dutGroupMethodComboBox = new System.Windows.Forms.ComboBox();
			this.useAutoStartCheckBox = new System.Windows.Forms.CheckBox();
			this.fixtureControlDllTextBox = new System.Windows.Forms.TextBox();
			this.fixtureControlResourceStringTextBox = new System.Windows.Forms.TextBox();
			this.dllBrowseButton = new System.Windows.Forms.Button();
			this.autoScrollResultsCheckBox = new System.Windows.Forms.CheckBox();
			this.displaySerialNumberCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.fixtureControlResourceStringLabel = new System.Windows.Forms.Label();
			this.fixtureControlDllLabel = new System.Windows.Forms.Label();
			this.dutGroupMethodLabel = new System.Windows.Forms.Label();
			this.numDutsPerGroupRadioButton = new System.Windows.Forms.RadioButton();
			this.numDutGroupsRadioButton = new System.Windows.Forms.RadioButton();
			this.browseDllDialog = new System.Windows.Forms.OpenFileDialog();
			this.clearResultsOnRetryCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// maxResultsLabel
			// 
			this.maxResultsLabel.AutoSize = true;
			this.maxResultsLabel.Location = new System.Drawing.Point(10, 35);
			this.maxResultsLabel.Name = "maxResultsLabel";
			this.maxResultsLabel.Size = new System.Drawing.Size(198, 13);
			this.maxResultsLabel.TabIndex = 2;
			this.maxResultsLabel.Text = "Maximum Number of Recent Result Sets";
			// 
			// maxResultsTextBox
			// 
			this.maxResultsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.maxResultsTextBox.Location = new System.Drawing.Point(216, 32);
			this.maxResultsTextBox.Name = "maxResultsTextBox";
			this.maxResultsTextBox.Size = new System.Drawing.Size(249, 20);
			this.maxResultsTextBox.TabIndex = 3;
			this.toolTip1.SetToolTip(this.maxResultsTextBox, ((string)(resources.GetObject("maxResultsTextBox.ToolTip"))));
			// 
			// displayModeComboBox
			// 
			this.displayModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.displayModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.displayModeComboBox.FormattingEnabled = true;
			this.displayModeComboBox.Location = new System.Drawing.Point(216, 6);
			this.displayModeComboBox.Name = "displayModeComboBox";
			this.displayModeComboBox.Size = new System.Drawing.Size(249, 21);
			this.displayModeComboBox.TabIndex = 1;
			this.toolTip1.SetToolTip(this.displayModeComboBox, "Defines the action that will be taken when a result is double-clicked.");
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Display Mode";
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 10000;
			this.toolTip1.InitialDelay = 200;
			this.toolTip1.ReshowDelay = 100;
			// 
			// showOnlyFailedResultsCheckBox
			// 
			this.showOnlyFailedResultsCheckBox.AutoSize = true;
			this.showOnlyFailedResultsCheckBox.Location = new System.Drawing.Point(13, 107);
			this.showOnlyFailedResultsCheckBox.Name = "showOnlyFailedResultsCheckBox";
			this.showOnlyFailedResultsCheckBox.Size = new System.Drawing.Size(195, 17);
			this.showOnlyFailedResultsCheckBox.TabIndex = 6;
			this.showOnlyFailedResultsCheckBox.Text = "Show Failed Results and Errors only";
			this.toolTip1.SetToolTip(this.showOnlyFailedResultsCheckBox, "If this is checked, then only information details and failed results will be dis" +
					"played. If this is unchecked, all results will be displayed.");
			this.showOnlyFailedResultsCheckBox.UseVisualStyleBackColor = true;
			// 
			// showDutDetailsCheckBox
			// 
			this.showDutDetailsCheckBox.AutoSize = true;
			this.showDutDetailsCheckBox.Location = new System.Drawing.Point(13, 61);
			this.showDutDetailsCheckBox.Name = "showDutDetailsCheckBox";
			this.showDutDetailsCheckBox.Size = new System.Drawing.Size(204, 17);
			this.showDutDetailsCheckBox.TabIndex = 4;
			this.showDutDetailsCheckBox.Text = "Show DUT Details in Recent DUT list";
			this.toolTip1.SetToolTip(this.showDutDetailsCheckBox, "If this is checked, then the DUT Details string returned by the DUT Driver will b" +
					"e displayed in the Recent DUT list.");
			this.showDutDetailsCheckBox.UseVisualStyleBackColor = true;
			// 
			// showUserPropertiesCheckBox
			// 
			this.showUserPropertiesCheckBox.AutoSize = true;
			this.showUserPropertiesCheckBox.Location = new System.Drawing.Point(13, 84);
			this.showUserPropertiesCheckBox.Name = "showUserPropertiesCheckBox";
			this.showUserPropertiesCheckBox.Size = new System.Drawing.Size(244, 17);
			this.showUserPropertiesCheckBox.TabIndex = 5;
			this.showUserPropertiesCheckBox.Text = "Show User Property values in Recent DUT list";
			this.toolTip1.SetToolTip(this.showUserPropertiesCheckBox, "If this is checked, then user property values will be displayed in the Recent DU" +
					"T list.");
			this.showUserPropertiesCheckBox.UseVisualStyleBackColor = true;
			// 
			// enablePingPongModeCheckBox
			// 
			this.enablePingPongModeCheckBox.AutoSize = true;
			this.enablePingPongModeCheckBox.Location = new System.Drawing.Point(9, 19);
			this.enablePingPongModeCheckBox.Name = "enablePingPongModeCheckBox";
			this.enablePingPongModeCheckBox.Size = new System.Drawing.Size(141, 17);
			this.enablePingPongModeCheckBox.TabIndex = 10;
			this.enablePingPongModeCheckBox.Text = "Enable Ping-Pong Mode";
			this.toolTip1.SetToolTip(this.enablePingPongModeCheckBox, "If this is checked, ping-pong mode is enabled and configured as requested.\r\n");
			this.enablePingPongModeCheckBox.UseVisualStyleBackColor = true;
			this.enablePingPongModeCheckBox.CheckedChanged += new System.EventHandler(this.enablePingPongModeCheckBox_CheckedChanged);
			// 
			// numDutGroupsTextBox
			// 
			this.numDutGroupsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numDutGroupsTextBox.Location = new System.Drawing.Point(203, 39);
			this.numDutGroupsTextBox.Name = "numDutGroupsTextBox";
			this.numDutGroupsTextBox.Size = new System.Drawing.Size(234, 20);
			this.numDutGroupsTextBox.TabIndex = 11;
			this.toolTip1.SetToolTip(this.numDutGroupsTextBox, ((string)(resources.GetObject("numDutGroupsTextBox.ToolTip"))));
			// 
			// numDutsPerGroupTextBox
			// 
			this.numDutsPerGroupTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.numDutsPerGroupTextBox.Location = new System.Drawing.Point(203, 61);
			this.numDutsPerGroupTextBox.Name = "numDutsPerGroupTextBox";
			this.numDutsPerGroupTextBox.Size = new System.Drawing.Size(234, 20);
			this.numDutsPerGroupTextBox.TabIndex = 13;
			this.toolTip1.SetToolTip(this.numDutsPerGroupTextBox, ((string)(resources.GetObject("numDutsPerGroupTextBox.ToolTip"))));
			// 
			// dutGroupMethodComboBox
			// 
			this.dutGroupMethodComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dutGroupMethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dutGroupMethodComboBox.FormattingEnabled = true;
			this.dutGroupMethodComboBox.Location = new System.Drawing.Point(203, 84);
			this.dutGroupMethodComboBox.Name = "dutGroupMethodComboBox";
			this.dutGroupMethodComboBox.Size = new System.Drawing.Size(234, 21);
			this.dutGroupMethodComboBox.TabIndex = 16;
			this.toolTip1.SetToolTip(this.dutGroupMethodComboBox, ((string)(resources.GetObject("dutGroupMethodComboBox.ToolTip"))));
			// 
			// useAutoStartCheckBox
			// 
			this.useAutoStartCheckBox.AutoSize = true;
			this.useAutoStartCheckBox.Location = new System.Drawing.Point(27, 112);
			this.useAutoStartCheckBox.Name = "useAutoStartCheckBox";
			this.useAutoStartCheckBox.Size = new System.Drawing.Size(109, 17);
			this.useAutoStartCheckBox.TabIndex = 17;
			this.useAutoStartCheckBox.Text = "Enable Auto-Start";
			this.toolTip1.SetToolTip(this.useAutoStartCheckBox, "If this is checked, then auto-start is enabled using the user-defined Fixture Con" +
					"trol DLL.");
			this.useAutoStartCheckBox.UseVisualStyleBackColor = true;
			this.useAutoStartCheckBox.CheckedChanged += new System.EventHandler(this.useAutoStartCheckBox_CheckedChanged);
			// 
			// fixtureControlDllTextBox
			// 
			this.fixtureControlDllTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fixtureControlDllTextBox.Location = new System.Drawing.Point(203, 133);
			this.fixtureControlDllTextBox.Name = "fixtureControlDllTextBox";
			this.fixtureControlDllTextBox.Size = new System.Drawing.Size(153, 20);
			this.fixtureControlDllTextBox.TabIndex = 18;
			this.toolTip1.SetToolTip(this.fixtureControlDllTextBox, "Defines the DLL to be used to provide fixture control (auto-start).");
			// 
			// fixtureControlResourceStringTextBox
			// 
			this.fixtureControlResourceStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fixtureControlResourceStringTextBox.Location = new System.Drawing.Point(203, 159);
			this.fixtureControlResourceStringTextBox.Name = "fixtureControlResourceStringTextBox";
			this.fixtureControlResourceStringTextBox.Size = new System.Drawing.Size(234, 20);
			this.fixtureControlResourceStringTextBox.TabIndex = 20;
			this.toolTip1.SetToolTip(this.fixtureControlResourceStringTextBox, "Defines the resource string to be passed to the Create function of the Fixture C" +
					"ontrol DLL");
			// 
			// dllBrowseButton
			// 
			this.dllBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dllBrowseButton.Location = new System.Drawing.Point(362, 131);
			this.dllBrowseButton.Name = "dllBrowseButton";
			this.dllBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.dllBrowseButton.TabIndex = 22;
			this.dllBrowseButton.Text = "Browse...";
			this.toolTip1.SetToolTip(this.dllBrowseButton, "Browse for the Fixture Control DLL.");
			this.dllBrowseButton.UseVisualStyleBackColor = true;
			this.dllBrowseButton.Click += new System.EventHandler(this.dllBrowseButton_Click);
			// 
			// autoScrollResultsCheckBox
			// 
			this.autoScrollResultsCheckBox.AutoSize = true;
			this.autoScrollResultsCheckBox.Location = new System.Drawing.Point(13, 130);
			this.autoScrollResultsCheckBox.Name = "autoScrollResultsCheckBox";
			this.autoScrollResultsCheckBox.Size = new System.Drawing.Size(271, 17);
			this.autoScrollResultsCheckBox.TabIndex = 8;
			this.autoScrollResultsCheckBox.Text = "Automatically scroll results view as results are added";
			this.toolTip1.SetToolTip(this.autoScrollResultsCheckBox, ((string)(resources.GetObject("autoScrollResultsCheckBox.ToolTip"))));
			this.autoScrollResultsCheckBox.UseVisualStyleBackColor = true;
			// 
			// displaySerialNumberCheckBox
			// 
			this.displaySerialNumberCheckBox.AutoSize = true;
			this.displaySerialNumberCheckBox.Location = new System.Drawing.Point(13, 153);
			this.displaySerialNumberCheckBox.Name = "displaySerialNumberCheckBox";
			this.displaySerialNumberCheckBox.Size = new System.Drawing.Size(298, 17);
			this.displaySerialNumberCheckBox.TabIndex = 9;
			this.displaySerialNumberCheckBox.Text = "Display Serial Number of DUT (if available in DUT Details)";
			this.toolTip1.SetToolTip(this.displaySerialNumberCheckBox, ((string)(resources.GetObject("displaySerialNumberCheckBox.ToolTip"))));
			this.displaySerialNumberCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.dllBrowseButton);
			this.groupBox1.Controls.Add(this.fixtureControlResourceStringLabel);
			this.groupBox1.Controls.Add(this.fixtureControlResourceStringTextBox);
			this.groupBox1.Controls.Add(this.fixtureControlDllLabel);
			this.groupBox1.Controls.Add(this.fixtureControlDllTextBox);
			this.groupBox1.Controls.Add(this.useAutoStartCheckBox);
			this.groupBox1.Controls.Add(this.dutGroupMethodComboBox);
			this.groupBox1.Controls.Add(this.dutGroupMethodLabel);
			this.groupBox1.Controls.Add(this.numDutsPerGroupRadioButton);
			this.groupBox1.Controls.Add(this.numDutsPerGroupTextBox);
			this.groupBox1.Controls.Add(this.numDutGroupsRadioButton);
			this.groupBox1.Controls.Add(this.numDutGroupsTextBox);
			this.groupBox1.Controls.Add(this.enablePingPongModeCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(13, 177);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(443, 196);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ping-Pong Mode";
			// 
			// fixtureControlResourceStringLabel
			// 
			this.fixtureControlResourceStringLabel.AutoSize = true;
			this.fixtureControlResourceStringLabel.Location = new System.Drawing.Point(43, 163);
			this.fixtureControlResourceStringLabel.Name = "fixtureControlResourceStringLabel";
			this.fixtureControlResourceStringLabel.Size = new System.Drawing.Size(101, 13);
			this.fixtureControlResourceStringLabel.TabIndex = 21;
			this.fixtureControlResourceStringLabel.Text = "      Resource String";
			// 
			// fixtureControlDllLabel
			// 
			this.fixtureControlDllLabel.AutoSize = true;
			this.fixtureControlDllLabel.Location = new System.Drawing.Point(43, 137);
			this.fixtureControlDllLabel.Name = "fixtureControlDllLabel";
			this.fixtureControlDllLabel.Size = new System.Drawing.Size(97, 13);
			this.fixtureControlDllLabel.TabIndex = 19;
			this.fixtureControlDllLabel.Text = "Fixture Control DLL";
			// 
			// dutGroupMethodLabel
			// 
			this.dutGroupMethodLabel.AutoSize = true;
			this.dutGroupMethodLabel.Location = new System.Drawing.Point(24, 87);
			this.dutGroupMethodLabel.Name = "dutGroupMethodLabel";
			this.dutGroupMethodLabel.Size = new System.Drawing.Size(129, 13);
			this.dutGroupMethodLabel.TabIndex = 15;
			this.dutGroupMethodLabel.Text = "Create DUT Groups using";
			// 
			// numDutsPerGroupRadioButton
			// 
			this.numDutsPerGroupRadioButton.AutoSize = true;
			this.numDutsPerGroupRadioButton.Location = new System.Drawing.Point(27, 62);
			this.numDutsPerGroupRadioButton.Name = "numDutsPerGroupRadioButton";
			this.numDutsPerGroupRadioButton.Size = new System.Drawing.Size(155, 17);
			this.numDutsPerGroupRadioButton.TabIndex = 14;
			this.numDutsPerGroupRadioButton.TabStop = true;
			this.numDutsPerGroupRadioButton.Text = "Number of DUTs per Group";
			this.numDutsPerGroupRadioButton.UseVisualStyleBackColor = true;
			this.numDutsPerGroupRadioButton.CheckedChanged += new System.EventHandler(this.numDutsPerGroupRadioButton_CheckedChanged);
			// 
			// numDutGroupsRadioButton
			// 
			this.numDutGroupsRadioButton.AutoSize = true;
			this.numDutGroupsRadioButton.Location = new System.Drawing.Point(27, 40);
			this.numDutGroupsRadioButton.Name = "numDutGroupsRadioButton";
			this.numDutGroupsRadioButton.Size = new System.Drawing.Size(137, 17);
			this.numDutGroupsRadioButton.TabIndex = 12;
			this.numDutGroupsRadioButton.TabStop = true;
			this.numDutGroupsRadioButton.Text = "Number of DUT Groups";
			this.numDutGroupsRadioButton.UseVisualStyleBackColor = true;
			this.numDutGroupsRadioButton.CheckedChanged += new System.EventHandler(this.numDutGroupsRadioButton_CheckedChanged);
			// 
			// browseDllDialog
			// 
			this.browseDllDialog.DefaultExt = "dll";
			this.browseDllDialog.Filter = "DLL Files|*.dll|All Files|*.*";
			this.browseDllDialog.RestoreDirectory = true;
			this.browseDllDialog.Title = "Select Fixture Control DLL";
			// 
			// clearResultsOnRetryCheckBox
			// 
			this.clearResultsOnRetryCheckBox.AutoSize = true;
			this.clearResultsOnRetryCheckBox.Location = new System.Drawing.Point(267, 107);
			this.clearResultsOnRetryCheckBox.Name = "clearResultsOnRetryCheckBox";
			this.clearResultsOnRetryCheckBox.Size = new System.Drawing.Size(158, 17);
			this.clearResultsOnRetryCheckBox.TabIndex = 7;
			this.clearResultsOnRetryCheckBox.Text = "Clear Result Display on retry";
			this.toolTip1.SetToolTip(this.clearResultsOnRetryCheckBox, "If this is checked, then the result display will be cleared when a retry is start" +
					"ed.");
			this.clearResultsOnRetryCheckBox.UseVisualStyleBackColor = true;
			// 
			// ProductionModeSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.clearResultsOnRetryCheckBox);
			this.Controls.Add(this.displaySerialNumberCheckBox);
			this.Controls.Add(this.autoScrollResultsCheckBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.showUserPropertiesCheckBox);
			this.Controls.Add(this.showDutDetailsCheckBox);
			this.Controls.Add(this.showOnlyFailedResultsCheckBox);
			this.Controls.Add(this.displayModeComboBox);
			this.Controls.Add(this.maxResultsLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.maxResultsTextBox);
			this.Name = "ProductionModeSettingsControl";
			this.Size = new System.Drawing.Size(468, 392);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Container created in InitializeComponent; toolTip1 is registered with it so it is
		/// disposed together with the control.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox displayModeComboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label maxResultsLabel;
		private System.Windows.Forms.TextBox maxResultsTextBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox showOnlyFailedResultsCheckBox;
		private System.Windows.Forms.CheckBox showDutDetailsCheckBox;
		private System.Windows.Forms.CheckBox showUserPropertiesCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton numDutsPerGroupRadioButton;
		private System.Windows.Forms.TextBox numDutsPerGroupTextBox;
		private System.Windows.Forms.RadioButton numDutGroupsRadioButton;
		private System.Windows.Forms.TextBox numDutGroupsTextBox;
		private System.Windows.Forms.CheckBox enablePingPongModeCheckBox;
		private System.Windows.Forms.ComboBox dutGroupMethodComboBox;
		private System.Windows.Forms.Label dutGroupMethodLabel;
		private System.Windows.Forms.CheckBox useAutoStartCheckBox;
		private System.Windows.Forms.Label fixtureControlDllLabel;
		private System.Windows.Forms.TextBox fixtureControlDllTextBox;
		private System.Windows.Forms.Label fixtureControlResourceStringLabel;
		private System.Windows.Forms.TextBox fixtureControlResourceStringTextBox;
		private System.Windows.Forms.Button dllBrowseButton;
		private System.Windows.Forms.OpenFileDialog browseDllDialog;
		private System.Windows.Forms.CheckBox autoScrollResultsCheckBox;
		private System.Windows.Forms.CheckBox displaySerialNumberCheckBox;
		private System.Windows.Forms.CheckBox clearResultsOnRetryCheckBox;

		/// <summary>
		/// Combo box item that keeps the underlying value and supplies its display text through
		/// ToString. The combo box uses that text because these items have no DisplayMember.
		/// </summary>
		private class EnumDisplayWrapper<T>
		{
			private T value;
			private TypeConverter converter;

			public EnumDisplayWrapper(T value)
			{
				this.value = value;
				// The converter comes from the runtime type of the value. For an enum this is
				// normally an EnumConverter unless the type declares another converter.
				this.converter = TypeDescriptor.GetConverter(value);
			}

			public T Value
			{
				get
				{
					return this.value;
				}
			}

			/// <summary>
			/// The converter turns the stored value into a string, and that string is what the
			/// combo box shows.
			/// </summary>
			public override string ToString()
			{
				return this.converter.ConvertToString(value);
			}
		}
	}
}
