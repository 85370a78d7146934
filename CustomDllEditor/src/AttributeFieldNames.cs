using System.ComponentModel;
using System.Reflection;

namespace CustomDllEditor
{
    /// <summary>
    /// Names of the private fields behind ReadOnlyAttribute.IsReadOnly and
    /// BrowsableAttribute.Browsable, which SettingProperties and ResultProperties set through
    /// reflection. The .NET Framework and Mono name these fields differently.
    /// </summary>
    internal static class AttributeFieldNames
    {
        public static readonly string ReadOnly = (null != typeof(ReadOnlyAttribute).GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)) ? "isReadOnly" : "<IsReadOnly>k__BackingField";
        public static readonly string Browsable = (null != typeof(BrowsableAttribute).GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance)) ? "browsable" : "<Browsable>k__BackingField";
    }
}
