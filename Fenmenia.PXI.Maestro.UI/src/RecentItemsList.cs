/*
 * Keeps a per-user, most-recent-first list of up to 25 test plan paths, plus the user property
 * values of the last executed plan, stored in UIRecentItems.xml under the user app data folder. A
 * single shared instance is created on first use and loads the file, feeding each saved path
 * through AddFile and each Dut element into a list of dictionaries. AddFile and
 * SetLastExecutedTestPlanProperties both rewrite the whole file through Save. The property array
 * is guarded by a lock, but the path list is not.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Fenmenia.PXI.Maestro.UI
{
    public class RecentItemsList
    {
        /// <summary>
        /// Maximum number of recent paths kept; adding a new path beyond this drops the oldest.
        /// </summary>
        private const int listSize = 25;

        private string filename;
        private List<string> recentItems = new List<string>();
        private object lockObject = new object();

        /// <summary>
        /// One dictionary per DUT, mapping property name to value; null when nothing has been
        /// recorded.
        /// </summary>
        private Dictionary<string, string>[] lastUserPropertyValues;

        private static RecentItemsList recentItemsList;
        /// <summary>
        /// Lazily creates the single instance, which loads the file on the first call.
        /// </summary>
        public static RecentItemsList GetRecentItemsList()
        {
            if (recentItemsList == null)
                recentItemsList = new RecentItemsList();
            return recentItemsList;
        }

        private RecentItemsList()
        {
            // A missing file leaves both lists empty, and a file that fails to parse is absorbed
            // by the catch below.
            filename = Path.Combine(TestPlanGUI.UserAppDataFolder, "UIRecentItems.xml");
            if (File.Exists(filename))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(filename);
                    XmlNode topNode;
                    foreach (XmlNode topLevel in xmlDoc.ChildNodes)
                    {
                        if (topLevel.Name == "RecentItems")
                        {
                            topNode = topLevel;
                            // Paths are loaded before the UserProperties child is read, so if
                            // property loading throws, the recent list already loaded is kept.
                            LoadRecentFileList(topNode);
                            foreach (XmlNode node in topNode.ChildNodes)
                            {
                                switch (node.Name)
                                {
                                    case "UserProperties":
                                        LoadLastExecuted(node);
                                        break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        public void AddFile(string filename)
        {
            AddFile(filename, true);
        }
        public void AddFile(string filename, bool save)
        {
            // Paths are normalized to full paths and compared case-insensitively, so relative and
            // differently cased forms of one file count as the same entry.
            filename = Path.GetFullPath(filename);
            int existingItemIndex = -1;
            for (int i = 0; i < recentItems.Count; i++)
            {
                if (recentItems[i].ToLower() == filename.ToLower())
                {
                    existingItemIndex = i;
                    break;
                }
            }
            // An existing entry is moved to the front, so [A, B, C] plus B becomes [B, A, C] with
            // no change in size. A new entry on a full list of 25 first drops the last, oldest
            // one.
            if (existingItemIndex > -1)
            {
                recentItems.RemoveAt(existingItemIndex);
            }
            else
            {
                if (recentItems.Count >= listSize)
                    recentItems.RemoveAt(recentItems.Count - 1);
            }
            recentItems.Insert(0, filename);
            if (save)
                Save();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes made through it affect what Save
        /// writes.
        /// </summary>
        public List<string> RecentItems
        {
            get { return recentItems; }
        }

        public Dictionary<string, string>[] LastUserPropertyValues
        {
            get
            {
                lock (lockObject)
                {
                    return lastUserPropertyValues;
                }
            }
        }

        public void SetLastExecutedTestPlanProperties(Dictionary<string, string>[] propertyValues)
        {
            // Copies each dictionary so later changes by the caller do not alter the stored
            // values.
            List<Dictionary<string, string>> lastProps = new List<Dictionary<string,string>>();

            // null clears the stored values; in either case the file is rewritten.
            if (propertyValues != null)
            {
                Dictionary<string, string> d;
                foreach (Dictionary<string, string> dut in propertyValues)
                {
                    d = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> kvp in dut)
                    {
                        d.Add(kvp.Key, kvp.Value);
                    }
                    lastProps.Add(d);
                }
                lock (lockObject)
                {
                    lastUserPropertyValues = lastProps.ToArray();
                }
            }
            else
            {
                lock (lockObject)
                {
                    lastUserPropertyValues = null;
                }
            }
            Save();
        }

        private void LoadRecentFileList(XmlNode topNode)
        {
            string testPlanFile;
            foreach (XmlNode node in topNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "TestPlan":
                        // Each path is inserted at the front, so reading them oldest first, as
                        // Save writes them, restores the saved order.
                        testPlanFile = XmlHelper.GetValue(node);
                        if (testPlanFile != null)
                            AddFile(testPlanFile, false);
                        break;
                }
            }
        }

        private void LoadLastExecuted(XmlNode lastExecutedNode)
        {
            List<Dictionary<string, string>> lastProps = new List<Dictionary<string, string>>();

            string name, value;
            Dictionary<string, string> d;
            foreach (XmlNode dutNode in lastExecutedNode.ChildNodes)
            {
                if (dutNode.Name == "Dut")
                {
                    d = new Dictionary<string, string>();
                    foreach (XmlNode propertyNode in dutNode.ChildNodes)
                    {
                        if (propertyNode.Name == "Property")
                        {
                            name = XmlHelper.GetAttributeString(propertyNode, "Name");
                            value = XmlHelper.GetAttributeString(propertyNode, "Value");
                            // Properties missing either attribute are skipped. A repeated Name
                            // makes Add throw, which the constructor's catch absorbs, leaving the
                            // stored values unset.
                            if (name != null && value != null)
                            {
                                d.Add(name, value);
                            }
                        }
                    }
                    // A Dut element with no usable properties still adds an empty dictionary,
                    // keeping DUT positions aligned.
                    lastProps.Add(d);
                }
            }
            lock (lockObject)
            {
                // A UserProperties element with no Dut children is stored as null, matching the
                // unset state.
                if (lastProps.Count == 0)
                    lastUserPropertyValues = null;
                else
                    lastUserPropertyValues = lastProps.ToArray();
            }
        }

        public void Save()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                // Create the XmlDeclaration and append it
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));

                // Create the root element
                XmlNode root = xmlDoc.CreateElement("RecentItems");
                xmlDoc.AppendChild(root);

                // List in reverse order so when reloaded, it is the correct display order
                List<string> list = new List<string>(recentItems);
                // Reversal pairs with the front insertion in LoadRecentFileList. The list [A, B]
                // is written as B then A, and reloading inserts B and then A in front of it,
                // giving [A, B] again.
                list.Reverse();
                XmlNode node;
                foreach (string s in list)
                {
                    node = xmlDoc.CreateElement("TestPlan");
                    node.AppendChild(xmlDoc.CreateTextNode(s));
                    root.AppendChild(node);
                }

                XmlNode lastPropNode, dutNode, propNode;
                XmlAttribute att;
                lock (lockObject)
                {
                    if (lastUserPropertyValues != null)
                    {
                        lastPropNode = xmlDoc.CreateElement("UserProperties");
                        root.AppendChild(lastPropNode);
                        foreach (Dictionary<string, string> dut in lastUserPropertyValues)
                        {
                            dutNode = xmlDoc.CreateElement("Dut");
                            lastPropNode.AppendChild(dutNode);
                            foreach (KeyValuePair<string, string> kvp in dut)
                            {
                                propNode = xmlDoc.CreateElement("Property");
                                dutNode.AppendChild(propNode);
                                att = xmlDoc.CreateAttribute("Name");
                                att.Value = kvp.Key;
                                propNode.Attributes.Append(att);
                                att = xmlDoc.CreateAttribute("Value");
                                att.Value = kvp.Value;
                                propNode.Attributes.Append(att);
                            }
                        }
                    }
                    // The file is written while the lock is held, so the property array cannot be
                    // replaced in the middle of a save.
                    xmlDoc.Save(filename);
                }
            }
            catch { } // Just try to save the list, no need to show exception, it's not that important.
        }
    }
}
