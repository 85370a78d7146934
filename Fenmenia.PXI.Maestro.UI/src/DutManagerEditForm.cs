using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Form for editing DUT manager configuration details. Each grid row is one DUT; its ports are
    /// entered as comma-separated lists in the form DutConfiguration shows them (DCC ports, device
    /// ports, port types).
    /// </summary>
    public partial class DutManagerEditForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        public DutManagerEditForm(DutManagerConfiguration config)
            : this(config, null)
        {
        }

        /// <summary>
        /// Construct the form for a copy of a configuration
        /// </summary>
        /// <param name="config">Configuration to show, or null for a new one</param>
        /// <param name="newName">Name to show instead of the configuration's own, or null</param>
        public DutManagerEditForm(DutManagerConfiguration config, string newName)
        {
            InitializeComponent();

            if (config != null)
            {
                nameTextBox.Text = config.Name;
                dllPathTextBox.Text = config.DllPath;
                nvWriterDllPathTextBox.Text = config.NvWriterDllPath;
                nvWriterResourceStringTextBox.Text = config.NvWriterResourceString;
                foreach (DutManagerConfiguration.DutConfiguration dut in config.Duts)
                {
                    // Port types are shown by enum name, the form the XML keeps. A DUT read from
                    // the old two-port format has no device ports, so that cell stays empty.
                    dutsDataGridView.Rows.Add(dut.DccPortString, dut.DevicePortString, dut.GetPortTypeString(false), dut.UsingPortNames,
                        dut.ResourceString, dut.HasPsuId ? dut.PsuId.ToString() : "", dut.HasDutId ? dut.DutId.ToString() : "");
                }
            }
            if (newName != null)
            {
                nameTextBox.Text = newName;
            }
            EnableControls();
        }

        /// <summary>
        /// Get the edited DUT manager configuration (null while a DUT row is invalid)
        /// </summary>
        public DutManagerConfiguration Result
        {
            get { return CreateConfiguration(false); }
        }

        /// <summary>
        /// Builds the configuration from the controls. Returns null, after an optional message,
        /// for the first DUT row that cannot be read.
        /// </summary>
        private DutManagerConfiguration CreateConfiguration(bool displayMessage)
        {
            List<DutManagerConfiguration.DutConfiguration> duts = new List<DutManagerConfiguration.DutConfiguration>();
            foreach (DataGridViewRow row in dutsDataGridView.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                string[] dccPorts = SplitList(row.Cells[dccPortsColumn.Index].Value);
                string[] devicePorts = SplitList(row.Cells[devicePortsColumn.Index].Value);
                string[] portTypes = SplitList(row.Cells[portTypesColumn.Index].Value);
                if (dccPorts.Length == 0)
                {
                    return Error(displayMessage, row, "DCC Port Name/Index not defined");
                }
                // Device ports may be left out altogether, which keeps the old two-port format
                // when the DUT is saved.
                if ((devicePorts.Length != 0) && (devicePorts.Length != dccPorts.Length))
                {
                    return Error(displayMessage, row, "one Device Port is needed for each DCC Port");
                }
                if ((portTypes.Length != 0) && (portTypes.Length != dccPorts.Length))
                {
                    return Error(displayMessage, row, "one Port Type is needed for each DCC Port");
                }

                List<DutManagerConfiguration.DutPortConfiguration> ports = new List<DutManagerConfiguration.DutPortConfiguration>();
                for (int index = 0; index < dccPorts.Length; index++)
                {
                    // Ports without a type are TDD, as when the XML leaves it out.
                    afPt_DevicePortType_t portType = afPt_DevicePortType_t.TDD;
                    if (portTypes.Length != 0)
                    {
                        try
                        {
                            portType = (afPt_DevicePortType_t)Enum.Parse(typeof(afPt_DevicePortType_t), portTypes[index], true);
                        }
                        catch
                        {
                            return Error(displayMessage, row, String.Format("Illegal value for Port Type: {0}", portTypes[index]));
                        }
                    }
                    ports.Add(new DutManagerConfiguration.DutPortConfiguration(dccPorts[index], (devicePorts.Length != 0) ? devicePorts[index] : null, portType));
                }

                // An empty PSU or DUT ID cell means the DUT has none.
                string psuIdText = Convert.ToString(row.Cells[psuIdColumn.Index].Value).Trim();
                int psuId = 0;
                if ((psuIdText.Length > 0) && !int.TryParse(psuIdText, out psuId))
                {
                    return Error(displayMessage, row, "Invalid PSU ID");
                }
                string dutIdText = Convert.ToString(row.Cells[dutIdColumn.Index].Value).Trim();
                int dutId = 0;
                if ((dutIdText.Length > 0) && !int.TryParse(dutIdText, out dutId))
                {
                    return Error(displayMessage, row, "Invalid DUT ID");
                }

                duts.Add(new DutManagerConfiguration.DutConfiguration(ports, true.Equals(row.Cells[usePortNamesColumn.Index].Value),
                    Convert.ToString(row.Cells[resourceStringColumn.Index].Value), psuIdText.Length > 0, psuId, dutIdText.Length > 0, dutId));
            }

            // An empty NV writer entry is stored as absent, as in the XML.
            return new DutManagerConfiguration(nameTextBox.Text, dllPathTextBox.Text,
                (nvWriterDllPathTextBox.Text.Length > 0) ? nvWriterDllPathTextBox.Text : null,
                (nvWriterResourceStringTextBox.Text.Length > 0) ? nvWriterResourceStringTextBox.Text : null,
                duts);
        }

        private static DutManagerConfiguration Error(bool displayMessage, DataGridViewRow row, string error)
        {
            if (displayMessage)
            {
                MessageBox.Show(String.Format("DUT {0}: {1}", row.Index, error));
            }
            return null;
        }

        /// <summary>
        /// Splits a cell's comma-separated list, for example "4, 5" gives "4" and "5".
        /// </summary>
        private static string[] SplitList(object cellValue)
        {
            return Convert.ToString(cellValue).Split(',').Select(item => item.Trim()).Where(item => item.Length > 0).ToArray();
        }

        /// <summary>
        /// OK needs a name and a DUT manager DLL.
        /// </summary>
        private void EnableControls()
        {
            okButton.Enabled = (nameTextBox.Text.Length > 0) && (dllPathTextBox.Text.Length > 0);
        }

        private void BrowseDll(TextBox textBox, string title)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = "dll";
            fileDialog.Filter = "DLL Files|*.dll|All Files|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = title;
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                textBox.Text = fileDialog.FileName;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void dllBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseDll(dllPathTextBox, "Select DUT Manager DLL");
        }

        private void nvWriterDllBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseDll(nvWriterDllPathTextBox, "Select NV Writer DLL");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (CreateConfiguration(true) == null)
            {
                // Keeps the dialog open, as UserPreferencesForm does for invalid data.
                DialogResult = DialogResult.None;
            }
        }
    }
}
