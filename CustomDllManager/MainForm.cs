#region Using directives
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
#endregion

namespace CustomDllManager
{
    /// <summary>
    /// Main form for the Custom DLL Registration Manager.
    /// Allows user to view the Custom Measurement Module implementations registered with the PXI Maestro using this tool,
    /// and to add and remove implementations in a 32-bit environment.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// These strings are both the key and the displayed text of the category nodes, and the
        /// registry subkey names under the module root.
        /// </summary>
        private const string UserNodeName = "User";
        private const string SystemNodeName = "System";

        private RegistryKey userKey;
        private RegistryKey systemKey;
        private bool includeSystem;

        /// <summary>
        /// Display an exception thrown with a multi-line message.
        /// </summary>
        /// <param name="title">String to display prepended to the first line of the exception.</param>
        /// <param name="ex">Exception to display.</param>
        private void ReportException(string title, Exception ex)
        {
            // The title comes first, then each message from the outermost exception to the
            // innermost, one per line.
            StringBuilder text = new StringBuilder(title);
            text.AppendLine();
            text.AppendLine(ex.Message);
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                text.AppendLine(ex.Message);
            }

            MessageBox.Show(text.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Get the key under HKLM\Software corresponding to the specified subkey.
        /// Create the subkey if it does not exist.
        /// </summary>
        /// <param name="rootname">Name of top-level key under the class implementations key.</param>
        /// <returns>Registry key.</returns>
        private RegistryKey GetKey(string rootname)
        {
            // Create user key, consisting of list of Custom Measurement Module implementation names
            string keyname = @"Software\Fenmenia\PXIMaestro\CustomModule\" + rootname;
            // CreateSubKey opens the key if it already exists. The fallback below runs only when
            // it returns null and builds the path one level at a time, so the error names the
            // first level that could not be created.
            RegistryKey seekKey = Registry.LocalMachine.CreateSubKey(keyname);
            if (seekKey == null) {
                // Get list of subkey names, last of which is a name yet to be created
                List<string> subKeys = new List<string>(keyname.Split('\\'));
                // subKeys[0] is the Software level. It is opened writable because the remaining
                // levels are created beneath it.
                RegistryKey parentKey = Registry.LocalMachine.OpenSubKey(subKeys[0], true);
                if (parentKey == null) {
                    throw new ApplicationException(@"Could not open HKLM\Software key");
                }
                // Remove the Software subkey, add (or open) each subkey in the path we were trying to create
                subKeys.RemoveAt(0);
                // keyPath only feeds the error message. For rootname User it grows by four levels,
                // ending in CustomModule\User.
                string keyPath = @"HKLM\Software";
                foreach (string subKeyName in subKeys)
                {
                    RegistryKey subKey = parentKey.CreateSubKey(subKeyName);
                    if (subKey == null)
                    {
                        throw new ApplicationException(string.Format(@"Could not create or open {0}\{1}", keyPath, subKeyName));
                    }
                    parentKey = subKey;     // parent for next level, in case we continue
                    keyPath += @"\" + subKeyName;
                }
                seekKey = parentKey;    // return last subkey created
            }
            return seekKey;
        }

        /// <summary>
        /// Get selected module node in tree.
        /// </summary>
        /// <returns>Selected module tree node, or null if none selected.</returns>
        private TreeNode GetSelectedModule()
        {
            TreeNode moduleNode = moduleTree.SelectedNode;
            if (moduleNode != null)
            {
                // If we're including 'system' (unmanaged) modules, need to make sure selected node is not category nodes
                if (includeSystem)
                {
                    // A node with no parent is the User or System category node, which is never a
                    // module.
                    if (moduleNode.Parent == null)
                    {
                        // We selected a category node
                        moduleNode = null;
                    }
                    else
                    {
                        // Need to travel up the tree until we find the node we want, which has a parent (the category node)
                        TreeNode parentNode = moduleNode.Parent;
                        // Climbs to the node whose parent is a category node. With categories the
                        // depth is category, module, file role and file name, so a click on either
                        // of the lower two levels resolves to its module.
                        while (parentNode.Parent != null)
                        {
                            moduleNode = parentNode;
                            parentNode = moduleNode.Parent;
                        }
                    }
                }
                else
                {
                    // Module names are the top-level nodes, so travel up to the top of the tree
                    while (moduleNode.Parent != null)
                    {
                        // Without categories the modules are the roots, so a file role or file
                        // name node climbs to its root.
                        moduleNode = moduleNode.Parent;
                    }
                }
            }

            return moduleNode;
        }

        private enum Category { User, System };

        /// <summary>
        /// Find node in existing tree structure.
        /// </summary>
        /// <param name="moduleCategory">User or System module (but System only if permitted).</param>
        /// <param name="moduleName">Module name.</param>
        /// <returns>Tree node for given module name.</returns>
        private TreeNode FindModule(Category moduleCategory, string moduleName)
        {
            TreeNodeCollection collection;
            if (includeSystem)
            {
                // Category nodes are found by Name, which AddModule sets as the node key.
                // Module nodes are added without a key, so the loop below matches them by
                // Text. A category node exists only once a module of that category was added.
                TreeNode[] categoryNodes = moduleTree.Nodes.Find(moduleCategory == Category.User ? UserNodeName : SystemNodeName, false);
                if (categoryNodes.Length == 0)
                {
                    return null;
                }
                collection = categoryNodes[0].Nodes;
            }
            else
            {
                collection = moduleTree.Nodes;
            }
            for (int i = 0; i < collection.Count; ++i)
            {
                // The match is exact and case-sensitive. Returns the first match, or null when the
                // category has no module of that name.
                if (collection[i].Text == moduleName)
                {
                    return collection[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Add module to existing tree structure.
        /// </summary>
        /// <param name="moduleCategory">User or System module (but System only if permitted).</param>
        /// <param name="module">Distilled representation of module from registry.</param>
        private void AddModule(Category moduleCategory, RegistryModule module)
        {
            TreeNodeCollection collection = null;
            if (moduleCategory == Category.User)
            {
                if (includeSystem)
                {
                    // A category node is created with the first module of that category, keyed by
                    // its name so that Find and ContainsKey can locate it.
                    if (!moduleTree.Nodes.ContainsKey(UserNodeName))
                    {
                        collection = moduleTree.Nodes.Add(UserNodeName, UserNodeName).Nodes;
                    }
                    else
                    {
                        collection = moduleTree.Nodes.Find(UserNodeName, false)[0].Nodes;
                    }
                }
                else
                {
                    collection = moduleTree.Nodes;
                }
            }
            else
            {
                if (!moduleTree.Nodes.ContainsKey(SystemNodeName))
                {
                    collection = moduleTree.Nodes.Add(SystemNodeName, SystemNodeName).Nodes;
                }
                else
                {
                    collection = moduleTree.Nodes.Find(SystemNodeName, false)[0].Nodes;
                }
            }
            if (collection != null)
            {
                TreeNode node = collection.Add(module.Name);
                UpdateModuleTreeNode(node, module);
            }
        }

        /// <summary>
        /// Update existing tree node for file names
        /// </summary>
        /// <param name="node">Tree node.</param>
        /// <param name="module">New module attributes.</param>
        private static void UpdateModuleTreeNode(TreeNode node, RegistryModule module)
        {
            // Clearing first makes an edit replace the three file entries instead of appending a
            // second set.
            node.Nodes.Clear();
            // Tag holds the module object. Editing and the duplicate-name comparison in
            // AskForFiles read it back from here.
            node.Tag = module;
            // Each module gets three role nodes, each with one leaf holding the file name.
            // GetSelectedModule relies on this fixed depth.
            node.Nodes.Add("Configuration XML").Nodes.Add(module.ConfigFile);
            node.Nodes.Add("GUI Definitions DLL").Nodes.Add(module.GuiFile);
            node.Nodes.Add("Custom Measurement DLL").Nodes.Add(module.DllFile);
        }

        /// <summary>
        /// Remove module from tree and registry.
        /// </summary>
        /// <param name="moduleNode">Module node that is selected for deletion.</param>
        private void RemoveModule(TreeNode moduleNode)
        {
            // Without categories the parent is null, and the short-circuit keeps it from being
            // read. Any parent Name other than User means the System category.
            Category moduleCategory = (includeSystem && moduleNode.Parent.Name != UserNodeName) ? Category.System : Category.User;
            if (moduleCategory == Category.User)
            {
                // The registry entry is deleted before the tree node. If the delete throws, the
                // node stays in the tree and the caller reports the error.
                userKey.DeleteSubKeyTree(moduleNode.Text);
            }
            else if (moduleCategory == Category.System)
            {
                systemKey.DeleteSubKeyTree(moduleNode.Text);
            }
            moduleNode.Remove();
        }

        /// <summary>
        /// Prompt user for new file names to add.
        /// </summary>
        /// <param name="moduleCategory">User or System module (but System only if permitted).</param>
        /// <param name="key">Registry key corresponding to module category.</param>
        /// <param name="module">Module to edit, or null for a new module.</param>
        private void AskForFiles(Category moduleCategory, RegistryKey key, RegistryModule module)
        {
            // The second argument is true only for System modules.
            FileForm fileForm = new FileForm(module, moduleCategory == Category.System);
            if (fileForm.ShowDialog() == DialogResult.OK)
            {
                TreeNode moduleNode = FindModule(moduleCategory, fileForm.Module.Name);
                if (moduleNode != null)
                {
                    RegistryModule existingModule = moduleNode.Tag as RegistryModule;
                    // Any difference from the stored module asks before replacing it, including an
                    // edit of that same module. Resubmitting identical values skips the prompt.
                    if (!existingModule.Equals(fileForm.Module))
                    {
                        string warning = "A Custom Measurement Module implementation with this name is already registered.\n" +
                            "Do you wish to continue and replace the files registered to that name with the new ones?";
                        if (MessageBox.Show(warning, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    UpdateModuleTreeNode(moduleNode, fileForm.Module);
                }
                else
                {
                    AddModule(moduleCategory, fileForm.Module);
                }
                try
                {
                    fileForm.Module.Store(key);
                }
                catch (Exception ex)
                {
                    Program.ReportException("Error writing to registry: ", ex);
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Initialization in form constructor - add existing modules to tree.
        /// </summary>
        public MainForm(bool includeSystem)
        {
            InitializeComponent();

            // Must be set before any AddModule call, because AddModule and the lookups choose the
            // tree layout from this flag.
            this.includeSystem = includeSystem;
            // The System add button is shown only when systemKey is opened. Otherwise systemKey
            // stays null.
            addAfButton.Visible = includeSystem;

            // One try covers both categories. A failure partway keeps the modules already added,
            // and the form still opens.
            try
            {
                userKey = GetKey(UserNodeName);
                foreach (string implementation in userKey.GetSubKeyNames())
                {
                    AddModule(Category.User, new RegistryModule(userKey, implementation));
                }

                if (includeSystem)
                {
                    systemKey = GetKey(SystemNodeName);
                    foreach (string implementation in systemKey.GetSubKeyNames())
                    {
                        AddModule(Category.System, new RegistryModule(systemKey, implementation));
                    }
                }
            }
            catch (Exception ex)
            {
                Program.ReportException("Error reading registry: ", ex);
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            AskForFiles(Category.User, userKey, null);
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode moduleNode = GetSelectedModule();
                if (moduleNode == null)
                {
                    // A selection that is a category node resolves to null, so the button is
                    // turned off instead of acting.
                    removeButton.Enabled = false;
                }
                else
                {
                    string warning = "Do you wish to remove the " + moduleNode.Text + " Custom Measurement Module implementation from PXI Maestro?";
                    if (DialogResult.Yes == MessageBox.Show(warning, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        RemoveModule(moduleNode);
                        removeButton.Enabled = false;
                    }
                    // else not confirmed - don't remove
                }
            }
            catch (Exception ex)
            {
                Program.ReportException("Error writing registry: ", ex);
            }
        }

        private void addAfButton_Click(object sender, EventArgs e)
        {
            AskForFiles(Category.System, systemKey, null);
        }

        private void moduleTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Enabled only when the selection resolves to a module node. Category nodes leave it
            // off.
            removeButton.Enabled = (GetSelectedModule() != null);
        }

        private void moduleTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode moduleNode = GetSelectedModule();
            if (moduleNode != null)
            {
                Category moduleCategory = Category.User;
                RegistryKey key = userKey;
                if (includeSystem)
                {
                    // The category is read from the parent's Text, which for category nodes equals
                    // their key. User is the default, and it is the only category when
                    // includeSystem is false.
                    if (moduleNode.Parent != null && moduleNode.Parent.Text.EndsWith(SystemNodeName))
                    {
                        moduleCategory = Category.System;
                        key = systemKey;
                    }
                }
                AskForFiles(moduleCategory, key, moduleNode.Tag as RegistryModule);
            }
        }

        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        #endregion

    }
}
