/*
 * Wraps one result value so it can be inspected, edited, exported to CSV, or plotted. Raw values
 * become TraceEntry or ArrayEntry arrays, whose browsable read-only properties show in a property
 * grid. The wrapper implements both the editor service and the type-descriptor context, so Edit
 * can run a UITypeEditor on the value with the wrapper as its own host. SaveAsCsv writes an
 * optional header and then the rows. CanDisplayTrace and GetTracePoints decide what can be plotted
 * and supply the points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Fenmenia.PXI.Maestro.UI.Common;
using System.ComponentModel;

// A class to wrap the data returned from Maestro resultwriter
namespace Fenmenia.PXI.Maestro.UI
{
    public class ResultDisplayWrapper : IWindowsFormsEditorService, ITypeDescriptorContext
    {
        /// <summary>
        /// The fields are set only by the constructor, and the property setters are empty, so grid
        /// edits have no effect on an entry.
        /// </summary>
        public struct TraceEntry
        {
            private double x;
            private double y;

            public TraceEntry(double x, double y)
            {
                this.x = x;
                this.y = y;
            }

            [ReadOnly(true)]
            [Browsable(true)]
            public double X { get { return x; } set { } }
            [ReadOnly(true)]
            [Browsable(true)]
            public double Y { get { return y; } set { } }

            /// <summary>
            /// G6 keeps six significant digits, so (1234567, 0.5) prints as "1.23457E+06, 0.5".
            /// </summary>
            public override string ToString()
            {
                return String.Format("{0:G6}, {1:G6}", x, y);
            }
        }

        public struct ArrayEntry
        {
            private object value;

            public ArrayEntry(object value)
            {
                this.value = value;
            }

            [Browsable(true)]
            [ReadOnly(true)]
            public object Value { get { return value; } set { } }

            /// <summary>
            /// Calls GetType on value, so the wrapped value must be non-null here.
            /// </summary>
            public override string ToString()
            {
                Type t = value.GetType();
                if (t == typeof(double) || t == typeof(float))
                    return String.Format("{0:G6}", value);
                else if (t.IsPrimitive)
                    return String.Format("{0}", value);
                else
                    return TypeConversion.ConvertTypeToDisplayString(value);
            }
        }

        /// <summary>
        /// Refusing removal and returning null from CreateInstance keeps the collection editor from
        /// deleting elements or building new ones of the element type.
        /// </summary>
        private class ResultArrayEditor : ArrayEditor
        {
            public ResultArrayEditor(Type type) : base(type)
            {
            }

            protected override bool CanRemoveInstance(object value)
            {
                return false;
            }

            protected override object CreateInstance(Type itemType)
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts only a two-element array of double[], taken as x then y; for example
        /// {{1,2},{10,20}} gives (1,10) and (2,20). Arrays of unequal length, or any other shape,
        /// give null.
        /// </summary>
        public static TraceEntry[] ConvertToTraceData(object v)
        {
            if (v.GetType().IsArray && ((Array)v).Length == 2 && v.GetType().GetElementType() == typeof(double[]))
            {
                double[] x = (double[])((Array)v).GetValue(0);
                double[] y = (double[])((Array)v).GetValue(1);
                if (x.Length != y.Length)
                    return null;
                List<TraceEntry> entries = new List<TraceEntry>();
                for (int i = 0; i < x.Length; i++)
                    entries.Add(new TraceEntry(x[i], y[i]));
                return entries.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Enumerating an Array visits every element, so an int[2,2] gives four entries in row
        /// order.
        /// </summary>
        public static ArrayEntry[] ConvertToArrayData(object v)
        {
            if (v.GetType().IsArray)
            {
                Array data = (Array)v;
                List<ArrayEntry> entries = new List<ArrayEntry>();
                foreach (object o in data)
                    entries.Add(new ArrayEntry(o));
                return entries.ToArray();
            }
            return null;
        }

        /// <summary>
        /// The wrapped result that every instance member reads.
        /// </summary>
        object value;
        public ResultDisplayWrapper(string name, object value)
        {
            this.value = value;
        }

        /// <summary>
        /// True only for user-defined value types: an int or decimal gives false, an enum gives
        /// false, and DateTime or TraceEntry gives true.
        /// </summary>
        public static bool IsStruct(Type type)
        {
            bool result = type.IsValueType && !type.IsEnum && !type.IsPrimitive && type != typeof(decimal);
            return result;
        }

        /// <summary>
        /// Arrays get the restricted array editor, and anything else gets the editor found by
        /// TypeDescriptor, with a generic ObjectEditor swapped for ResultObjectEditor. The wrapper
        /// is passed as both the context and the service provider.
        /// </summary>
        public void Edit()
        {
            UITypeEditor editor;
            if (value != null && value.GetType().IsArray)
                editor = new ResultArrayEditor(value.GetType());
            else
                editor = TypeDescriptor.GetEditor(value, typeof(UITypeEditor)) as UITypeEditor;
            if (editor != null)
            {
                if (editor is ObjectEditor)
                    editor = new ResultObjectEditor();
                editor.EditValue(this, this, value);
            }
        }

        /// <summary>
        /// Matches WriteCsv, which writes one line per element, so int[2,3] gives 6 rows and a
        /// single struct or scalar gives 1.
        /// </summary>
        public int GetNumCsvRows()
        {
            if (value == null)
                return 0;
            if (value as TraceEntry[] != null)
                return ((TraceEntry[])value).Length;
            if (value as Array != null)
                return ((Array)value).Length;
            return 1;
        }

        /// <summary>
        /// Only a single struct gets a header line, because only that case is written as several
        /// named columns.
        /// </summary>
        public bool HasCsvHeader()
        {
            return value != null && IsStruct(value.GetType());
        }

        /// <summary>
        /// The StreamWriter replaces any existing file. A failure is reported in a message box and
        /// not rethrown, and finally closes the writer even when writing fails.
        /// </summary>
        public void SaveAsCsv(string filename)
        {
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(filename);

                if (HasCsvHeader())
                    WriteCsvHeader(writer);
                WriteCsv(writer);
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format("Exception saving file: {0}", e.Message));
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Writes the property names comma-separated, taken from the same GetProperties list that
        /// the struct branch of WriteCsv uses for its row.
        /// </summary>
        public void WriteCsvHeader(StreamWriter writer)
        {
            if (HasCsvHeader())
            {
                Type t = value.GetType();
                PropertyInfo[] props = t.GetProperties();

                string separator = "";
                foreach (PropertyInfo info in props)
                {
                    writer.Write(separator + info.Name);
                    separator = ",";
                }
                writer.WriteLine();
            }
        }

        public void WriteCsv(StreamWriter writer)
        {
            if (value == null)
                return;

            Array array = value as Array;
            // TraceEntry[] is tested before the general Array case. Otherwise each entry would be
            // written through ToString, as "x, y" with a space, and not as "x,y".
            TraceEntry[] trace = value as TraceEntry[];
            if (trace != null)
            {
                foreach (TraceEntry entry in trace)
                    writer.WriteLine(String.Format("{0:G6},{1:G6}", entry.X, entry.Y));
            }
            else if (array != null)
            {
                foreach (object o in array)
                {
                    Type t = o.GetType();
                    if (t == typeof(double) || t == typeof(float))
                        writer.WriteLine(String.Format("{0:G6}", o));
                    else
                        writer.WriteLine(String.Format("{0}", o));
                }
            }
            else if (IsStruct(value.GetType()))
            {
                Type t = value.GetType();
                PropertyInfo[] props = t.GetProperties();

                string separator = "";
                foreach (PropertyInfo info in props)
                {
                    // Property values use their default formatting and not G6, unlike the array
                    // and scalar branches.
                    writer.Write(separator + info.GetValue(value, null));
                    separator = ",";
                }
                writer.WriteLine();

            }
            else
            {
                Type t = value.GetType();
                if (t == typeof(double) || t == typeof(float))
                    writer.WriteLine(String.Format("{0:G6}", value));
                else
                    writer.WriteLine(String.Format("{0}", value));
            }
        }

        /// <summary>
        /// Plotting needs at least two points. For an ArrayEntry[] only the first element is
        /// checked for a primitive type, so a one-element array gives false.
        /// </summary>
        public bool CanDisplayTrace
        {
            get
            {
                TraceEntry[] trace = value as TraceEntry[];
                if (trace != null && trace.Length > 1)
                    return true;
                ArrayEntry[] arr = value as ArrayEntry[];
                if (arr != null && arr.Length > 1 && arr[0].Value.GetType().IsPrimitive)
                    return true;
                return false;
            }
        }

        public TraceEntry[] GetTracePoints()
        {
            ArrayEntry[] arr = value as ArrayEntry[];
            if (arr != null)
            {
                List<TraceEntry> data = new List<TraceEntry>();
                int i = 0;
                foreach (ArrayEntry entry in arr)
                {
                    try
                    {
                        double y = Convert.ToDouble(entry.Value);
                        data.Add(new TraceEntry(i, y));
                    }
                    catch
                    {
                    }              
                    i++;
                }
                return data.ToArray();
            }
            TraceEntry[] trace = value as TraceEntry[];
            if (trace != null)
                return trace;
            return null;
        }

        // IServiceProvider implementation
        object IServiceProvider.GetService(Type serviceType)
        {
            // Returning the wrapper itself routes the editor's dialog requests to ShowDialog
            // below.
            if (serviceType == typeof(IWindowsFormsEditorService))
                return this;
            return null;
        }

        // IWindowsFormsEditorService implementation
        void IWindowsFormsEditorService.CloseDropDown()
        {
        }

        /// <summary>
        /// Left empty, so a drop-down style editor's control is not shown.
        /// </summary>
        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
        }

        /// <summary>
        /// Shows the editor's dialog modally, with no owner window.
        /// </summary>
        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }

        // ITypeDescriptorContext implementation
        IContainer ITypeDescriptorContext.Container
        {
            get { return null; }
        }

        object ITypeDescriptorContext.Instance
        {
            // Editors see the wrapper as the instance and not the wrapped value.
            get { return this; }
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            // Returning false tells the editor that the component cannot be changed.
            return false;
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return null; }
        }
    }
}
