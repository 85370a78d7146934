using System.ComponentModel;

namespace CustomDllEditor
{
	/// <summary>
	/// Base of the property grid converters that offer a fixed list of names. Subclasses give the
	/// names through GetStandardValues; by default only those names may be picked.
	/// </summary>
	public class StringListConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
