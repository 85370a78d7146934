using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CustomDllEditor.Utils
{
	/// <summary>
	/// Property grid editor of a [Flags] enum: a drop-down list with a check box for each member
	/// other than zero. The value given back is the OR of the checked members.
	/// </summary>
	public class FlagEnumUIEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService = null;
			if (null != provider)
			{
				editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			}
			if (null == editorService || null == value)
			{
				return value;
			}

			Type enumType = value.GetType();
			ulong current = Convert.ToUInt64(value);

			CheckedListBox list = new CheckedListBox();
			list.CheckOnClick = true;
			list.BorderStyle = BorderStyle.None;
			foreach (object member in Enum.GetValues(enumType))
			{
				ulong bits = Convert.ToUInt64(member);
				if (0 != bits)
				{
					list.Items.Add(member, bits == (current & bits));
				}
			}
			list.Height = Math.Max(list.ItemHeight, list.ItemHeight * list.Items.Count + 4);

			editorService.DropDownControl(list);

			ulong result = 0;
			foreach (object member in list.CheckedItems)
			{
				result |= Convert.ToUInt64(member);
			}
			list.Dispose();
			return Enum.ToObject(enumType, result);
		}
	}
}
