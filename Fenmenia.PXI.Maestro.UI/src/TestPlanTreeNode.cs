/*
 * Mirrors a test plan node tree in a WinForms tree view: each tree node wraps one model node,
 * builds its child tree nodes recursively on construction, and follows the model's child-added,
 * child-removed, text and enabled-state events. A node shows grey text when its model node is
 * greyed or its parent tree node is shown greyed, and its check box follows the model's checked
 * state. The cached isGrayed and isChecked values record what is currently displayed, so updates
 * only walk down the subtree when that state changes or recursion is forced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Fenmenia.PXI.Maestro.UI
{
    class TestPlanTreeNode : TreeNode
    {
        TestPlanNodeBase testPlanNode;
        TestPlanEditControl editControl;
        Color defaultForegroundColor;
        Color defaultBackgroundColor;

        /// <summary>
        /// Last displayed greyed and checked state, compared against the model to decide whether
        /// the subtree needs repainting.
        /// </summary>
        private bool isGrayed;
        private bool isChecked;

        public TestPlanTreeNode(TestPlanNodeBase testPlanNode, TestPlanEditControl editControl)
        {
            this.editControl = editControl;
            this.testPlanNode = testPlanNode;
            this.Text = this.testPlanNode.DisplayText;

            DisplayChildren();

            this.testPlanNode.ChildAdded += new ChildUpdateDelegate(testPlanNode_ChildAdded);
            this.testPlanNode.ChildRemoved += new ChildUpdateDelegate(testPlanNode_ChildRemoved);
            this.testPlanNode.DisplayTextModified += new EventHandler(testPlanNode_DisplayTextModified);
            this.testPlanNode.EnabledStateChanged += new TestPlanNodeBase.EnabledStateChangedHandler(testPlanNode_EnabledStateChanged);

            this.defaultForegroundColor = this.ForeColor;
            this.defaultBackgroundColor = this.BackColor;

            this.isGrayed = testPlanNode.IsGrayed;
            this.isChecked = testPlanNode.IsChecked;

            this.Checked = this.isChecked;

            // Children built by DisplayChildren have no Parent while being constructed, so they
            // cannot inherit grey then; this forced pass runs after they are attached and applies
            // the parent's grey state to the whole subtree.
            UpdateCheckedGrayedDisplay(true);
        }

        void testPlanNode_EnabledStateChanged(object sender, EventArgs args)
        {
            UpdateCheckedGrayedDisplay(false);
        }

        void testPlanNode_ChildAdded(object sender, ChildUpdateEventArgs args)
        {
            TestPlanTreeNode node = new TestPlanTreeNode(args.ChildNode, editControl);

            this.Nodes.Insert(args.Index, node);

            // A forced pass from this node re-evaluates every descendant, giving the new child the
            // grey state it inherits from this node.
            UpdateCheckedGrayedDisplay(true);

            node.Expand();
        }

        /// <summary>
        /// Finds the tree node by reference to its model node; if none matches, nothing is removed.
        /// </summary>
        void testPlanNode_ChildRemoved(object sender, ChildUpdateEventArgs args)
        {
            TestPlanTreeNode node = null;
            foreach (TestPlanTreeNode n in this.Nodes)
            {
                if (n.testPlanNode == args.ChildNode)
                {
                    node = n;
                    break;
                }
            }
            if (node != null)
            {
                this.Nodes.Remove(node);
            }
        }

        void testPlanNode_DisplayTextModified(object sender, EventArgs args)
        {
            this.Text = this.testPlanNode.DisplayText;
            this.editControl.NodeTextModified(this);
        }

        void DisplayChildren()
        {
            this.Nodes.Clear();
            foreach (TestPlanNodeBase node in testPlanNode.Children)
            {
                this.Nodes.Add(new TestPlanTreeNode(node, this.editControl));
            }
        }

        public TestPlanNodeBase Node
        {
            get
            {
                return this.testPlanNode;
            }
        }

        /// <summary>
        /// Example: if the parent is displayed grey and this model node is not greyed, seGrayed
        /// becomes true and the text turns gray; when not forced, children are revisited only if
        /// this node's displayed state changed.
        /// </summary>
        void UpdateCheckedGrayedDisplay(bool forceRecursion)
        {
            TestPlanTreeNode parentNode = this.Parent as TestPlanTreeNode;

            bool seGrayed = testPlanNode.IsGrayed;
            bool seChecked = this.testPlanNode.IsChecked;

            if (this.Checked != seChecked)
            {
                this.Checked = seChecked;
            }

            // Only the direct parent's displayed grey state is read; deeper ancestors work through
            // recursion, since a greyed parent repaints its children.
            if (parentNode != null && parentNode.isGrayed == true)
            {
                seGrayed = true;
            }

            if(forceRecursion || this.isGrayed != seGrayed || this.isChecked != seChecked)
            {
                this.isGrayed = seGrayed;
                this.isChecked = seChecked;

                this.ForeColor = seGrayed ? Color.Gray : this.defaultForegroundColor;

                //Update children
                foreach (TreeNode n in this.Nodes)
                {
                    TestPlanTreeNode nn = n as TestPlanTreeNode;
                    if (nn != null)
                    {
                        nn.UpdateCheckedGrayedDisplay(forceRecursion);
                    }
                }
            }
        }


    }
}
