/*
 * Adds a public Reset that calls the protected ComboBox.RefreshItems, so outside code can make the
 * list redraw its items.
 */
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    class RefreshableComboBox : ComboBox
    {
        public RefreshableComboBox() : base()
        {
        }

        public void Reset()
        {
            this.RefreshItems();
        }

    }
}
