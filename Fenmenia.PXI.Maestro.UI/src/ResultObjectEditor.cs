/*
 * Shows a value in a modal dialog when its grid ellipsis is clicked: EditValue fetches the editor
 * service, adds a read-only attribute to the instance through TypeDescriptor, shows a PropertyGrid
 * in a throwaway form, and removes that attribute in a finally block even if the dialog throws.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Editor for result structures: shows the value's fields in a read-only property grid. The
    /// value is returned unchanged.
    /// </summary>
    public class ResultObjectEditor : UITypeEditor
    {
        /// <summary>
        /// Modal makes the hosting property grid show an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = null;
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            // With no editor service no dialog can be shown, and a null value has nothing to
            // display, so either case returns the value untouched.
            if (editorService == null || value == null)
            {
                return value;
            }

            // Marks this instance read-only for the grid, and only while it is shown.
            TypeDescriptionProvider readOnlyProvider = TypeDescriptor.AddAttributes(value, new ReadOnlyAttribute(true));
            try
            {
                using (Form form = new Form())
                {
                    PropertyGrid propertyGrid = new PropertyGrid();
                    propertyGrid.Dock = DockStyle.Fill;
                    propertyGrid.ToolbarVisible = false;
                    propertyGrid.SelectedObject = value;
                    form.Controls.Add(propertyGrid);
                    form.Text = value.GetType().Name;
                    form.ClientSize = new System.Drawing.Size(360, 300);
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowInTaskbar = false;
                    form.MinimizeBox = false;
                    form.MaximizeBox = false;
                    // Blocks until the form closes; the using block then disposes the form and the
                    // grid it owns.
                    editorService.ShowDialog(form);
                }
            }
            finally
            {
                // Removes only the provider added above, for this instance alone.
                TypeDescriptor.RemoveProvider(readOnlyProvider, value);
            }
            return value;
        }
    }
}
