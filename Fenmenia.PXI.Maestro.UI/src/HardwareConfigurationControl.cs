/*
 * Keeps an editable, ordered list of hardware configurations, with the list box items as the only
 * store. SetConfigurations must run first: it loads the items, keeps the opposite configuration
 * set for copy-from and relabels that button. Most handlers change the items through an edit
 * dialog or by reordering, reselect the affected item, then call EnableControls to refresh the
 * buttons and detail labels. Configurations copies the items out, and ValidateData rejects names
 * used by more than one item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
  public partial class HardwareConfigurationControl : UserControl
  {
    #region [9.12.1]
    /// <summary>
    /// Configurations from the opposite set, read only by copyFromButton_Click; null until
    /// SetConfigurations has been called.
    /// </summary>
    private List<HardwareConfiguration> otherValues;
    /// <summary>
    /// True when this control edits the system set; it flips the wording so copy-from always names
    /// the other set.
    /// </summary>
    private bool isSystemConfig;
    #endregion

    public HardwareConfigurationControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initialises the Control.  value is a reference to the existing data, 
    /// so you should reset this reference before calling this method.
    /// </summary>
    /// <param name="value">List of existing configurations</param>
    public void SetConfigurations(bool isSystemConfig, List<HardwareConfiguration> value, List<HardwareConfiguration> otherValues)
    {
      #region [9.12.1]
      this.isSystemConfig = isSystemConfig;
      this.otherValues = otherValues;
      // With isSystemConfig true, the button reads "Copy User Configuration".
      copyFromButton.Text = string.Format("Copy {0} Configuration", this.isSystemConfig ? "User" : "System");
      toolTip1.SetToolTip(copyFromButton, string.Format("Copies a Hardware configuration from the {0}.", this.isSystemConfig ? "User Preferences" : "System Configuration"));
      #endregion
      // Clearing first makes repeated calls replace the items rather than append to them; the
      // value list itself is not kept.
      hardwareConfigurationsListBox.Items.Clear();
      hardwareConfigurationsListBox.Items.AddRange(value.ToArray());
      // Guarded because setting SelectedIndex to 0 on an empty list box throws; the explicit
      // EnableControls call below also covers the empty case.
      if (hardwareConfigurationsListBox.Items.Count > 0)
      {
        hardwareConfigurationsListBox.SelectedIndex = 0;
      }
      EnableControls();
    }

    /// <summary>
    /// The hardware configurations currently held in the list
    /// </summary>
    [Browsable(false)]
    public List<HardwareConfiguration> Configurations
    {
      get
      {
        // Builds a fresh list on every get, so changes to the returned list do not affect the list
        // box, and each loop over this property rebuilds it.
        List<HardwareConfiguration> result = new List<HardwareConfiguration>();
        foreach (HardwareConfiguration config in hardwareConfigurationsListBox.Items)
        {
          result.Add(config);
        }
        return result;
      }
    }

    /// <summary>
    /// Enable/Disable controls according to prevailing conditions
    /// </summary>
    private void EnableControls()
    {
      HardwareConfiguration config = hardwareConfigurationsListBox.SelectedItem as HardwareConfiguration;
      bool anyConfiguration = (config != null);
      editButton.Enabled = anyConfiguration;
      copyButton.Enabled = anyConfiguration;
      deleteButton.Enabled = anyConfiguration;
      // Hides the detail labels when nothing is selected, because their text is only refreshed
      // when a configuration is selected and would otherwise be stale.
      selectedDigitizerLabel.Visible = selectedSignalGeneratorLabel.Visible = selectedDccLabel.Visible = selectedSwitchControlLabel.Visible = anyConfiguration;
      if (config != null)
      {
        selectedDigitizerLabel.Text = config.Digitizer.ToString();
        selectedSignalGeneratorLabel.Text = config.SignalGenerator.ToString();
        selectedDccLabel.Text = config.Dcc.ToString();
        selectedSwitchControlLabel.Text = config.SwitchControl.ToString();
      }
      int index = hardwareConfigurationsListBox.SelectedIndex;
      // Example with 3 items: index 2 enables Move Up but not Move Down (2 < 2 is false); index -1
      // disables both.
      moveUpButton.Enabled = (index > 0);
      moveDownButton.Enabled = (index >= 0) && (index < hardwareConfigurationsListBox.Items.Count - 1);
    }

    private void newButton_Click(object sender, EventArgs e)
    {
      // The form is opened with no existing configuration, and its Result is appended to the end
      // only on OK.
      HardwareConfigurationEditForm form = new HardwareConfigurationEditForm(null);
      if (form.ShowDialog() == DialogResult.OK)
      {
        HardwareConfiguration newConfig = form.Result;
        hardwareConfigurationsListBox.Items.Add(newConfig);
        hardwareConfigurationsListBox.SelectedItem = newConfig;
      }
      EnableControls();
    }

    private void editButton_Click(object sender, EventArgs e)
    {
      HardwareConfiguration oldConfig = hardwareConfigurationsListBox.SelectedItem as HardwareConfiguration;
      if (oldConfig != null)
      {
        HardwareConfigurationEditForm form = new HardwareConfigurationEditForm(oldConfig);
        if (form.ShowDialog() == DialogResult.OK)
        {
          HardwareConfiguration newConfig = form.Result;
          // The index is captured before Remove so the new object goes back into the same slot;
          // editing item 1 of 3 leaves 2 items, then inserts at 1.
          int index = hardwareConfigurationsListBox.SelectedIndex;
          hardwareConfigurationsListBox.Items.Remove(oldConfig);
          hardwareConfigurationsListBox.Items.Insert(index, newConfig);
          hardwareConfigurationsListBox.SelectedItem = newConfig;
        }
      }
      EnableControls();
    }

    #region [9.12.1]
    private void copyButton_Click(object sender, EventArgs e)
    {
      HardwareConfiguration oldConfig = hardwareConfigurationsListBox.SelectedItem as HardwareConfiguration;
      if (oldConfig != null)
      {
        // The suggested name is passed to the edit form, and the accepted copy is appended at the
        // end rather than next to the original.
        string name = GetNewConfigurationName(oldConfig.Name);
        HardwareConfigurationEditForm form = new HardwareConfigurationEditForm(oldConfig, name);
        if (form.ShowDialog() == DialogResult.OK)
        {
          HardwareConfiguration newConfig = form.Result;
          hardwareConfigurationsListBox.Items.Add(newConfig);
          hardwareConfigurationsListBox.SelectedItem = newConfig;
        }
      }
      EnableControls();
    }
    #endregion

    private void deleteButton_Click(object sender, EventArgs e)
    {
      HardwareConfiguration config = hardwareConfigurationsListBox.SelectedItem as HardwareConfiguration;
      if (config != null)
      {
        int index = hardwareConfigurationsListBox.SelectedIndex;
        hardwareConfigurationsListBox.Items.Remove(config);
        // Example: deleting index 2 of 3 leaves 2 items, so the index moves to 1, the new last
        // item; deleting the only item gives -1, which clears the selection.
        if (index >= hardwareConfigurationsListBox.Items.Count)
        {
          index--;
        }
        hardwareConfigurationsListBox.SelectedIndex = index;
      }
      EnableControls();
    }

    private void hardwareConfigurationsListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      EnableControls();
    }

    private void hardwareConfigurationsListBox_DoubleClick(object sender, EventArgs e)
    {
      // Reuses the edit path; with nothing selected it only refreshes the controls.
      editButton_Click(sender, e);
    }

    #region [9.12.1]
    /// <summary>
    /// This method allows user to select a hardware configuration form from another configuration set
    /// using the CopyFromConfigForm.
    /// </summary>
    private void copyFromButton_Click(object sender, EventArgs e)
    {
      // Dereferences otherValues, so SetConfigurations must have been called before this button is
      // used.
      if (otherValues.Count == 0)
      {
        MessageBox.Show(string.Format("No {0} configurations exist", isSystemConfig ? "User" : "System"));
        return;
      }
      CopyFromConfigForm form = new CopyFromConfigForm(!isSystemConfig, "Hardware Configuration", otherValues);
      if (form.ShowDialog() == DialogResult.OK)
      {
        // The cast throws if the form returns an object that is not a HardwareConfiguration.
        HardwareConfiguration hardwareConfiguration = (HardwareConfiguration)form.SelectedConfiguration;
        string newConfigurationName;

        if (form.UseNewConfigurationName)
        {
          newConfigurationName = form.NewConfigurationName;
        }
        else
        {
          newConfigurationName = hardwareConfiguration.Name;
        }
        // Builds a separate object from the selected one's fields, so this list never holds the
        // other set's instance.
        HardwareConfiguration newConfig = new HardwareConfiguration(newConfigurationName,
                                                                    hardwareConfiguration.Digitizer,
                                                                    hardwareConfiguration.SignalGenerator,
                                                                    hardwareConfiguration.Dcc,
                                                                    hardwareConfiguration.SwitchControl,
                                                                    hardwareConfiguration.VstSelfCalMode,
                                                                    hardwareConfiguration.VstSelfCalTempDelta);
        // No name check happens here; a clash is reported later by ValidateData.
        hardwareConfigurationsListBox.Items.Add(newConfig);
        hardwareConfigurationsListBox.SelectedItem = newConfig;
      }

      EnableControls();
    }
    #endregion

    /// <summary>
    /// Validates the data within this control
    /// </summary>
    /// <returns>True if the data is valid, otherwise false.</returns>
    public bool ValidateData(bool displayMessage)
    {
      // Stops at the first name shared by another item; for "A", "B", "A" the first "A" matches
      // the third, and "A" is reported.
      foreach (HardwareConfiguration config in Configurations)
      {
        if (FindDuplicateConfigName(config.Name, config))
        {
          if (displayMessage)
          {
            MessageBox.Show(String.Format("Hardware Configuration Name {0} is multiply defined", config.Name));
          }
          return false;
        }
      }
      return true;
    }

    #region [9.12.1]
    /// <summary>
    /// Finds duplicate hardware configuration names by comparing the given name with the names of
    /// all configurations other than the given one.
    /// </summary>
    /// <returns>True if duplicates are found, otherwise false</returns>
    private bool FindDuplicateConfigName(string name, HardwareConfiguration config)
    {
      foreach (HardwareConfiguration currentConfig in Configurations)
      {
        // Comparing references excludes the given item itself; passing null checks the name
        // against every item. String == is an ordinal, case-sensitive match.
        if (config != currentConfig && name == currentConfig.Name)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Construct a new configuration name by using the originals configuration name and appending a copy count.
    /// Make sure the new configuration name doesn't already exist.
    /// </summary>
    /// <param name="copyName">Configuration name to copy.</param>
    /// <returns>New and valid configuration name.</returns>
    private string GetNewConfigurationName(string copyName)
    {
      // Try copy counts from 2 to 99, looking for a name that doesn't exist.
      for (int i = 2; i < 100; i++)
      {
        // Tries 98 names; for "Scope" with "Scope - Copy 2" already present it returns "Scope -
        // Copy 3", and it returns "" if every candidate is taken.
        string copyPlusI = string.Format("{0} - Copy {1}", copyName, i);
        if (!FindDuplicateConfigName(copyPlusI, null))
        {
          return copyPlusI;
        }
      }
      return "";
    }
    #endregion

    private void moveUpButton_Click(object sender, EventArgs e)
    {
      int indexOfSelectedItem = hardwareConfigurationsListBox.SelectedIndex;

      if (indexOfSelectedItem > 0)
      {
        // The item is held by reference because RemoveAt drops the selection; it is reselected
        // after being inserted one place earlier.
        object selectedItem = hardwareConfigurationsListBox.SelectedItem;
        hardwareConfigurationsListBox.Items.RemoveAt(indexOfSelectedItem);
        hardwareConfigurationsListBox.Items.Insert(indexOfSelectedItem - 1, selectedItem);
        hardwareConfigurationsListBox.SelectedItem = selectedItem;
        EnableControls();
      }
    }

    private void moveDownButton_Click(object sender, EventArgs e)
    {
      int indexOfSelectedItem = hardwareConfigurationsListBox.SelectedIndex;
      // Uses the same test that enables Move Down, so the last item cannot move past the end.
      if (indexOfSelectedItem >= 0 && indexOfSelectedItem < hardwareConfigurationsListBox.Items.Count - 1)
      {
        object selectedItem = hardwareConfigurationsListBox.SelectedItem;
        hardwareConfigurationsListBox.Items.RemoveAt(indexOfSelectedItem);
        hardwareConfigurationsListBox.Items.Insert(indexOfSelectedItem + 1, selectedItem);
        hardwareConfigurationsListBox.SelectedItem = selectedItem;
        EnableControls();
      }
    }
  }
}
