/*
 * Edits a struct value in a modal dialog. EditValue clones the value and shows the clone in a
 * property grid on a form built in code. It returns the edited clone on OK and the original value
 * on any other result. The dialog goes through the host's Windows Forms editor service when the
 * provider supplies one, otherwise it is shown as a plain modal form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Edits a struct value in a dialog holding a property grid. The dialog works on a copy (the
    /// struct's ICloneable.Clone), which is returned on OK; Cancel returns the value unchanged.
    /// </summary>
    public class ObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that opens EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value == null)
            {
                return value;
            }
            // The grid works on this clone, so the caller's value stays untouched until OK; a
            // value that is not ICloneable throws InvalidCastException here.
            object copy = ((ICloneable)value).Clone();

            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                Button okButton = new Button();
                Button cancelButton = new Button();

                // The caption is the edited property's display name, or the value's type name when
                // there is no property descriptor.
                form.Text = (context != null && context.PropertyDescriptor != null) ? context.PropertyDescriptor.DisplayName : value.GetType().Name;
                form.ClientSize = new Size(400, 360);
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;

                grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                grid.Location = new Point(8, 8);
                grid.Size = new Size(384, 308);
                grid.ToolbarVisible = false;
                grid.SelectedObject = copy;

                okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                okButton.Location = new Point(236, 326);
                okButton.Text = "OK";
                okButton.DialogResult = DialogResult.OK;

                cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                cancelButton.Location = new Point(317, 326);
                cancelButton.Text = "Cancel";
                cancelButton.DialogResult = DialogResult.Cancel;

                form.Controls.Add(grid);
                form.Controls.Add(okButton);
                form.Controls.Add(cancelButton);

                // A missing provider or service falls back to an ownerless ShowDialog.
                IWindowsFormsEditorService service = (provider == null) ? null :
                    provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                DialogResult result = (service != null) ? service.ShowDialog(form) : form.ShowDialog();
                // Cancel, Escape (through CancelButton) and closing the window all give a result
                // other than OK, so they return the original value.
                return (result == DialogResult.OK) ? grid.SelectedObject : value;
            }
        }
    }
}
