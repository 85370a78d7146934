/*
 * Hosts a Windows Forms editor that shows one loaded test plan at a time as a tree, with a
 * property grid for the selected element and a second tree and grid for that element's
 * measurements and limits. Plans are registered into a combo box, and choosing one rebuilds the
 * main tree. Selecting a tree node then fills the property grids and the measurements tree.
 * Structural edits go through the node model and a TestPlanLoader: inserts from descriptors or
 * files, cut, copy, paste, delete, and drag and drop. Copied content is held as an XmlDocument in
 * a cut buffer. Between StartExecution and EndExecution, the executing flag turns editing off.
 */
namespace Fenmenia.PXI.Maestro.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Callers set UserPreferences, TestPlanStructure and ErrorLogForm before editing. The copy,
    /// cut, save, paste, drop and file-insert paths read them without null checks, although
    /// ExpandCollapseTreeNode tolerates missing preferences.
    /// </summary>
    public class TestPlanEditControl : UserControl
    {
        /// <summary>
        /// The plan last shown by SelectTestPlan. It is compared against each requested plan, so
        /// reselecting the shown plan does no work.
        /// </summary>
        private TestPlan currentTestPlan;
        private TestPlanStructure testPlanStructure;
        private UserPreferences userPreferences;
        private ErrorLogForm errorLogForm;
        /// <summary>
        /// The serialized copy of the last cut or copied node. It is null until the first cut or
        /// copy, and while it is null every paste check returns false. Pasting does not clear it,
        /// so one copy can be pasted any number of times.
        /// </summary>
        private XmlDocument cutBuffer;
        /// <summary>
        /// True between StartExecution and EndExecution. The validity checks, menu builders,
        /// keyboard handler and drop logic all read it to refuse edits during a run.
        /// </summary>
        private bool executing;
        /// <summary>
        /// A box centred on the mouse-down point and sized by the system drag size. A drag starts
        /// only when the pointer leaves it with the left button held. Rectangle.Empty means no drag
        /// is pending.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// The model node that was under the pointer at the last mouse-down on the main tree. It
        /// becomes the payload when the drag actually starts.
        /// </summary>
        private TestPlanNodeBase dragItem;
        private IContainer components;
        private PropertyGrid testElementPropertyGrid;
        private SplitContainer testPlanSplitContainer;
        private GroupBox testPlanGroupBox;
        private Panel testPlanSelectorPanel;
        private RefreshableComboBox testPlanComboBox;
        private Label label1;
        private TestPlanTreeViewControl testPlanTreeView;
        private ContextMenuStrip treeContextMenu;
        private GroupBox propertyGroupBox;
        private Label xmlElementLabel;
        private ContextMenuStrip propertyGridContextMenu;
        private ToolStripMenuItem resetToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private TabControl propertyTabControl;
        private TabPage settingsTabPage;
        private TabPage measurementsTabPage;
        private SplitContainer measurementsSplitContainer;
        private TestPlanTreeViewControl measurementsTreeView;
        private PropertyGrid limitsPropertyGrid;
        private GroupBox limitsGroupBox;
        private ContextMenuStrip measurementsContextMenu;
        private ToolTip toolTip1;
        /// <summary>
        /// A small window that follows the cursor during a drag and shows which drop action would
        /// apply. The action is selected through HintIndex.
        /// </summary>
        private CursorHint hintWindow = new CursorHint();

        /// <summary>
        /// The VisibleChanged hook is added after InitializeComponent has created the measurements
        /// tree. It re-hides that tree's root checkbox whenever its visibility changes, for example
        /// when its tab page is switched.
        /// </summary>
        public TestPlanEditControl()
        {
            this.InitializeComponent();
            this.measurementsTreeView.VisibleChanged += this.MeasurementsTreeView_VisibleChanged;
        }

        /// <summary>
        /// Write-only. A null value is tolerated when expanding trees, but the save, copy, cut and
        /// drop paths read GeneralSettings from it directly.
        /// </summary>
        internal UserPreferences UserPreferences
        {
            set
            {
                this.userPreferences = value;
            }
        }

        /// <summary>
        /// Subscribes first, so a later rename of the plan redraws the combo box text. The plan is
        /// inserted at index when index is within the list, and appended otherwise; with 2 items,
        /// index 2 and index 5 both place it last. The combo box is enabled only when there are at
        /// least two plans to choose between.
        /// </summary>
        internal void AddTestPlan(TestPlan testPlan, int index)
        {
            testPlan.DisplayTextModified += this.testPlan_DisplayTextModified;
            if (index <= this.testPlanComboBox.Items.Count)
            {
                this.testPlanComboBox.Items.Insert(index, testPlan);
            }
            else
            {
                this.testPlanComboBox.Items.Add(testPlan);
            }

            this.testPlanComboBox.Enabled = this.testPlanComboBox.Items.Count > 1;
        }

        /// <summary>
        /// Unsubscribes before removing, so the removed plan no longer causes redraws here. Then it
        /// re-evaluates whether there is still a choice to offer.
        /// </summary>
        internal void RemoveTestPlan(TestPlan testPlan)
        {
            testPlan.DisplayTextModified -= this.testPlan_DisplayTextModified;
            this.testPlanComboBox.Items.Remove(testPlan);
            this.testPlanComboBox.Enabled = this.testPlanComboBox.Items.Count > 1;
        }

        /// <summary>
        /// Calls the combo box's Reset and Refresh when a plan's display text changes, so the list
        /// shows the new text. Senders that are not TestPlan objects are ignored.
        /// </summary>
        private void testPlan_DisplayTextModified(object sender, EventArgs e)
        {
            TestPlan changedPlan = sender as TestPlan;
            if (changedPlan != null)
            {
                this.testPlanComboBox.Reset();
                this.testPlanComboBox.Refresh();
            }
        }

        /// <summary>
        /// Raised by SelectTestPlan after the tree has been rebuilt for a different plan. It is not
        /// raised when the shown plan is requested again.
        /// </summary>
        public event EventHandler CurrentTestPlanChanged;

        /// <summary>
        /// Rebuilds and expands the main tree for a plan other than the current one. BeginUpdate
        /// and EndUpdate keep the tree from repainting between the rebuild and the expand passes.
        /// Passing null clears the tree and still raises CurrentTestPlanChanged when a plan was
        /// shown.
        /// </summary>
        internal void SelectTestPlan(TestPlan testPlan)
        {
            if (testPlan != this.currentTestPlan)
            {
                this.testPlanTreeView.BeginUpdate();
                // Setting SelectedItem can raise SelectedIndexChanged, which calls back into this
                // method before currentTestPlan is assigned below.
                this.testPlanComboBox.SelectedItem = testPlan;
                // UpdateTreeView reads the combo box's SelectedItem, not the argument, so the
                // selection must be set before the rebuild.
                this.UpdateTreeView();
                this.currentTestPlan = testPlan;

                // Ensure that all the nodes are expanded, so that if the default view when loading test plans is collapsed,
                // the test plan tree expands automatically when a new test plan is loaded.
                this.testPlanTreeView.ExpandAll();
                // ExpandAll opens everything first. This walk then applies each node's
                // ExpandOnLoad setting and the ExpandAllOnLoad preference, which may close parts
                // of the tree again.
                foreach (TestPlanTreeNode node in this.testPlanTreeView.Nodes)
                {
                    this.ExpandCollapseTreeNode(node);
                }

                if (this.testPlanTreeView.Nodes.Count > 0)
                {
                    // Scrolls the root into view, so the tree shows its top after the expand
                    // passes.
                    this.testPlanTreeView.Nodes[0].EnsureVisible();
                }

                this.testPlanTreeView.EndUpdate();
                if (this.CurrentTestPlanChanged != null)
                {
                    this.CurrentTestPlanChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Replaces the whole tree with a single root TestPlanTreeNode wrapping the selected plan.
        /// Selecting that root raises AfterSelect, which fills the property grid and the
        /// measurements tree. The root's checkbox is then hidden. If no plan is selected, the tree
        /// stays empty.
        /// </summary>
        private void UpdateTreeView()
        {
            this.testPlanTreeView.Nodes.Clear();

            TestPlan plan = this.testPlanComboBox.SelectedItem as TestPlan;
            if (plan != null)
            {
                this.testPlanTreeView.Nodes.Add(new TestPlanTreeNode(plan, this));
                this.testPlanTreeView.SelectedNode = this.testPlanTreeView.Nodes[0];
                this.testPlanTreeView.HideCheckBox(this.testPlanTreeView.Nodes[0]);
            }
        }

        /// <summary>
        /// Clears the measurements tree first, so a null tree node or a node whose Measurements is
        /// null leaves it empty. Otherwise its single root wraps the node's MeasurementsNode. The
        /// root is selected, which puts it in the limits grid through
        /// MeasurementsTreeView_AfterSelect. Its checkbox is hidden and it is expanded one level.
        /// </summary>
        private void UpdateMeasurementsTreeView(TestPlanTreeNode treeNode)
        {
            this.measurementsTreeView.Nodes.Clear();

            if (treeNode == null)
            {
                return;
            }

            TestPlanNodeBase node = treeNode.Node;
            MeasurementsNode rootMeasurementNode = node.Measurements;
            if (rootMeasurementNode != null)
            {
                this.measurementsTreeView.Nodes.Add(new TestPlanTreeNode(rootMeasurementNode, this));
                this.measurementsTreeView.SelectedNode = this.measurementsTreeView.Nodes[0];
                this.measurementsTreeView.HideCheckBox(this.measurementsTreeView.Nodes[0]);
                this.measurementsTreeView.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// Reapplies HideCheckBox to the root whenever the measurements tree is shown or hidden.
        /// Nothing happens while the tree is empty.
        /// </summary>
        private void MeasurementsTreeView_VisibleChanged(object sender, EventArgs e)
        {
            if (this.measurementsTreeView.Nodes.Count > 0)
            {
                this.measurementsTreeView.HideCheckBox(this.measurementsTreeView.Nodes[0]);
            }
        }

        // Taking care of the Expand Property in each controls in the test plan
        private void ExpandCollapseTreeNode(TestPlanTreeNode node)
        {
            // Recursive. A node whose ExpandOnLoad is false is collapsed, and its subtree is not
            // visited. When it is true and ExpandAllOnLoad is set, each child is handled by the
            // same rule; otherwise only the direct children are collapsed. Missing preferences
            // count as ExpandAllOnLoad being off. Example: root true, child true, preference off
            // gives an open root with a collapsed child.
            if (node.Node.ExpandOnLoad)
            {
                node.Expand();
                if (userPreferences != null && this.userPreferences.GeneralSettings.ExpandAllOnLoad == true)
                {
                    foreach (TestPlanTreeNode child in node.Nodes)
                    {
                        this.ExpandCollapseTreeNode(child);
                    }
                }
                else
                {
                    foreach (TestPlanTreeNode child in node.Nodes)
                    {
                        child.Collapse();
                    }
                }
            }
            else
            {
                node.Collapse();
            }
        }

        /// <summary>
        /// The plan last accepted by SelectTestPlan. Inside that method it can briefly lag behind
        /// the combo box selection.
        /// </summary>
        internal TestPlan CurrentTestPlan
        {
            get
            {
                return this.currentTestPlan;
            }
        }

        /// <summary>
        /// Handed to every TestPlanLoader call for file insertion, paste and drop. It is not
        /// otherwise read here.
        /// </summary>
        internal TestPlanStructure TestPlanStructure
        {
            get
            {
                return this.testPlanStructure;
            }

            set
            {
                this.testPlanStructure = value;
            }
        }

        /// <summary>
        /// Receives the messages for rejected root deletes and root-anchored pastes. It is also
        /// passed to every TestPlanLoader created here.
        /// </summary>
        internal ErrorLogForm ErrorLogForm
        {
            get
            {
                return this.errorLogForm;
            }

            set
            {
                this.errorLogForm = value;
            }
        }

        /// <summary>
        /// Raised after the grids, label and measurements tree have been updated for a new
        /// main-tree selection, including a cleared selection.
        /// </summary>
        public event EventHandler SelectedNodeChanged;

        /// <summary>
        /// Clears the limits grid on every selection change, because the measurements tree is
        /// rebuilt for the new node. UpdateMeasurementsTreeView then selects the new measurements
        /// root, which can put that root back into the limits grid. The label mirrors the selected
        /// node's text.
        /// </summary>
        private void TestPlanTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                this.testElementPropertyGrid.SelectedObject = null;
                this.limitsPropertyGrid.SelectedObject = null;
                this.xmlElementLabel.Text = "";
            }
            else
            {
                this.testElementPropertyGrid.SelectedObject = node.Node;
                this.limitsPropertyGrid.SelectedObject = null;
                this.xmlElementLabel.Text = node.Text;
            }

            this.UpdateMeasurementsTreeView(node);
            if (this.SelectedNodeChanged != null)
            {
                this.SelectedNodeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps the heading label in step with a renamed tree node, but only when that node is the
        /// current selection in the main tree. Renames of other nodes are ignored.
        /// </summary>
        internal void NodeTextModified(TestPlanTreeNode treeNode)
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node != null && node == treeNode)
            {
                this.xmlElementLabel.Text = node.Text;
            }
        }

        private void TestPlanTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void TestPlanTreeView_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the checkbox state into the model node's Enabled flag only for checks made by the
        /// user. TreeViewAction.Unknown marks changes of Checked made from code, so those do not
        /// write back to the model.
        /// </summary>
        private void TestPlanTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                TestPlanTreeNode node = e.Node as TestPlanTreeNode;
                if (node != null)
                {
                    bool value = node.Checked;
                    node.Node.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Same rule as the main tree: only user checks in the measurements tree change the
        /// measurement node's Enabled flag.
        /// </summary>
        private void MeasurementsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                TestPlanTreeNode node = e.Node as TestPlanTreeNode;
                if (node != null)
                {
                    bool value = node.Checked;
                    node.Node.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Routes combo box choices through SelectTestPlan. A selection that is not a TestPlan
        /// passes null, which empties the tree.
        /// </summary>
        private void TestPlanComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectTestPlan(this.testPlanComboBox.SelectedItem as TestPlan);
        }

        /// <summary>
        /// Builds the menu for the node under the mouse pointer, not for the current selection. The
        /// tree that has focus decides which tree is hit-tested. When neither tree has focus or no
        /// node is under the pointer, the menu is cancelled. The hit node becomes the main tree's
        /// selection, and the menu is built in main-tree form.
        /// </summary>
        private void TreeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            TestPlanTreeNode selectedTreeNode = null;
            if (this.testPlanTreeView.ContainsFocus)
            {
                selectedTreeNode = (TestPlanTreeNode)this.testPlanTreeView.GetNodeAt(this.testPlanTreeView.PointToClient(Control.MousePosition));
            }
            else if (this.measurementsTreeView.ContainsFocus)
            {
                selectedTreeNode = (TestPlanTreeNode)this.measurementsTreeView.GetNodeAt(this.measurementsTreeView.PointToClient(Control.MousePosition));
            }

            if (selectedTreeNode != null)
            {
                this.testPlanTreeView.SelectedNode = selectedTreeNode;
                this.ConstructEditMenu(this.treeContextMenu.Items, selectedTreeNode, true);
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Serves a host Edit menu. It walks down nested ContainerControl.ActiveControl links from
        /// the parent form to the innermost focused control, then builds entries for that tree's
        /// selected node. If focus is in neither tree, the node stays null and isTestPlanTreeView
        /// stays true. Only the clipboard entries are then added, all disabled, because every
        /// validity check rejects a null node.
        /// </summary>
        internal void ConstructEditMenu(ToolStripItemCollection toolStripItemCollection)
        {
            Control activeControl = this.ParentForm.ActiveControl;
            ContainerControl container = activeControl as ContainerControl;
            while (container != null)
            {
                activeControl = container.ActiveControl;
                container = activeControl as ContainerControl;
            }

            TestPlanTreeNode selectedTreeNode = null;
            bool isTestPlanTreeView = true;
            if (activeControl == this.testPlanTreeView)
            {
                selectedTreeNode = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            }
            else if (activeControl == this.measurementsTreeView)
            {
                selectedTreeNode = (TestPlanTreeNode)this.measurementsTreeView.SelectedNode;
                isTestPlanTreeView = false;
            }

            this.ConstructEditMenu(toolStripItemCollection, selectedTreeNode, isTestPlanTreeView);
        }

        /// <summary>
        /// Selects the node under the pointer in the measurements tree and builds the reduced menu.
        /// Passing false leaves out the insert, save and clipboard entries.
        /// </summary>
        private void MeasurementsContextMenu_Opening(object sender, CancelEventArgs e)
        {
            TestPlanTreeNode selectedTreeNode = (TestPlanTreeNode)this.measurementsTreeView.GetNodeAt(this.measurementsTreeView.PointToClient(Control.MousePosition));

            if (selectedTreeNode != null)
            {
                this.measurementsTreeView.SelectedNode = selectedTreeNode;
                this.ConstructEditMenu(this.measurementsContextMenu.Items, selectedTreeNode, false);
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Clears and refills the given collection, so one ContextMenuStrip can be reused at each
        /// opening. For the main tree it adds insert submenus, an optional save entry, expand and
        /// collapse entries, node-specific entries and the clipboard group. The measurements tree
        /// gets only the expand/collapse and node-specific entries. Each entry carries its target
        /// in Tag, which its click handler reads back.
        /// </summary>
        internal void ConstructEditMenu(ToolStripItemCollection toolStripItemCollection, TestPlanTreeNode selectedTreeNode, bool isTestPlanTreeView)
        {
            toolStripItemCollection.Clear();

            TestPlanNodeBase node = null;
            if (selectedTreeNode != null)
            {
                node = selectedTreeNode.Node;
            }

            if (selectedTreeNode != null)
            {
                // The root has no parent, so parentNode is null there. PopulateMenuItem then adds
                // nothing and disables Insert Before and Insert After, leaving Add Child as the
                // only insert for the root.
                TestPlanTreeNode parentNode = (TestPlanTreeNode)selectedTreeNode.Parent;
                if (isTestPlanTreeView)
                {
                    ToolStripMenuItem insertBeforeMenu = new ToolStripMenuItem("Insert Before");
                    this.PopulateMenuItem(insertBeforeMenu, parentNode, selectedTreeNode, InsertMode.InsertBefore);
                    // Insert Before is disabled for fixed nodes, while Insert After stays
                    // available. IsPasteValid and IsDropValid apply the same rule to InsertBefore.
                    if (node.IsFixedNode)
                    {
                        insertBeforeMenu.Enabled = false;
                    }

                    toolStripItemCollection.Add(insertBeforeMenu);

                    ToolStripMenuItem insertAfterMenu = new ToolStripMenuItem("Insert After");
                    this.PopulateMenuItem(insertAfterMenu, parentNode, selectedTreeNode, InsertMode.InsertAfter);

                    toolStripItemCollection.Add(insertAfterMenu);

                    ToolStripMenuItem insertChildMenu = new ToolStripMenuItem("Add Child");
                    this.PopulateMenuItem(insertChildMenu, selectedTreeNode, null, InsertMode.AddChild);
                    toolStripItemCollection.Add(insertChildMenu);

                    ToolStripSeparator separator = new ToolStripSeparator();
                    toolStripItemCollection.Add(separator);

                    // Saving is offered only for nodes that report CanSaveToFile, and it is
                    // disabled while executing. The tree node travels in Tag to onSaveItemClicked.
                    if (selectedTreeNode.Node.CanSaveToFile)
                    {
                        ToolStripMenuItem saveItem = new ToolStripMenuItem(string.Format("Save {0} to File...", selectedTreeNode.Node.MenuText), null, this.onSaveItemClicked);
                        saveItem.Enabled = !this.executing;
                        saveItem.Tag = selectedTreeNode;
                        toolStripItemCollection.Add(saveItem);

                        separator = new ToolStripSeparator();
                        toolStripItemCollection.Add(separator);
                    }
                }

                // Offers Collapse or Expand according to the node's current state. Either entry is
                // disabled for a leaf.
                if (selectedTreeNode.IsExpanded)
                {
                    ToolStripMenuItem collapseItem = new ToolStripMenuItem("Collapse", null, this.onCollapseClicked);
                    collapseItem.Enabled = selectedTreeNode.Nodes.Count > 0;
                    collapseItem.Tag = selectedTreeNode;
                    toolStripItemCollection.Add(collapseItem);
                }
                else
                {
                    ToolStripMenuItem expandItem = new ToolStripMenuItem("Expand", null, this.onExpandClicked);
                    expandItem.Enabled = selectedTreeNode.Nodes.Count > 0;
                    expandItem.Tag = selectedTreeNode;
                    toolStripItemCollection.Add(expandItem);
                }

                // Expand All opens the whole subtree. The child-level entry opens this node and
                // collapses its direct children. Both are disabled for a leaf.
                ToolStripMenuItem expandAllItem = new ToolStripMenuItem("Expand All", null, this.onExpandAllClicked);
                expandAllItem.Enabled = selectedTreeNode != null && selectedTreeNode.Nodes.Count > 0;
                expandAllItem.Tag = selectedTreeNode;
                toolStripItemCollection.Add(expandAllItem);

                ToolStripMenuItem collapseToChildLevelItem = new ToolStripMenuItem("Expand/Collapse To Child Level", null, this.onCollapseToChildLevelClicked);
                collapseToChildLevelItem.Enabled = selectedTreeNode != null && selectedTreeNode.Nodes.Count > 0;
                collapseToChildLevelItem.Tag = selectedTreeNode;
                toolStripItemCollection.Add(collapseToChildLevelItem);

                ToolStripSeparator separator2 = new ToolStripSeparator();
                toolStripItemCollection.Add(separator2);

                // Records whether any node-specific entries were added, so a closing separator
                // appears before the clipboard group only when there is something to separate.
                bool additionalItems = false;
                if (node != null)
                {
                    List<ToolStripItem> nodeMenuItems = node.GetNodeMenuItems();
                    foreach (ToolStripItem item in nodeMenuItems)
                    {
                        toolStripItemCollection.Add(item);
                    }

                    if (nodeMenuItems.Count > 0)
                    {
                        additionalItems = true;
                    }
                }

                // Exact type match, so subclasses of TestPlanInclude do not get this entry. Its
                // Tag holds the model node, unlike the expand and save entries, which carry the
                // tree node.
                if (node != null && node.GetType() == typeof(TestPlanInclude))
                {
                    ToolStripMenuItem operationsMenuItem = new ToolStripMenuItem(string.Format("Select Test Plan"), null, this.onEditTestPlanClicked);
                    operationsMenuItem.Tag = selectedTreeNode.Node;
                    toolStripItemCollection.Add(operationsMenuItem);
                    additionalItems = true;
                }

                if (additionalItems)
                {
                    // The measurements tree has no clipboard group after this, so no separator is
                    // added there.
                    if (isTestPlanTreeView)
                    {
                        separator2 = new ToolStripSeparator();
                        toolStripItemCollection.Add(separator2);
                    }
                }
            }

            // Each clipboard entry wraps the anchor tree node in EditEventData; the node may be
            // null when the menu comes from the host Edit menu. Enabling uses the same checks as
            // the keyboard shortcuts, except that Ctrl+C does not consult IsCopyValid.
            if (isTestPlanTreeView)
            {
                ToolStripMenuItem cutMenu = new ToolStripMenuItem("Cu&t", null, this.onCutClicked);
                cutMenu.Tag = new EditEventData(selectedTreeNode);
                cutMenu.Enabled = this.IsCutValid(selectedTreeNode);
                toolStripItemCollection.Add(cutMenu);

                ToolStripMenuItem copyMenu = new ToolStripMenuItem("&Copy", null, this.onCopyClicked);
                copyMenu.Tag = new EditEventData(selectedTreeNode);
                copyMenu.Enabled = this.IsCopyValid(selectedTreeNode);
                toolStripItemCollection.Add(copyMenu);

                ToolStripMenuItem pasteBeforeMenu = new ToolStripMenuItem("&Paste Before", null, this.onPasteBeforeClicked);
                pasteBeforeMenu.Tag = new EditEventData(selectedTreeNode);
                pasteBeforeMenu.Enabled = this.IsPasteValid(selectedTreeNode, InsertMode.InsertBefore);
                toolStripItemCollection.Add(pasteBeforeMenu);

                ToolStripMenuItem pasteAfterMenu = new ToolStripMenuItem("Paste &After", null, this.onPasteAfterClicked);
                pasteAfterMenu.Tag = new EditEventData(selectedTreeNode);
                pasteAfterMenu.Enabled = this.IsPasteValid(selectedTreeNode, InsertMode.InsertAfter);
                toolStripItemCollection.Add(pasteAfterMenu);

                ToolStripMenuItem pasteAsChildMenu = new ToolStripMenuItem("Paste As Ch&ild", null, this.onPasteAsChildClicked);
                pasteAsChildMenu.Tag = new EditEventData(selectedTreeNode);
                pasteAsChildMenu.Enabled = this.IsPasteValid(selectedTreeNode, InsertMode.AddChild);
                toolStripItemCollection.Add(pasteAsChildMenu);

                ToolStripMenuItem deleteMenu = new ToolStripMenuItem("&Delete", null, this.onDeleteClicked);
                deleteMenu.Tag = new EditEventData(selectedTreeNode);
                deleteMenu.Enabled = this.IsDeleteValid(selectedTreeNode);
                toolStripItemCollection.Add(deleteMenu);
            }
        }

        /// <summary>
        /// Adds one "new ..." entry for each creatable descriptor the parent accepts, then a "From
        /// File..." entry whose null descriptor tells onAddItemClicked to load from a file.
        /// Example: a parent with three descriptors, two of them creatable, gives two new entries
        /// plus From File. With no parent or no creatable descriptor the submenu is empty and
        /// disabled. Executing also disables it.
        /// </summary>
        private void PopulateMenuItem(ToolStripMenuItem item, TestPlanTreeNode parentNode, TestPlanTreeNode nextNode, InsertMode insertMode)
        {
            if (parentNode != null)
            {
                int itemsAdded = 0;
                foreach (TestPlanNodeDescriptor descriptor in parentNode.Node.ValidChildDescriptors)
                {
                    if (descriptor.CanCreate)
                    {
                        itemsAdded++;
                        ToolStripMenuItem newItem = new ToolStripMenuItem("new " + descriptor.MenuText, null, this.onAddItemClicked);
                        newItem.Tag = new InsertEventData(descriptor, parentNode, nextNode, insertMode);
                        item.DropDownItems.Add(newItem);
                    }
                }

                if (itemsAdded > 0)
                {
                    ToolStripMenuItem newItem = new ToolStripMenuItem("From File...", null, this.onAddItemClicked);
                    newItem.Tag = new InsertEventData(null, parentNode, nextNode, insertMode);
                    item.DropDownItems.Add(newItem);
                }
            }

            if (item.DropDownItems.Count == 0 || this.executing)
            {
                item.Enabled = false;
            }
        }

        /// <summary>
        /// The public overloads test the main tree's current selection, so a host menu or toolbar
        /// can enable its commands. They never look at the measurements tree.
        /// </summary>
        public bool IsCutValid()
        {
            return this.IsCutValid(this.testPlanTreeView.SelectedNode as TestPlanTreeNode);
        }

        /// <summary>
        /// Needs a deletable, non-root node and no run in progress. This is the same rule as
        /// delete, because a cut is a delete that first fills the cut buffer.
        /// </summary>
        private bool IsCutValid(TestPlanTreeNode node)
        {
            return node != null && node.Node.CanDelete && node.Parent != null && !this.executing;
        }

        public bool IsDeleteValid()
        {
            return this.IsDeleteValid(this.testPlanTreeView.SelectedNode as TestPlanTreeNode);
        }

        private bool IsDeleteValid(TestPlanTreeNode node)
        {
            return node != null && node.Node.CanDelete && node.Parent != null && !this.executing;
        }

        public bool IsCopyValid()
        {
            return this.IsCopyValid(this.testPlanTreeView.SelectedNode as TestPlanTreeNode);
        }

        /// <summary>
        /// Copy is gated by CanCreate rather than CanDelete and, unlike cut, allows the root.
        /// </summary>
        private bool IsCopyValid(TestPlanTreeNode node)
        {
            return node != null && node.Node.CanCreate && !this.executing;
        }

        public bool IsPasteValid(InsertMode mode)
        {
            return this.IsPasteValid(this.testPlanTreeView.SelectedNode as TestPlanTreeNode, mode);
        }

        /// <summary>
        /// Picks the receiver of the pasted element: the selected node's parent for before and
        /// after, or the selected node itself for AddChild. The paste is accepted only if one of
        /// the receiver's creatable child descriptors matches the cut buffer's FirstChild by XML
        /// tag and type. Example: after copying a node, Paste As Child on a node whose descriptors
        /// include a creatable match for that tag is enabled.
        /// </summary>
        private bool IsPasteValid(TestPlanTreeNode node, InsertMode mode)
        {
            if (this.executing)
            {
                return false;
            }

            bool isValid = false;
            TestPlanNodeBase validateNode = null;
            switch (mode)
            {
                case InsertMode.InsertBefore:
                case InsertMode.InsertAfter:
                    isValid = node != null && node.Parent != null && this.cutBuffer != null;
                    // InsertBefore is refused on fixed nodes; InsertAfter is allowed.
                    if (isValid && mode == InsertMode.InsertBefore)
                    {
                        if (node.Node.IsFixedNode)
                        {
                            isValid = false;
                        }
                    }

                    if (isValid && node.Parent != null)
                    {
                        validateNode = ((TestPlanTreeNode)node.Parent).Node;
                    }

                    break;
                case InsertMode.AddChild:
                    isValid = node != null && this.cutBuffer != null;
                    if (isValid)
                    {
                        validateNode = node.Node;
                    }

                    break;
            }

            if (isValid)
            {
                isValid = false;
                // MatchXmlTagAndType requires this out value, but it is not used here.
                TestGroupTypeName typeName;
                foreach (TestPlanNodeDescriptor descriptor in validateNode.ValidChildDescriptors)
                {
                    if (descriptor.CanCreate && descriptor.MatchXmlTagAndType(this.cutBuffer.FirstChild, false, out typeName))
                    {
                        isValid = true;
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// The parameter node is the drop target and dropNode is the dragged node. copyNode relaxes
        /// the move-only rules, so a copy may land inside its own subtree and next to itself. A
        /// move next to its own position is refused, because the order would not change. Example:
        /// with siblings A, B, C and B dragged, "after A", "before C" and "before or after B" are
        /// rejected, while "after C" is accepted.
        /// </summary>
        private bool IsDropValid(TestPlanNodeBase node, TestPlanNodeBase dropNode, InsertMode mode, bool copyNode)
        {
            // A move may not place a node anywhere inside its own subtree.
            if (this.executing || (!copyNode && this.IsDescendantOf(node, dropNode)))
            {
                return false;
            }

            bool isValid = false;
            TestPlanNodeBase validateNode = null;
            switch (mode)
            {
                case InsertMode.InsertBefore:
                case InsertMode.InsertAfter:
                    isValid = node != null && node.ParentNode != null;
                    if (isValid && !copyNode)
                    {
                        if (node == dropNode)
                        {
                            isValid = false;
                        }
                        else
                        {
                            // The index is taken in the target's parent, so only the target's
                            // direct neighbours are compared with the dragged node.
                            int index = node.ParentNode.Children.IndexOf(node);
                            int count = node.ParentNode.Children.Count;
                            if (mode == InsertMode.InsertAfter && index < count - 1 && node.ParentNode.Children[index + 1] == dropNode)
                            {
                                isValid = false;
                            }
                            else if (mode == InsertMode.InsertBefore && index > 0 && node.ParentNode.Children[index - 1] == dropNode)
                            {
                                isValid = false;
                            }
                        }
                    }

                    if (isValid && mode == InsertMode.InsertBefore)
                    {
                        // As with paste and the Insert Before menu entry, nothing may be dropped
                        // in front of a fixed node.
                        if (node.IsFixedNode)
                        {
                            isValid = false;
                        }
                    }

                    if (isValid && node.ParentNode != null)
                    {
                        validateNode = node.ParentNode;
                    }

                    break;
                // A node may never become its own child, even as a copy. When node is null,
                // isValid is false, so validateNode is not read.
                case InsertMode.AddChild:
                    isValid = node != null && node != dropNode;
                    validateNode = node;
                    break;
            }

            if (isValid)
            {
                isValid = false;
                // Unlike paste, which matches serialized XML, the dragged node is matched as a
                // live model node through Match.
                foreach (TestPlanNodeDescriptor descriptor in validateNode.ValidChildDescriptors)
                {
                    if (descriptor.CanCreate && descriptor.Match(dropNode, false))
                    {
                        isValid = true;
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Walks ParentNode links upward starting from node's parent, so a node is not its own
        /// descendant, and a null node gives false. Example: in root/A/B, IsDescendantOf(B, root)
        /// is true after two steps, and IsDescendantOf(A, B) is false.
        /// </summary>
        private bool IsDescendantOf(TestPlanNodeBase node, TestPlanNodeBase ancestor)
        {
            for (TestPlanNodeBase current = node == null ? null : node.ParentNode; current != null; current = current.ParentNode)
            {
                if (current == ancestor)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The descriptor in Tag chooses the path. With a descriptor, a new node is created and
        /// inserted through AddChild relative to nextNode in the stored mode. With a null
        /// descriptor (From File...), the user picks a file, which TestPlanLoader.LoadSnippet
        /// inserts at the same place. Afterwards the parent tree node is expanded when its model
        /// asks for ExpandOnLoad. A cancelled dialog or a load exception returns before that step.
        /// </summary>
        private void onAddItemClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            InsertEventData data = (InsertEventData)item.Tag;

            TestPlanNodeBase nextNode = null;
            if (data.NextNode != null)
            {
                nextNode = data.NextNode.Node;
            }

            TestPlanNodeBase newNode = null;
            if (data.Descriptor != null)
            {
                newNode = data.Descriptor.CreateNew(data.ParentNode.Node, this.userPreferences);
                data.ParentNode.Node.AddChild(newNode, data.Mode, nextNode);
            }
            else
            {
                // The filter lists all the parent's child descriptors, including those that cannot
                // be created. One descriptor gets its own entry; several are folded into one entry
                // of distinct extenders. Example: extenders abc, abc, xyz give "Multiple
                // Files|*.abc;*.xyz|XML Files|*.xml|All Files|*.*".
                List<TestPlanNodeDescriptor> descriptors = data.ParentNode.Node.ValidChildDescriptors;
                string fileFilter;

                if (descriptors.Count == 1)
                {
                    fileFilter = string.Format("{0} Files|*.{0}|XML Files|*.xml|All Files|*.*", descriptors[0].Extender);
                }
                else
                {
                    List<string> usedExtenders = new List<string>();
                    string wildcards = null;
                    foreach (TestPlanNodeDescriptor descriptor in descriptors)
                    {
                        if (!usedExtenders.Contains(descriptor.Extender))
                        {
                            if (wildcards == null)
                            {
                                wildcards = string.Format("*.{0}", descriptor.Extender);
                            }
                            else
                            {
                                wildcards += string.Format(";*.{0}", descriptor.Extender);
                            }

                            usedExtenders.Add(descriptor.Extender);
                        }
                    }

                    fileFilter = string.Format("Multiple Files|{0}|XML Files|*.xml|All Files|*.*", wildcards);
                }

                // Setting the file extension to default to null instead of the recent file extension ensures that
                // the appropriate file extension will be added to the file name if the file name entered does
                // not contain any extension.  For example, if the user selects Add Test Group and the most
                // recently opened file has the extension .tpx, the usual behaviour appends .tpx rather than
                // .tgx, and this not what is intended.  By defaulting the extension to null, the file dialog appends
                // the appropriate extension based on the file filter selected.
                this.openFileDialog.DefaultExt = null;
                // Clearing FileName keeps the previous file choice from being offered again.
                this.openFileDialog.FileName = null;
                this.openFileDialog.Filter = string.Format(fileFilter, CultureInfo.InvariantCulture);
                if (this.openFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // A new loader is built for each operation with the error log, a true flag and
                    // the preferences, the same as in paste and drop.
                    TestPlanLoader loader = new TestPlanLoader(this.errorLogForm, true, this.userPreferences);
                    loader.LoadSnippet(this.openFileDialog.FileName, this.testPlanStructure, data.ParentNode.Node, nextNode, data.Mode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                    return;
                }
            }

            if (data.ParentNode.Node.ExpandOnLoad)
            {
                data.ParentNode.Expand();
            }
        }

        /// <summary>
        /// Saves the tagged node to a file chosen by the user. The dialog defaults to the node's
        /// FileExtender, so a name typed without an extension gets that one. OutputAllSettings from
        /// the preferences is passed to SaveToFile. Failures are shown in a message box and not
        /// passed on.
        /// </summary>
        private void onSaveItemClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            TestPlanTreeNode node = item.Tag as TestPlanTreeNode;
            if (node == null)
            {
                return;
            }

            TestPlanNodeBase nodeBase = node.Node;
            if (nodeBase == null)
            {
                return;
            }

            string extension = nodeBase.FileExtender;
            this.saveFileDialog.DefaultExt = extension;
            this.saveFileDialog.FileName = null;
            this.saveFileDialog.Filter = string.Format("{0} Files|*.{0}|XML Files|*.xml|All Files|*.*", extension);

            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    nodeBase.SaveToFile(this.saveFileDialog.FileName, this.userPreferences.GeneralSettings.OutputAllSettings);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// A cut is a delete that first stores the node's XML in the cut buffer.
        /// </summary>
        private void onCutClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoDelete(node, true);
        }

        /// <summary>
        /// Copies the tagged node into the cut buffer without changing the tree.
        /// </summary>
        private void onCopyClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoCopy(node);
        }

        /// <summary>
        /// The three paste handlers differ only in InsertMode. The anchor comes from the
        /// EditEventData captured when the menu was built, not from the current selection.
        /// </summary>
        private void onPasteBeforeClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoPaste(node, InsertMode.InsertBefore);
        }

        private void onPasteAfterClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoPaste(node, InsertMode.InsertAfter);
        }

        private void onPasteAsChildClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoPaste(node, InsertMode.AddChild);
        }

        /// <summary>
        /// A delete that leaves the cut buffer unchanged.
        /// </summary>
        private void onDeleteClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            EditEventData data = (EditEventData)item.Tag;
            TestPlanTreeNode node = data.Node;
            this.DoDelete(node, false);
        }

        /// <summary>
        /// Switches the editor to the plan referenced by a TestPlanInclude. If that include has no
        /// loaded plan, a message is shown and the view stays where it is. SelectTestPlan also
        /// moves the combo box selection.
        /// </summary>
        private void onEditTestPlanClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            TestPlanInclude testPlanInclude = item.Tag as TestPlanInclude;
            if (testPlanInclude != null)
            {
                if (testPlanInclude.IncludedTestPlan == null)
                {
                    MessageBox.Show("Test Plan not loaded");
                    return;
                }

                this.SelectTestPlan(testPlanInclude.IncludedTestPlan);
            }
        }

        /// <summary>
        /// Tag holds the tree node captured when the menu was built, so the handler acts on that
        /// node even if the selection has since moved.
        /// </summary>
        private void onExpandClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem expandItem = sender as ToolStripMenuItem;
            if (expandItem == null)
            {
                return;
            }

            TreeNode node = expandItem.Tag as TreeNode;
            node.Expand();
        }

        /// <summary>
        /// Opens the tagged node and all of its descendants.
        /// </summary>
        private void onExpandAllClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem expandItem = sender as ToolStripMenuItem;
            if (expandItem == null)
            {
                return;
            }

            TreeNode node = expandItem.Tag as TreeNode;
            node.ExpandAll();
        }

        /// <summary>
        /// Collapses the tagged node; its children keep their own expanded state for the next time
        /// it opens.
        /// </summary>
        private void onCollapseClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem collapseItem = sender as ToolStripMenuItem;
            if (collapseItem == null)
            {
                return;
            }

            TreeNode node = collapseItem.Tag as TreeNode;
            node.Collapse();
        }

        /// <summary>
        /// Expands the tagged node and collapses its direct children, showing exactly one level
        /// below it.
        /// </summary>
        private void onCollapseToChildLevelClicked(object sender, EventArgs args)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            TreeNode node = menuItem.Tag as TreeNode;
            node.Expand();
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Collapse();
            }
        }

        /// <summary>
        /// Both property grids share this menu, so SourceControl tells which grid opened it, with
        /// the settings grid as the fallback. Reset is enabled when the selected property's
        /// descriptor reports that it can reset its value on the owning object. For a nested
        /// property, GetParentPropertyValue finds that owner. With several selected objects, the
        /// selection array itself is passed.
        /// </summary>
        private void PropertyGridContextMenu_Opening(object sender, CancelEventArgs e)
        {
            PropertyGrid grid = this.propertyGridContextMenu.SourceControl as PropertyGrid ?? this.testElementPropertyGrid;
            GridItem selected = grid.SelectedGridItem;
            bool enableReset = false;
            if (selected != null && selected.PropertyDescriptor != null)
            {
                PropertyDescriptor descriptor = selected.PropertyDescriptor;
                object component = grid.SelectedObjects;
                if (grid.SelectedObjects.Length == 1)
                {
                    component = grid.SelectedObjects[0];
                }

                enableReset = descriptor.CanResetValue(this.GetParentPropertyValue(selected, component));
            }

            this.resetToolStripMenuItem.Enabled = enableReset;
        }

        /// <summary>
        /// Climbs the grid items recursively until a category or an item without a descriptor is
        /// reached, then reads the values back down. Example: for Limits.Upper on object X, the
        /// parent Limits has a descriptor, so the result is the Limits value read from X. For a
        /// top-level property under a category, X is returned.
        /// </summary>
        private object GetParentPropertyValue(GridItem gridItem, object defaultObject)
        {
            if (gridItem.Parent.GridItemType != GridItemType.Category && gridItem.Parent.PropertyDescriptor != null)
            {
                return gridItem.Parent.PropertyDescriptor.GetValue(this.GetParentPropertyValue(gridItem.Parent, defaultObject));
            }
            else
            {
                return defaultObject;
            }
        }

        /// <summary>
        /// Resets the selected property on whichever grid opened the menu, then refreshes it so
        /// every row shows its current value.
        /// </summary>
        private void ResetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PropertyGrid grid = this.propertyGridContextMenu.SourceControl as PropertyGrid ?? this.testElementPropertyGrid;
            grid.ResetSelectedProperty();
            grid.Refresh();
        }

        /// <summary>
        /// Marks the selected main-tree model node as modified after any edit in the settings grid.
        /// Refresh redraws the other rows, whose values may have changed with it.
        /// </summary>
        private void TestElementPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.testElementPropertyGrid.Refresh();
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node != null && node.Node != null)
            {
                node.Node.SetModified(true);
            }
        }

        /// <summary>
        /// Records the model node under the pointer as a possible drag source and a drag box
        /// centred on the click. Example: with a drag size of 4 by 4 and a click at (100, 50), the
        /// box spans 98 to 102 across and 48 to 52 down. A click on empty space returns before
        /// either is changed.
        /// </summary>
        private void DataTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.GetNodeAt(new Point(e.X, e.Y));
            if (node == null)
            {
                return;
            }

            this.dragItem = node.Node;
            Size dragSize = SystemInformation.DragSize;
            this.dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
        }

        /// <summary>
        /// Clears the drag box, so later mouse movement without a new press starts no drag.
        /// </summary>
        private void DataTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            this.dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Starts a drag only while the left button is held and the pointer has left the drag box.
        /// Both Move and Copy are offered, and DealWithDrag picks between them for each position.
        /// DoDragDrop does not return until the drop ends or is cancelled.
        /// </summary>
        private void DataTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && this.dragBoxFromMouseDown != Rectangle.Empty && !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                this.DoDragDrop(new DragData(this.dragItem), DragDropEffects.Move | DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Computes the effect for the entry point before showing the hint window, so the first
        /// hint already matches the cursor.
        /// </summary>
        private void DataTreeView_DragEnter(object sender, DragEventArgs e)
        {
            TestPlanTreeNode dropNode;
            this.DealWithDrag(sender, e, out dropNode);
            this.hintWindow.Visible = true;
        }

        /// <summary>
        /// Hides the hint when the pointer leaves the tree; DataTreeView_DragDrop hides it after a
        /// drop.
        /// </summary>
        private void DataTreeView_DragLeave(object sender, EventArgs e)
        {
            this.hintWindow.Visible = false;
        }

        /// <summary>
        /// Recomputes the effect and hint for each movement over the tree.
        /// </summary>
        private void DataTreeView_DragOver(object sender, DragEventArgs e)
        {
            TestPlanTreeNode dropNode;
            this.DealWithDrag(sender, e, out dropNode);
        }

        /// <summary>
        /// Only DragData payloads are considered. The pointer's offset within its row is pt.Y
        /// modulo ItemHeight. When a child drop is valid, the top third means before and the bottom
        /// third means after, if those are valid; the rest means child. Otherwise before wins
        /// unless after is also valid and the pointer is past halfway. Example: with ItemHeight 16,
        /// offset 4 is under 5.33 (before), offset 12 is over 10.67 (after), and offset 8 gives
        /// child.
        /// </summary>
        private CursorHint.DropAction DealWithDrag(object sender, DragEventArgs e, out TestPlanTreeNode dropTarget)
        {
            CursorHint.DropAction action = CursorHint.DropAction.None;
            e.Effect = DragDropEffects.None;
            dropTarget = null;

            DragKeys key = (DragKeys)e.KeyState;
            // Shift alone forces a move and Ctrl alone forces a copy. Both or neither leave the
            // choice to AllowedEffect, which prefers Move. keyCopy is also what relaxes
            // IsDropValid's move-only rules.
            bool keyMove = (key & (DragKeys.KeyShift | DragKeys.KeyCTRL)) == DragKeys.KeyShift;
            bool keyCopy = (key & (DragKeys.KeyShift | DragKeys.KeyCTRL)) == DragKeys.KeyCTRL;

            if (e.Data.GetDataPresent(typeof(DragData)))
            {
                TestPlanNodeBase dragNode = ((DragData)e.Data.GetData(typeof(DragData))).Node;
                Point pt = this.testPlanTreeView.PointToClient(new Point(e.X, e.Y));
                TestPlanTreeNode dest = (TestPlanTreeNode)this.testPlanTreeView.GetNodeAt(pt);
                if (dest != null)
                {
                    dropTarget = dest;
                    TestPlanNodeBase destNode = dest.Node;
                    int mod = pt.Y % this.testPlanTreeView.ItemHeight;
                    bool inMiddle = (mod > this.testPlanTreeView.ItemHeight / 2.0);
                    bool inTop = (mod < this.testPlanTreeView.ItemHeight / 3.0);
                    bool inBottom = (mod > this.testPlanTreeView.ItemHeight * 2.0 / 3.0);
                    // Before and after need the target to have a parent, so the root accepts only
                    // a child drop.
                    bool insertBefore = destNode.ParentNode != null && this.IsDropValid(destNode, dragNode, InsertMode.InsertBefore, keyCopy);
                    bool insertAfter = destNode.ParentNode != null && this.IsDropValid(destNode, dragNode, InsertMode.InsertAfter, keyCopy);
                    bool insertChild = this.IsDropValid(destNode, dragNode, InsertMode.AddChild, keyCopy);

                    if (insertChild)
                    {
                        if (insertBefore && inTop)
                        {
                            action = CursorHint.DropAction.InsertBefore;
                        }
                        else if (insertAfter && inBottom)
                        {
                            action = CursorHint.DropAction.InsertAfter;
                        }
                        else
                        {
                            action = CursorHint.DropAction.InsertAsChild;
                        }
                    }
                    else if (insertBefore)
                    {
                        if (insertAfter && inMiddle)
                        {
                            action = CursorHint.DropAction.InsertAfter;
                        }
                        else
                        {
                            action = CursorHint.DropAction.InsertBefore;
                        }
                    }
                    else if (insertAfter)
                    {
                        action = CursorHint.DropAction.InsertAfter;
                    }
                }
            }

            if (action != CursorHint.DropAction.None)
            {
                if (keyMove)
                {
                    if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else if (keyCopy)
                {
                    if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }

            // If the source does not allow the chosen effect, the action is reset to None too, so
            // the hint, the cursor and the drop agree.
            if (e.Effect == DragDropEffects.None)
            {
                action = CursorHint.DropAction.None;
            }

            // e.X and e.Y are screen coordinates, so the hint sits 20 pixels right of and 2 pixels
            // below the pointer. HintIndex is the DropAction value.
            this.hintWindow.Location = new Point(e.X + 20, e.Y + 2);
            this.hintWindow.HintIndex = (int)action;
            return action;
        }

        /// <summary>
        /// Recomputes the action at the drop point instead of relying on the last DragOver. Move
        /// and copy both rebuild the dragged subtree from XML as new model nodes at the target.
        /// Before and after use the target's parent with the target as the reference node. A child
        /// drop inserts under the target with no reference node.
        /// </summary>
        private void DataTreeView_DragDrop(object sender, DragEventArgs e)
        {
            TestPlanTreeNode target;
            CursorHint.DropAction action = this.DealWithDrag(sender, e, out target);
            this.hintWindow.Visible = false;
            if (action == CursorHint.DropAction.None || target == null)
            {
                return;
            }

            TestPlanNodeBase targetNode = target.Node;
            TestPlanNodeBase targetParent = targetNode.ParentNode;
            bool moveNode = (e.Effect & DragDropEffects.Move) == DragDropEffects.Move;

            TestPlanNodeBase dragNode = ((DragData)e.Data.GetData(typeof(DragData))).Node;
            try
            {
                // Serializing before RemoveChild keeps the subtree's content available for the
                // reload after it has been taken out of its parent.
                XmlDocument doc = dragNode.SaveToXml(this.userPreferences.GeneralSettings.CopyAllSettings);
                if (moveNode)
                {
                    // If the load below throws after this removal, the removed node is not put
                    // back, and the message box is the only report.
                    dragNode.ParentNode.RemoveChild(dragNode);
                }

                TestPlanLoader loader = new TestPlanLoader(this.errorLogForm, true, this.userPreferences);
                switch (action)
                {
                    case CursorHint.DropAction.InsertBefore:
                        loader.LoadFromXml(doc, this.testPlanStructure, targetParent, targetNode, InsertMode.InsertBefore);
                        break;
                    case CursorHint.DropAction.InsertAfter:
                        loader.LoadFromXml(doc, this.testPlanStructure, targetParent, targetNode, InsertMode.InsertAfter);
                        break;
                    case CursorHint.DropAction.InsertAsChild:
                        loader.LoadFromXml(doc, this.testPlanStructure, targetNode, null, InsertMode.AddChild);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Shortcuts on the main tree: Ctrl+C copies, Ctrl+V pastes before the selection, Ctrl+X
        /// cuts and Delete deletes. Nothing happens while executing or without a selection.
        /// Combinations with Alt are ignored, and paste, cut and delete each pass their validity
        /// check first.
        /// </summary>
        private void DataTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.executing)
            {
                return;
            }

            TestPlanTreeNode selectedNode = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            if (!e.Alt && e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    this.DoCopy(selectedNode);
                }
                else if (e.KeyCode == Keys.V && this.IsPasteValid(selectedNode, InsertMode.InsertBefore))
                {
                    this.DoPaste(selectedNode, InsertMode.InsertBefore);
                }
                else if (e.KeyCode == Keys.X && this.IsCutValid(selectedNode))
                {
                    this.DoDelete(selectedNode, true);
                }
            }
            else if (!e.Alt && e.KeyCode == Keys.Delete && this.IsDeleteValid(selectedNode))
            {
                this.DoDelete(selectedNode, false);
            }
        }

        /// <summary>
        /// The public commands act on the main tree's selection and do nothing without one. They do
        /// not run the validity checks themselves; callers can use the public Is...Valid methods
        /// for that.
        /// </summary>
        public void Copy()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoCopy(node);
        }

        public void Cut()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoDelete(node, true);
        }

        public void PasteBefore()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoPaste(node, InsertMode.InsertBefore);
        }

        public void PasteAfter()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoPaste(node, InsertMode.InsertAfter);
        }

        public void PasteAsChild()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoPaste(node, InsertMode.AddChild);
        }

        public void Delete()
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.testPlanTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            this.DoDelete(node, false);
        }

        /// <summary>
        /// Replaces the cut buffer with the node's XML; CopyAllSettings controls how much is
        /// serialized. If serialization throws, the previous buffer is kept, because the assignment
        /// never happens.
        /// </summary>
        private void DoCopy(TestPlanTreeNode node)
        {
            try
            {
                this.cutBuffer = node.Node.SaveToXml(this.userPreferences.GeneralSettings.CopyAllSettings);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// OnDeleteNode can veto the delete, and it is asked before the root check. Deleting the
        /// root is refused and logged. On a cut, the XML is captured before RemoveChild, so a
        /// serialization failure removes nothing.
        /// </summary>
        private void DoDelete(TestPlanTreeNode node, bool saveInCutBuffer)
        {
            if (!node.Node.OnDeleteNode())
            {
                return;
            }

            TestPlanTreeNode parent = (TestPlanTreeNode)node.Parent;
            if (parent == null)
            {
                this.errorLogForm.AddError(string.Format("Invalid deletion: {0}", node.Node.DisplayText));
                return;
            }

            try
            {
                if (saveInCutBuffer)
                {
                    this.cutBuffer = node.Node.SaveToXml(this.userPreferences.GeneralSettings.CopyAllSettings);
                }

                parent.Node.RemoveChild(node.Node);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Turns the mode into a parent and reference pair. AddChild uses the selected node as the
        /// parent with no reference. Before and after use its parent, with the node itself as the
        /// reference. The root cannot serve as a reference, and trying is logged. The cut buffer is
        /// read, not consumed.
        /// </summary>
        private void DoPaste(TestPlanTreeNode node, InsertMode mode)
        {
            TestPlanNodeBase nodeParent;
            TestPlanNodeBase nextNode;
            if (mode == InsertMode.AddChild)
            {
                nodeParent = node.Node;
                nextNode = null;
            }
            else
            {
                if (node.Parent == null)
                {
                    this.errorLogForm.AddError(string.Format("Invalid to paste before/after: {0}", node.Node.DisplayText));
                    return;
                }

                nodeParent = ((TestPlanTreeNode)node.Parent).Node;
                nextNode = node.Node;
            }

            try
            {
                TestPlanLoader loader = new TestPlanLoader(this.errorLogForm, true, this.userPreferences);
                loader.LoadFromXml(this.cutBuffer, this.testPlanStructure, nodeParent, nextNode, mode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Exception occurred: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Shows a model node from outside the trees. It switches to the node's top-level plan,
        /// finds the node's tree entry and selects it, which rebuilds the measurements tree. Only
        /// then can subNode be found there, so the order matters; the Measurements tab is brought
        /// forward when subNode is given. A node with no top-level plan is ignored.
        /// </summary>
        internal void HighlightNode(TestPlanNodeBase node, TestPlanNodeBase subNode)
        {
            TestPlan testPlan = node.TopLevelParent;
            if (testPlan == null)
            {
                return;
            }

            this.SelectTestPlan(testPlan);
            TestPlanTreeNode highlightNode = this.LocateTreeNode(this.testPlanTreeView.Nodes, node);
            if (highlightNode != null)
            {
                this.testPlanTreeView.SelectedNode = highlightNode;
                if (subNode != null)
                {
                    TestPlanTreeNode subHighlightNode = this.LocateTreeNode(this.measurementsTreeView.Nodes, subNode);
                    if (subHighlightNode != null)
                    {
                        this.measurementsTreeView.SelectedNode = subHighlightNode;
                    }

                    this.propertyTabControl.SelectedTab = this.measurementsTabPage;
                }
            }
        }

        /// <summary>
        /// Depth-first, preorder search by reference equality on the model node. It returns the
        /// first match, or null when nothing matches.
        /// </summary>
        private TestPlanTreeNode LocateTreeNode(TreeNodeCollection collection, TestPlanNodeBase node)
        {
            foreach (TreeNode treeNode in collection)
            {
                TestPlanTreeNode testPlanTreeNode = treeNode as TestPlanTreeNode;
                if (testPlanTreeNode != null)
                {
                    if (node == testPlanTreeNode.Node)
                    {
                        return testPlanTreeNode;
                    }

                    TestPlanTreeNode locatedNode = this.LocateTreeNode(testPlanTreeNode.Nodes, node);
                    if (locatedNode != null)
                    {
                        return locatedNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sets executing and disables both trees and both grids, so menus, shortcuts and drops
        /// refuse edits. EndExecution reverses every step. Calls are not counted, so one
        /// EndExecution undoes any number of StartExecution calls.
        /// </summary>
        public void StartExecution()
        {
            this.executing = true;
            this.testPlanTreeView.Enabled = false;
            this.testElementPropertyGrid.Enabled = false;
            this.measurementsTreeView.Enabled = false;
            this.limitsPropertyGrid.Enabled = false;
        }

        public void EndExecution()
        {
            this.executing = false;
            this.testPlanTreeView.Enabled = true;
            this.testElementPropertyGrid.Enabled = true;
            this.measurementsTreeView.Enabled = true;
            this.limitsPropertyGrid.Enabled = true;
        }

        /// <summary>
        /// Shows the selected measurement node in the limits grid.
        /// </summary>
        private void MeasurementsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TestPlanTreeNode node = (TestPlanTreeNode)this.measurementsTreeView.SelectedNode;
            this.limitsPropertyGrid.SelectedObject = node.Node;
        }

        /// <summary>
        /// Redraws the limits grid after an edit, so every row shows its current value.
        /// </summary>
        private void LimitsPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.limitsPropertyGrid.Refresh();
        }

        /// <summary>
        /// The distance of the main splitter from the left edge, which is the width of the tree
        /// side. Reads and writes pass straight through to the SplitContainer.
        /// </summary>
        public int SplitterPosition
        {
            get
            {
                return this.testPlanSplitContainer.SplitterDistance;
            }

            set
            {
                this.testPlanSplitContainer.SplitterDistance = value;
            }
        }

        /// <summary>
        /// Disposing the components container releases the context menus and tooltip created with
        /// it. Child controls are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a vertical split with the plan selector and main tree on the left. On
        /// the right are the heading label and a tab control holding the settings grid and a
        /// horizontal split of the measurements tree over the limits grid. Both grids share one
        /// context menu. All drag, key, selection and check handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.testElementPropertyGrid = new PropertyGrid();
            this.propertyGridContextMenu = new ContextMenuStrip(this.components);
            this.resetToolStripMenuItem = new ToolStripMenuItem();
            this.testPlanSplitContainer = new SplitContainer();
            this.testPlanGroupBox = new GroupBox();
            this.testPlanTreeView = new TestPlanTreeViewControl();
            this.treeContextMenu = new ContextMenuStrip(this.components);
            this.testPlanSelectorPanel = new Panel();
            this.testPlanComboBox = new RefreshableComboBox();
            this.label1 = new Label();
            this.propertyGroupBox = new GroupBox();
            this.propertyTabControl = new TabControl();
            this.settingsTabPage = new TabPage();
            this.measurementsTabPage = new TabPage();
            this.measurementsSplitContainer = new SplitContainer();
            this.measurementsTreeView = new TestPlanTreeViewControl();
            this.measurementsContextMenu = new ContextMenuStrip(this.components);
            this.limitsGroupBox = new GroupBox();
            this.limitsPropertyGrid = new PropertyGrid();
            this.xmlElementLabel = new Label();
            this.saveFileDialog = new SaveFileDialog();
            this.openFileDialog = new OpenFileDialog();
            this.toolTip1 = new ToolTip(this.components);
            this.propertyGridContextMenu.SuspendLayout();
            this.testPlanSplitContainer.Panel1.SuspendLayout();
            this.testPlanSplitContainer.Panel2.SuspendLayout();
            this.testPlanSplitContainer.SuspendLayout();
            this.testPlanGroupBox.SuspendLayout();
            this.testPlanSelectorPanel.SuspendLayout();
            this.propertyGroupBox.SuspendLayout();
            this.propertyTabControl.SuspendLayout();
            this.settingsTabPage.SuspendLayout();
            this.measurementsTabPage.SuspendLayout();
            this.measurementsSplitContainer.Panel1.SuspendLayout();
            this.measurementsSplitContainer.Panel2.SuspendLayout();
            this.measurementsSplitContainer.SuspendLayout();
            this.limitsGroupBox.SuspendLayout();
            this.SuspendLayout();

            // testElementPropertyGrid
            this.testElementPropertyGrid.ContextMenuStrip = this.propertyGridContextMenu;
            this.testElementPropertyGrid.Dock = DockStyle.Fill;
            this.testElementPropertyGrid.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.testElementPropertyGrid.Location = new Point(3, 3);
            this.testElementPropertyGrid.Name = "testElementPropertyGrid";
            this.testElementPropertyGrid.Size = new Size(172, 424);
            this.testElementPropertyGrid.TabIndex = 2;
            this.testElementPropertyGrid.ViewForeColor = Color.Blue;
            this.testElementPropertyGrid.PropertyValueChanged += this.TestElementPropertyGrid_PropertyValueChanged;

            // propertyGridContextMenu
            this.propertyGridContextMenu.Items.AddRange(new ToolStripItem[] { this.resetToolStripMenuItem });
            this.propertyGridContextMenu.Name = "propertyGridContextMenu";
            this.propertyGridContextMenu.Size = new Size(103, 26);
            this.propertyGridContextMenu.Opening += this.PropertyGridContextMenu_Opening;

            // resetToolStripMenuItem
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new Size(102, 22);
            this.resetToolStripMenuItem.Text = "&Reset";
            this.resetToolStripMenuItem.Click += this.ResetToolStripMenuItem_Click;

            // testPlanSplitContainer
            this.testPlanSplitContainer.Dock = DockStyle.Fill;
            this.testPlanSplitContainer.Location = new Point(0, 0);
            this.testPlanSplitContainer.Name = "testPlanSplitContainer";
            this.testPlanSplitContainer.Panel1.Controls.Add(this.testPlanGroupBox);
            this.testPlanSplitContainer.Panel2.Controls.Add(this.propertyGroupBox);
            this.testPlanSplitContainer.Size = new Size(552, 505);
            this.testPlanSplitContainer.SplitterDistance = 356;
            this.testPlanSplitContainer.TabIndex = 4;

            // testPlanGroupBox
            this.testPlanGroupBox.Controls.Add(this.testPlanTreeView);
            this.testPlanGroupBox.Controls.Add(this.testPlanSelectorPanel);
            this.testPlanGroupBox.Dock = DockStyle.Fill;
            this.testPlanGroupBox.Location = new Point(0, 0);
            this.testPlanGroupBox.Name = "testPlanGroupBox";
            this.testPlanGroupBox.Size = new Size(356, 505);
            this.testPlanGroupBox.TabIndex = 1;
            this.testPlanGroupBox.TabStop = false;
            this.testPlanGroupBox.Text = "Test Plan Contents";

            // testPlanTreeView
            this.testPlanTreeView.AllowDrop = true;
            this.testPlanTreeView.CheckBoxes = true;
            this.testPlanTreeView.ContextMenuStrip = this.treeContextMenu;
            this.testPlanTreeView.Dock = DockStyle.Fill;
            this.testPlanTreeView.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.testPlanTreeView.ForeColor = Color.Blue;
            this.testPlanTreeView.FullRowSelect = true;
            this.testPlanTreeView.HideSelection = false;
            this.testPlanTreeView.Location = new Point(3, 54);
            this.testPlanTreeView.Name = "testPlanTreeView";
            this.testPlanTreeView.Size = new Size(350, 448);
            this.testPlanTreeView.TabIndex = 4;
            this.testPlanTreeView.AfterCheck += this.TestPlanTreeView_AfterCheck;
            this.testPlanTreeView.DragLeave += this.DataTreeView_DragLeave;
            this.testPlanTreeView.DoubleClick += this.TestPlanTreeView_DoubleClick;
            this.testPlanTreeView.MouseUp += this.DataTreeView_MouseUp;
            this.testPlanTreeView.DragDrop += this.DataTreeView_DragDrop;
            this.testPlanTreeView.AfterSelect += this.TestPlanTreeView_AfterSelect;
            this.testPlanTreeView.MouseMove += this.DataTreeView_MouseMove;
            this.testPlanTreeView.MouseDown += this.DataTreeView_MouseDown;
            this.testPlanTreeView.DragEnter += this.DataTreeView_DragEnter;
            this.testPlanTreeView.BeforeCheck += this.TestPlanTreeView_BeforeCheck;
            this.testPlanTreeView.KeyDown += this.DataTreeView_KeyDown;
            this.testPlanTreeView.DragOver += this.DataTreeView_DragOver;

            // treeContextMenu
            this.treeContextMenu.Name = "treeContextMenu";
            this.treeContextMenu.Size = new Size(61, 4);
            this.treeContextMenu.Opening += this.TreeContextMenu_Opening;

            // testPlanSelectorPanel
            this.testPlanSelectorPanel.Controls.Add(this.testPlanComboBox);
            this.testPlanSelectorPanel.Controls.Add(this.label1);
            this.testPlanSelectorPanel.Dock = DockStyle.Top;
            this.testPlanSelectorPanel.Location = new Point(3, 16);
            this.testPlanSelectorPanel.Name = "testPlanSelectorPanel";
            this.testPlanSelectorPanel.Size = new Size(350, 38);
            this.testPlanSelectorPanel.TabIndex = 3;

            // testPlanComboBox
            this.testPlanComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.testPlanComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.testPlanComboBox.FormattingEnabled = true;
            this.testPlanComboBox.Location = new Point(82, 9);
            this.testPlanComboBox.Name = "testPlanComboBox";
            this.testPlanComboBox.Size = new Size(262, 21);
            this.testPlanComboBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.testPlanComboBox, "When a test plan includes other test plans using a Test Plan Include statement, the control allows you to select\r\nwhich of the loaded test plans should be displayed in the editor.");
            this.testPlanComboBox.SelectedIndexChanged += this.TestPlanComboBox_SelectedIndexChanged;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Test Plan";

            // propertyGroupBox
            this.propertyGroupBox.Controls.Add(this.propertyTabControl);
            this.propertyGroupBox.Controls.Add(this.xmlElementLabel);
            this.propertyGroupBox.Dock = DockStyle.Fill;
            this.propertyGroupBox.Location = new Point(0, 0);
            this.propertyGroupBox.Name = "propertyGroupBox";
            this.propertyGroupBox.Size = new Size(192, 505);
            this.propertyGroupBox.TabIndex = 3;
            this.propertyGroupBox.TabStop = false;
            this.propertyGroupBox.Text = "Properties";

            // propertyTabControl
            this.propertyTabControl.Controls.Add(this.settingsTabPage);
            this.propertyTabControl.Controls.Add(this.measurementsTabPage);
            this.propertyTabControl.Dock = DockStyle.Fill;
            this.propertyTabControl.Location = new Point(3, 46);
            this.propertyTabControl.Name = "propertyTabControl";
            this.propertyTabControl.SelectedIndex = 0;
            this.propertyTabControl.Size = new Size(186, 456);
            this.propertyTabControl.TabIndex = 4;

            // settingsTabPage
            this.settingsTabPage.Controls.Add(this.testElementPropertyGrid);
            this.settingsTabPage.Location = new Point(4, 22);
            this.settingsTabPage.Name = "settingsTabPage";
            this.settingsTabPage.Padding = new Padding(3);
            this.settingsTabPage.Size = new Size(178, 430);
            this.settingsTabPage.TabIndex = 0;
            this.settingsTabPage.Text = "Settings";
            this.settingsTabPage.UseVisualStyleBackColor = true;

            // measurementsTabPage
            this.measurementsTabPage.Controls.Add(this.measurementsSplitContainer);
            this.measurementsTabPage.Location = new Point(4, 22);
            this.measurementsTabPage.Name = "measurementsTabPage";
            this.measurementsTabPage.Padding = new Padding(3);
            this.measurementsTabPage.Size = new Size(178, 430);
            this.measurementsTabPage.TabIndex = 1;
            this.measurementsTabPage.Text = "Measurements";
            this.measurementsTabPage.UseVisualStyleBackColor = true;

            // measurementsSplitContainer
            this.measurementsSplitContainer.Dock = DockStyle.Fill;
            this.measurementsSplitContainer.Location = new Point(3, 3);
            this.measurementsSplitContainer.Name = "measurementsSplitContainer";
            this.measurementsSplitContainer.Orientation = Orientation.Horizontal;
            this.measurementsSplitContainer.Panel1.Controls.Add(this.measurementsTreeView);
            this.measurementsSplitContainer.Panel2.Controls.Add(this.limitsGroupBox);
            this.measurementsSplitContainer.Size = new Size(172, 424);
            this.measurementsSplitContainer.SplitterDistance = 290;
            this.measurementsSplitContainer.TabIndex = 0;

            // measurementsTreeView
            this.measurementsTreeView.CheckBoxes = true;
            this.measurementsTreeView.ContextMenuStrip = this.measurementsContextMenu;
            this.measurementsTreeView.Dock = DockStyle.Fill;
            this.measurementsTreeView.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.measurementsTreeView.ForeColor = Color.Blue;
            this.measurementsTreeView.FullRowSelect = true;
            this.measurementsTreeView.HideSelection = false;
            this.measurementsTreeView.Location = new Point(0, 0);
            this.measurementsTreeView.Name = "measurementsTreeView";
            this.measurementsTreeView.Size = new Size(172, 290);
            this.measurementsTreeView.TabIndex = 0;
            this.measurementsTreeView.AfterCheck += this.MeasurementsTreeView_AfterCheck;
            this.measurementsTreeView.AfterSelect += this.MeasurementsTreeView_AfterSelect;

            // measurementsContextMenu
            this.measurementsContextMenu.Name = "measurementsContextMenu";
            this.measurementsContextMenu.Size = new Size(61, 4);
            this.measurementsContextMenu.Opening += this.MeasurementsContextMenu_Opening;

            // limitsGroupBox
            this.limitsGroupBox.Controls.Add(this.limitsPropertyGrid);
            this.limitsGroupBox.Dock = DockStyle.Fill;
            this.limitsGroupBox.Location = new Point(0, 0);
            this.limitsGroupBox.Name = "limitsGroupBox";
            this.limitsGroupBox.Size = new Size(172, 130);
            this.limitsGroupBox.TabIndex = 4;
            this.limitsGroupBox.TabStop = false;
            this.limitsGroupBox.Text = "Measurement/Limits";

            // limitsPropertyGrid
            this.limitsPropertyGrid.ContextMenuStrip = this.propertyGridContextMenu;
            this.limitsPropertyGrid.Dock = DockStyle.Fill;
            this.limitsPropertyGrid.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.limitsPropertyGrid.HelpVisible = false;
            this.limitsPropertyGrid.Location = new Point(3, 16);
            this.limitsPropertyGrid.Name = "limitsPropertyGrid";
            this.limitsPropertyGrid.PropertySort = PropertySort.Categorized;
            this.limitsPropertyGrid.Size = new Size(166, 111);
            this.limitsPropertyGrid.TabIndex = 3;
            this.limitsPropertyGrid.ToolbarVisible = false;
            this.limitsPropertyGrid.ViewForeColor = Color.Blue;
            this.limitsPropertyGrid.PropertyValueChanged += this.LimitsPropertyGrid_PropertyValueChanged;

            // xmlElementLabel
            this.xmlElementLabel.Dock = DockStyle.Top;
            this.xmlElementLabel.ForeColor = Color.Blue;
            this.xmlElementLabel.Location = new Point(3, 16);
            this.xmlElementLabel.Name = "xmlElementLabel";
            this.xmlElementLabel.Size = new Size(186, 30);
            this.xmlElementLabel.TabIndex = 3;
            this.xmlElementLabel.TextAlign = ContentAlignment.MiddleLeft;

            // saveFileDialog
            this.saveFileDialog.RestoreDirectory = true;

            // openFileDialog
            this.openFileDialog.RestoreDirectory = true;

            // toolTip1
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;

            // TestPlanEditControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.testPlanSplitContainer);
            this.Name = "TestPlanEditControl";
            this.Size = new Size(552, 505);
            this.propertyGridContextMenu.ResumeLayout(false);
            this.testPlanSplitContainer.Panel1.ResumeLayout(false);
            this.testPlanSplitContainer.Panel2.ResumeLayout(false);
            this.testPlanSplitContainer.ResumeLayout(false);
            this.testPlanGroupBox.ResumeLayout(false);
            this.testPlanSelectorPanel.ResumeLayout(false);
            this.testPlanSelectorPanel.PerformLayout();
            this.propertyGroupBox.ResumeLayout(false);
            this.propertyTabControl.ResumeLayout(false);
            this.settingsTabPage.ResumeLayout(false);
            this.measurementsTabPage.ResumeLayout(false);
            this.measurementsSplitContainer.Panel1.ResumeLayout(false);
            this.measurementsSplitContainer.Panel2.ResumeLayout(false);
            this.measurementsSplitContainer.ResumeLayout(false);
            this.limitsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The Tag payload of the insert menu entries, capturing the target when the menu is built.
        /// A null Descriptor marks the From File entry, and NextNode is null for Add Child.
        /// </summary>
        private class InsertEventData
        {
            private TestPlanTreeNode parentNode;
            private TestPlanTreeNode nextNode;
            private InsertMode mode;
            private TestPlanNodeDescriptor descriptor;

            public InsertEventData(TestPlanNodeDescriptor descriptor, TestPlanTreeNode parentNode, TestPlanTreeNode nextNode, InsertMode mode)
            {
                this.descriptor = descriptor;
                this.parentNode = parentNode;
                this.nextNode = nextNode;
                this.mode = mode;
            }

            public TestPlanTreeNode ParentNode
            {
                get { return this.parentNode; }
            }

            public TestPlanTreeNode NextNode
            {
                get { return this.nextNode; }
            }

            public InsertMode Mode
            {
                get { return this.mode; }
            }

            public TestPlanNodeDescriptor Descriptor
            {
                get { return this.descriptor; }
            }
        }

        /// <summary>
        /// The Tag payload of the clipboard entries. It wraps the anchor tree node, which may be
        /// null when the menu was built without a selection.
        /// </summary>
        private class EditEventData
        {
            private TestPlanTreeNode node;

            public EditEventData(TestPlanTreeNode node)
            {
                this.node = node;
            }

            public TestPlanTreeNode Node
            {
                get { return this.node; }
            }
        }

        /// <summary>
        /// The private drag payload. DealWithDrag tests for it by type, so drags that carry any
        /// other data are refused.
        /// </summary>
        private class DragData
        {
            private TestPlanNodeBase node;

            public DragData(TestPlanNodeBase node)
            {
                this.node = node;
            }

            public TestPlanNodeBase Node
            {
                get { return this.node; }
            }
        }

        /// <summary>
        /// Bit values of DragEventArgs.KeyState, cast straight from the event. Only Shift and Ctrl
        /// are read here.
        /// </summary>
        [Flags]
        private enum DragKeys
        {
            None = 0,
            ButtonLeft = 1,
            ButtonRight = 2,
            KeyShift = 4,
            KeyCTRL = 8,
            ButtonMiddle = 16,
            KeyALT = 32
        }
    }
}
