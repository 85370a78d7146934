using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// A tree view that ignores double-clicks on node checkboxes and can hide the checkbox of a
    /// single node.
    /// </summary>
    class TestPlanTreeViewControl : TreeView
    {
        #region Declarations

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONDOWN = 0x0204;

        /// <summary>
        /// The TVITEM structure specifies or receives attributes of a tree-view item.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Sets some or all of a tree-view item's attributes.
        /// </summary>
        public const int TVIF_STATE = 0x8;

        /// <summary>
        /// Masks state.
        /// </summary>
        public const int TVIS_STATEIMAGEMASK = 0xF000;

        /// <summary>
        /// First tree-view message.
        /// </summary>
        public const int TV_FIRST = 0x1100;

        /// <summary>
        /// Sets some or all of a tree-view item's attributes.
        /// </summary>
        public const int TVM_SETITEM = TV_FIRST + 63;

        /// <summary>
        /// Hides CheckBox for a Tree node
        /// </summary>
        /// <param name="node"></param>
        public void HideCheckBox(TreeNode node)
        {
            // Setting the state-image bits to 0 under TVIS_STATEIMAGEMASK removes the checkbox
            // image for this node only.
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            // TVM_SETITEM takes a pointer to unmanaged memory, so the struct is copied out and the
            // buffer is freed after the synchronous SendMessage returns.
            IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
            Marshal.StructureToPtr(tvi, lparam, false);       
            SendMessage(this.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
            Marshal.FreeHGlobal(lparam);
        }
        #endregion Declarations

        #region Event Handlers

        protected override void WndProc(ref Message m)
        {
            if(m.Msg == WM_LBUTTONDBLCLK)
            {                
                // For this message LParam packs the client x and y coordinates in its low and high
                // words; the Point(int) constructor unpacks them the same way.
                TreeViewHitTestInfo hitTest = HitTest(new System.Drawing.Point((int)m.LParam));

                // Swallowing a double-click on the checkbox stops the native control from toggling
                // the check state a second time.
                if (hitTest != null && hitTest.Location == TreeViewHitTestLocations.StateImage)
                {
                    m.Result = IntPtr.Zero;
                    return;                   
                }
            }
            base.WndProc(ref m);
        }
        #endregion Event Handler
    }
}
