/*
 * Watches the raw vertical-scroll messages of a ListView. Dragging the scroll thumb clears
 * AllowAutoScroll and raises ScrollBarMoved, and the end of the scroll sets AllowAutoScroll again.
 * Every other scroll action leaves the flag unchanged, and each message is still passed on to the
 * base ListView.
 */
using System;

namespace Fenmenia.PXI.Maestro.UI
{
    class ResultListView : System.Windows.Forms.ListView
    {
        private const int WM_VSCROLL = 0x115;
        private bool allowAutoScroll = true;
        public ResultListView()
        {
        }

        public event EventHandler ScrollBarMoved;

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_VSCROLL)
            {
                // The scroll code is in the low word of WParam. The enum members take the values 0
                // to 8 in the order of the Win32 SB_ codes, so for example 5 maps to
                // SB_THUMBTRACK.
                ScrollBarActions action = (ScrollBarActions)(m.WParam.ToInt32() & 0xFFFF);
                switch (action)
                {
                    case ScrollBarActions.SB_THUMBTRACK:
                        this.allowAutoScroll = false;
                        if (this.ScrollBarMoved != null)
                            this.ScrollBarMoved(this, EventArgs.Empty);
                        break;
                    case ScrollBarActions.SB_ENDSCROLL:
                        this.allowAutoScroll = true;
                        break;

                }
                
            }
            base.WndProc(ref m);
        }

        public bool AllowAutoScroll
        {
            get { return this.allowAutoScroll; }
        }

        private enum ScrollBarActions
        {
            SB_LINEUP,
            SB_LINEDOWN,
            SB_PAGEUP,
            SB_PAGEDOWN,
            SB_THUMBPOSITION,
            SB_THUMBTRACK,
            SB_TOP,
            SB_BOTTOM,
            SB_ENDSCROLL,
        }
    }
}
