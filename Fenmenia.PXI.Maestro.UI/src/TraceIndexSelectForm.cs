using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Lets the user pick the index of the displayed trace when there are too many for the index
    /// menu.
    /// </summary>
    public partial class TraceIndexSelectForm : Form
    {
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="indexName">Display name of the index</param>
        /// <param name="indexStrings">The index values to choose from</param>
        /// <param name="current">The index value to preselect</param>
        public TraceIndexSelectForm(string indexName, List<string> indexStrings, string current)
        {
            InitializeComponent();

            Text = string.Format("Select {0}", indexName);
            indexLabel.Text = string.Format("{0}:", indexName);
            foreach (string indexString in indexStrings)
            {
                indexListBox.Items.Add(indexString);
            }
            indexListBox.SelectedItem = current;
            EnableControls();
        }

        /// <summary>
        /// The chosen index value
        /// </summary>
        public string SelectedIndex
        {
            get { return indexListBox.SelectedItem as string; }
        }

        private void EnableControls()
        {
            okButton.Enabled = indexListBox.SelectedItem != null;
        }

        private void indexListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void indexListBox_DoubleClick(object sender, EventArgs e)
        {
            if (indexListBox.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
