using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
	public class TestSettingTypeConverter : TypeConverter
	{
		// a subclass converter needs to have a base converter maintained
		// we use the inner type as the base type
		private Type type;

		// this base converter does the type conversion
		private TypeConverter baseConverter;

		// the TestSetting may provide additional information
		private TestSetting setting;

		// constructor
		internal TestSettingTypeConverter(Type type, TestSetting setting)
		{
			this.type = type;
			this.setting = setting;
			// Everything this converter doesn't handle itself is delegated to the default
			// converter for the wrapped type.
			this.baseConverter = TypeDescriptor.GetConverter(type);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(System.String))
				return true;
			return baseConverter.CanConvertFrom(context, sourceType);
		}


		// convert the string to the type
		// if that doesn't work, use the underlying base converter 
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// value must not be null here; GetType would throw.
			if (value.GetType() == typeof(string))
			{
				// Enum text is first matched exactly and case-sensitively against
				// GUIDisplayTextAttribute labels, so the grid's display labels convert back to
				// values.
				if (type.IsEnum)
				{
					// try to find the appropriate value using the label for the enum as it appears
					// in the property grid
					System.Reflection.FieldInfo[] fieldInfos = type.GetFields();
					if (fieldInfos != null)
					{
						foreach (System.Reflection.FieldInfo info in fieldInfos)
						{
							object[] attrs = info.GetCustomAttributes(true);
							foreach (object attr in attrs)
							{
								GUIDisplayTextAttribute guiAttr = attr as GUIDisplayTextAttribute;
								if (guiAttr != null)
								{
									if (guiAttr.Text == value.ToString())
									{
										//return this enum
										return info.GetValue(null);
									}
								}
							}
						}
					}
				}
				// hasn't returned yet, try regular type conversion
				return TypeConversion.ConvertDisplayStringToType((string)value, this.type);
			}
			return baseConverter.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.String))
				return true;
			return baseConverter.CanConvertTo(context, destinationType);
		}

		// convert the type to a string
		// if that doesn't work, use the underlying base converter 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.String))
			{
				if (value == null)
					return null;
				// Values of another type fall through to the base converter even when the target
				// is string.
				if (value.GetType() == this.type)
				{
					// if this is an enum, we need to try to find the display text associated with the enum
					// to return in the property grid
					if (type.IsEnum)
					{
						System.Reflection.FieldInfo fieldInfo = type.GetField(value.ToString());
						if (fieldInfo != null)
						{
							object[] attrs = fieldInfo.GetCustomAttributes(true);
							foreach (object attr in attrs)
							{
								GUIDisplayTextAttribute guiAttr = attr as GUIDisplayTextAttribute;
								if (guiAttr != null)
								{
									// The first GUIDisplayTextAttribute on the enum field wins; a
									// value that is not a single named member has no field and
									// falls back to the display-string conversion.
									return guiAttr.Text;
								}
							}
						}
					}
					return TypeConversion.ConvertTypeToDisplayString(value);
				}
			}
			return baseConverter.ConvertTo(context, culture, value, destinationType);
		}


		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			if (setting != null)
			{
				TestPlanStructure.SettingDefinition defn = setting.SettingDefinition;
				if (defn != null)
				{
					List<object> allowedValues = defn.AllowedValues;
					// Any non-null AllowedValues list, even an empty one, turns on the drop-down
					// list of standard values.
					if (allowedValues != null)
						return true;
				}
			}
			return baseConverter.GetStandardValuesSupported(context);
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (setting != null)
			{
				TestPlanStructure.SettingDefinition defn = setting.SettingDefinition;
				if (defn != null)
				{
					List<object> allowedValues = defn.AllowedValues;
					if (allowedValues != null)
						return new TypeConverter.StandardValuesCollection(allowedValues);
				}
			}
			return baseConverter.GetStandardValues(context);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			if (setting != null)
			{
				TestPlanStructure.SettingDefinition defn = setting.SettingDefinition;
				if (defn != null)
				{
					List<object> allowedValues = defn.AllowedValues;
					// Enum settings use the definition's exclusivity flag even when they have no
					// AllowedValues list.
					if (defn.Type.IsEnum || allowedValues != null)
						return defn.AllowedValuesAreExclusive;
				}
			}
			return baseConverter.GetStandardValuesExclusive(context);
		}


		// These are used to delegate all else to the base
		// converter type. So we do subclassing of type converters
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return baseConverter.GetPropertiesSupported(context);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return baseConverter.GetProperties(context, value, attributes);
		}

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			return baseConverter.IsValid(context, value);
		}
	}
}
