#region Using directives
using System;
using System.Windows.Forms;
#endregion

namespace CustomDllManager
{
    /// <summary>
    /// Dialog asking for the name of a Custom Measurement Module implementation and the three files
    /// registered to it: configuration XML, GUI Definitions DLL and Custom Measurement DLL.
    /// </summary>
    public partial class FileForm : Form
    {
        private RegistryModule module;

        /// <summary>
        /// Fill the dialog from an existing module, or leave it empty for a new one.
        /// </summary>
        /// <param name="moduleOrNull">Module to edit, or null for a new module.</param>
        /// <param name="isSystem">True for a System (AF) module.</param>
        public FileForm(RegistryModule moduleOrNull, bool isSystem)
        {
            InitializeComponent();

            this.Text = (moduleOrNull == null ? "Add " : "Edit ") + (isSystem ? "AF Module" : "Module");
            if (moduleOrNull != null)
            {
                nameTextBox.Text = moduleOrNull.Name;
                xmlTextBox.Text = moduleOrNull.ConfigFile;
                guiTextBox.Text = moduleOrNull.GuiFile;
                dllTextBox.Text = moduleOrNull.DllFile;
            }
        }

        /// <summary>
        /// Let the user pick a file for one of the path boxes.
        /// </summary>
        /// <param name="textBox">Path box to read the start path from and write the chosen path to.</param>
        /// <param name="filter">File dialog filter.</param>
        private void BrowseFile(TextBox textBox, string filter)
        {
            openFileDialog.Filter = filter + "|All files (*.*)|*.*";
            openFileDialog.FileName = textBox.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                textBox.Text = openFileDialog.FileName;
            }
        }

        #region Properties

        /// <summary>
        /// The module as entered, set when the dialog is closed with OK.
        /// </summary>
        public RegistryModule Module
        {
            get { return module; }
        }

        #endregion

        #region Event Handlers

        private void xmlBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseFile(xmlTextBox, "Custom Module details file (*.xml)|*.xml");
        }

        private void guiBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseFile(guiTextBox, "GUI Definitions DLL (*.dll)|*.dll");
        }

        private void dllBrowseButton_Click(object sender, EventArgs e)
        {
            BrowseFile(dllTextBox, "Custom Measurement DLL (*.dll)|*.dll");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // RegistryModule rejects an empty name, which would be the registry subkey name; the
            // dialog then stays open.
            try
            {
                module = new RegistryModule(nameTextBox.Text);
            }
            catch (ApplicationException ex)
            {
                Program.ReportException("Invalid module name: ", ex);
                return;
            }
            module.ConfigFile = xmlTextBox.Text;
            module.GuiFile = guiTextBox.Text;
            module.DllFile = dllTextBox.Text;
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
