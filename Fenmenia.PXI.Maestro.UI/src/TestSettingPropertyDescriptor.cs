using System;
using System.Windows.Forms;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// A version of the PropertyDescriptor that supports TestSetting
    /// </summary>
    class TestSettingPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// Every member reads or writes this one setting and ignores the component argument, so one
        /// descriptor instance serves exactly one setting.
        /// </summary>
        private TestSetting setting;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="setting">the desired test setting</param>
        public TestSettingPropertyDescriptor(TestSetting setting) 
            : base(setting.Name, new Attribute[0])
        {
            this.setting = setting;
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                return typeof(TestSetting);
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return setting.Type;
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override bool CanResetValue(object component)
        {
            // Reset is offered only when the setting holds a value; resetting clears it by writing
            // null.
            return setting.HasValue;
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override object GetValue(object component)
        {
            return setting.Value;
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override void SetValue(object component, object value)
        {
            setting.Value = value;
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override void ResetValue(object component)
        {
            // Reset goes through SetValue so that clearing follows the same path as an edit made
            // in the grid.
            SetValue(component, null);
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return setting.HasValue;
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override TypeConverter Converter
        {
            get
            {
                TypeConverter converter = base.Converter;
                // A converter that is already a TestSettingTypeConverter is reused; any other is
                // replaced by one bound to this setting's type and instance.
                if (typeof(TestSettingTypeConverter).IsAssignableFrom(converter.GetType()))
                {
                    return converter;
                }
                return new TestSettingTypeConverter(setting.Type, setting);
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override object GetEditor(Type editorBaseType)
        {
            // An editor type named by the setting definition takes precedence, and a new editor
            // instance is created on every call, so that type needs a public parameterless
            // constructor.
            if (setting.SettingDefinition != null && setting.SettingDefinition.EditorType != null)
            {
                return Activator.CreateInstance(setting.SettingDefinition.EditorType);
            }
            return base.GetEditor(editorBaseType);
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return setting.DisplayName;
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override string Category
        {
            get
            {
                return setting.Category;
            }
        }

        /// <summary>
        /// virtual method from PropertyDescriptor
        /// </summary>
        public override string Description
        {
            get
            {
                return setting.Description;
            }
        }
    }
}
