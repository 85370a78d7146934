using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Converter of the measurement modules' enums: a member shows as its name without the enum's
    /// [Prefix] ("afPtQAlign_miAll" as "All"); the display text, the full name or the number
    /// convert back.
    /// </summary>
    public class MaestroEnumTypeConverter : EnumConverter
    {
        public MaestroEnumTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                return TypeConversion.ConvertDisplayStringToType(text, EnumType);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                return TypeConversion.ConvertTypeToDisplayString(value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Converter of enums whose members carry [EnumText] captions: a member shows as its caption
    /// (or its name without one). When the object being edited is an IEnumTextValidator, only the
    /// members it accepts are offered.
    /// </summary>
    public class EnumTextTypeConverter : MaestroEnumTypeConverter
    {
        public EnumTextTypeConverter(Type type)
            : base(type)
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            StandardValuesCollection values = base.GetStandardValues(context);
            IEnumTextValidator validator = (context == null) ? null : context.Instance as IEnumTextValidator;
            if (validator == null)
            {
                return values;
            }
            ArrayList validValues = new ArrayList();
            foreach (object value in values)
            {
                if (validator.IsValidEnumMember((Enum)value))
                {
                    validValues.Add(value);
                }
            }
            return new StandardValuesCollection(validValues);
        }
    }
}
