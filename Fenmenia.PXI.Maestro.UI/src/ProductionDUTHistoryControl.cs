/*
 * Shows a list of recently executed DUTs and keeps it in an XML file under the user's application
 * data folder. Each row has its index, time and status, plus optional user-defined properties and
 * details. Every row goes through AddDutItem, which records it in itemDataList, adds the matching
 * ListView row, trims the oldest rows to the limit and rewrites the file. itemDataList and
 * listView1.Items are kept in step at the same positions, so any removal must touch both.
 * UpdateDisplay adds or removes the two optional columns and rebuilds every row, because a row's
 * sub-items are fixed when it is created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Display a list of the most recently executed DUTs
    /// </summary>
    public partial class ProductionDUTHistoryControl : UserControl
    {
        public ProductionDUTHistoryControl()
        {
            InitializeComponent();

            // Captured while all designer columns are present (position 3, after DUT, Date/Time
            // and Status), so the user properties column can be reinserted at the same place after
            // UpdateDisplay has removed it.
            userPropertyColumnIndex = listView1.Columns.IndexOf(userPropertiesColumnHeader);
            saveFilename = Path.Combine(TestPlanGUI.UserAppDataFolder, "DUTHistory.xml");
            // Loading runs while both show flags are still false, so rows are first built with
            // three sub-items. The UpdateDisplay call that follows removes both optional columns,
            // which the designer creates, and rebuilds the rows to match.
            LoadRecentDutDetails();

            UpdateDisplay();
        }

        /// <summary>
        /// Update which elements of the display are shown
        /// </summary>
        /// <param name="showDutDetails">Show the DUT execution status</param>
        /// <param name="showUserProperties">Show the user-defined properties</param>
        public void UpdateOptions(bool showDutDetails, bool showUserProperties)
        {
            // Only stores the flags; UpdateDisplay compares them with the columns actually present
            // and does nothing if they already match.
            this.showDutDetails = showDutDetails;
            this.showUserProperties = showUserProperties;

            UpdateDisplay();
        }

        /// <summary>
        /// Add a DUT to the list
        /// </summary>
        public void AddDut(int dutIndex, ExecutionControl.DutExecutionStatus status, string dutDetails, string dateTime, uint limitCount)
        {
            // Stays null when no stored property values exist for this index, so the row shows an
            // empty cell. Pairs are joined as "key = value" with ", " between them: {Lot: 7, Op:
            // A} gives "Lot = 7, Op = A".
            string userProperties = null;
            {
                RecentItemsList list = RecentItemsList.GetRecentItemsList();
                Dictionary<string, string>[] allUserSettings = list.LastUserPropertyValues;

                // The per-DUT dictionaries are looked up using the DUT index itself as the array
                // position.
                if ((allUserSettings != null) && (dutIndex < allUserSettings.Length))
                {
                    Dictionary<string, string> dict = allUserSettings[dutIndex];
                    foreach (var kvp in dict)
                    {
                        if (userProperties != null)
                            userProperties += ", ";
                        userProperties += String.Format("{0} = {1}", kvp.Key, kvp.Value);
                    }
                }
            }

            ItemData itemData = new ItemData(dutIndex.ToString(), dateTime, status, dutDetails, userProperties);
            AddDutItem(itemData, limitCount);
        }

        /// <summary>
        /// Shared by live additions, file loading and column rebuilds. The sub-items added here
        /// must follow the column order: status, then user properties, then details. UpdateDisplay
        /// keeps that order by inserting the user properties column before an appended details
        /// column.
        /// </summary>
        private void AddDutItem(ItemData itemData, uint limitCount)
        {
            var item = new ListViewItem(new string[] { itemData.DutIndex, itemData.DateTime, itemData.Status.ToString() });
            if (showUserProperties)
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, itemData.UserProperties));
            if (showDutDetails)
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, itemData.DutDetails));

            // Passed rows are green, Failed and Aborted rows red; any other status keeps the
            // default colour.
            switch (itemData.Status)
            {
                case ExecutionControl.DutExecutionStatus.Passed:
                    item.ForeColor = Color.Green;
                    break;

                case ExecutionControl.DutExecutionStatus.Failed:
                case ExecutionControl.DutExecutionStatus.Aborted:
                    item.ForeColor = Color.Red;
                    break;
            }

            // The list and the ListView are appended together so their indices stay aligned for
            // the trimming below.
            itemDataList.Add(itemData);

            listView1.Items.Add(item);

            // A limit of 0 means unlimited. Otherwise the oldest entries at position 0 are dropped
            // from both collections: with a limit of 3 and a fourth item added, one removal leaves
            // the newest three.
            if (limitCount > 0)
            {
                while (itemDataList.Count > limitCount)
                {
                    itemDataList.RemoveAt(0);
                    listView1.Items.RemoveAt(0);
                }
            }

            // The new row is last and trimming only removes rows from the front, so it is still
            // present to scroll into view.
            item.EnsureVisible();

            // Every addition rewrites the whole file, including each item replayed during loading
            // or a column rebuild.
            SaveRecentDutDetails();
        }
 
        /// <summary>
        /// Writes every held item as a Dut element under a RecentDutList root, with one attribute
        /// per ItemData property. Items are written in list order, so reloading restores the same
        /// order.
        /// </summary>
        private void SaveRecentDutDetails()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));

            XmlNode rootNode = doc.CreateElement("RecentDutList");
            doc.AppendChild(rootNode);

            foreach (ItemData itemData in itemDataList)
            {
                XmlNode dutNode = doc.CreateElement("Dut");
                rootNode.AppendChild(dutNode);

                XmlAttribute attr = doc.CreateAttribute("Index");
                attr.Value = itemData.DutIndex;
                dutNode.Attributes.Append(attr);

                attr = doc.CreateAttribute("DateTime");
                attr.Value = itemData.DateTime;
                dutNode.Attributes.Append(attr);

                attr = doc.CreateAttribute("Status");
                attr.Value = itemData.Status.ToString();
                dutNode.Attributes.Append(attr);

                attr = doc.CreateAttribute("Details");
                attr.Value = itemData.DutDetails;
                dutNode.Attributes.Append(attr);

                attr = doc.CreateAttribute("UserProperties");
                attr.Value = itemData.UserProperties;
                dutNode.Attributes.Append(attr);
            }

            // Any failure creating the folder or writing the file is discarded, so the on-screen
            // list stays even when it cannot be saved; a folder failure still lets the save be
            // tried.
            try
            {
                string folder = Path.GetDirectoryName(saveFilename);
                try
                {
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                }
                catch
                {
                }

                doc.Save(saveFilename);
            }
            catch 
            {
            }
            
        }

        /// <summary>
        /// Replaces the current list with the file's contents; a missing file leaves the list
        /// empty.
        /// </summary>
        private void LoadRecentDutDetails()
        {
            try
            {
                // Clearing happens inside the try, so if the file is unreadable or malformed
                // partway through, the rows added before the failure remain and the error is
                // discarded.
                itemDataList.Clear();
                listView1.Items.Clear();

                if (File.Exists(saveFilename))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external resources referenced by the file are not fetched
                    // while it is parsed.
                    doc.XmlResolver = null;
                    doc.Load(saveFilename);

                    foreach (XmlNode rootNode in doc.ChildNodes)
                    {
                        if (rootNode.Name == "RecentDutList")
                        {
                            foreach (XmlNode dutNode in rootNode.ChildNodes)
                            {
                                if (dutNode.Name == "Dut")
                                {
                                    string index = XmlHelper.GetAttributeString(dutNode, "Index");
                                    string dateTime = XmlHelper.GetAttributeString(dutNode, "DateTime");
                                    string statusString = XmlHelper.GetAttributeString(dutNode, "Status");
                                    ExecutionControl.DutExecutionStatus status = ExecutionControl.DutExecutionStatus.None;
                                    // A missing Status attribute, or a name that does not exactly
                                    // match an enum member, leaves the status as None.
                                    if (statusString != null)
                                    {
                                        if (Enum.IsDefined(typeof(ExecutionControl.DutExecutionStatus), statusString))
                                            status = (ExecutionControl.DutExecutionStatus)Enum.Parse(typeof(ExecutionControl.DutExecutionStatus), statusString);
                                    }
                                    // The Details attribute ends up as the item's DutDetails and
                                    // the UserProperties attribute as its UserProperties, matching
                                    // what SaveRecentDutDetails writes.
                                    string userProperties = XmlHelper.GetAttributeString(dutNode, "Details");
                                    string details = XmlHelper.GetAttributeString(dutNode, "UserProperties");

                                    // A limit of 0 keeps every stored entry.
                                    AddDutItem(new ItemData(index, dateTime, status, userProperties, details), 0);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void Clear()
        {
                // This also rewrites the file, so the empty list replaces the saved history.
                itemDataList.Clear();
                listView1.Items.Clear();

                SaveRecentDutDetails();
        }

        private void UpdateDisplay()
        {
            // BeginUpdate and EndUpdate suppress repainting while columns and rows change; the
            // finally makes drawing resume even if rebuilding throws.
            listView1.BeginUpdate();
            try
            {
                bool existing_showDutDetails = listView1.Columns.Contains(detailsColumnHeader);
                bool existing_showUserProperties = listView1.Columns.Contains(userPropertiesColumnHeader);

                // Column presence is compared with the requested flags, so repeated calls with
                // unchanged options leave the rows untouched.
                if ((existing_showDutDetails != showDutDetails) 
                    || (existing_showUserProperties != showUserProperties))
                {
                    // save current items so that they are displayed with the new columns
                    List<ItemData> list = new List<ItemData>(itemDataList);

                    // remove existing items
                    Clear();

                    // show or hide the DUT details column
                    if (existing_showDutDetails && !showDutDetails)
                    {
                        listView1.Columns.Remove(detailsColumnHeader);
                    }
                    else if (!existing_showDutDetails && showDutDetails)
                    {
                        // The details column is appended at the end, after any user properties
                        // column.
                        listView1.Columns.Add(detailsColumnHeader);
                    }

                    // show or hide the user properties column
                    if (existing_showUserProperties && !showUserProperties)
                    {
                        // The width is read before removal and written back afterwards, so the
                        // header keeps it for a later reinsertion.
                        int width = userPropertiesColumnHeader.Width;
                        listView1.Columns.Remove(userPropertiesColumnHeader);
                        userPropertiesColumnHeader.Width = width;
                    }
                    else if (!existing_showUserProperties && showUserProperties)
                    {
                        listView1.Columns.Insert(userPropertyColumnIndex, userPropertiesColumnHeader);
                    }

                    // restore the items
                    foreach (ItemData itemData in list)
                    {
                        // Passing the saved count as the limit means no row is trimmed. Each row
                        // is rebuilt with sub-items for the new columns, and the file is rewritten
                        // after Clear emptied it.
                        AddDutItem(itemData, (uint)list.Count);
                    }
                }
            }
            finally
            {
                listView1.EndUpdate();                
            }
        }

        private readonly List<ItemData> itemDataList = new List<ItemData>();
        private string saveFilename;
        private bool showDutDetails;
        private bool showUserProperties;
        private int userPropertyColumnIndex;

        /// <summary>
        /// Holds one history entry as display-ready strings plus the status. It has no setters, so
        /// an entry is not changed after creation.
        /// </summary>
        private class ItemData
        {
            public ItemData(string dutIndex, string dateTime, ExecutionControl.DutExecutionStatus status, string dutDetails, string userProperties)
            {
                this.dutIndex = dutIndex;
                this.dateTime = dateTime;
                this.status = status;
                this.dutDetails = dutDetails;
                this.userProperties = userProperties;
            }

            public string DutIndex
            {
                get { return dutIndex; }
            }

            public string DateTime
            {
                get { return dateTime; }
            }

            public ExecutionControl.DutExecutionStatus Status
            {
                get { return status; }
            }

            public string DutDetails
            {
                get { return dutDetails; }
            }

            public string UserProperties
            {
                get { return userProperties; }
            }

            private string dutIndex;
            private string dateTime;
            private ExecutionControl.DutExecutionStatus status;
            private string dutDetails;
            private string userProperties;
        }
    }
}
