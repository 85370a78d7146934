using System;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Reads and writes the indexes and value of an IndexedObject or DoubleIndexedObject. The
    /// setters change the boxed struct the caller holds. An index is converted to the type the
    /// struct holds it in (for example an int index into a uint), the value is stored as given.
    /// </summary>
    public static class IndexedObjectHelper
    {
        public static object[] GetIndexes(IndexedObjectBase o)
        {
            IndexedObject single = o as IndexedObject;
            if (single != null)
            {
                return new object[] { single.Index };
            }
            DoubleIndexedObject pair = (DoubleIndexedObject)o;
            return new object[] { pair.Index0, pair.Index1 };
        }

        public static object GetValue(IndexedObjectBase o)
        {
            IndexedObject single = o as IndexedObject;
            if (single != null)
            {
                return single.Value;
            }
            return ((DoubleIndexedObject)o).Value;
        }

        /// <summary>
        /// Sets index number indexNumber (0 for the first).
        /// </summary>
        public static void SetIndex(IndexedObjectBase o, int indexNumber, object value)
        {
            IndexedObject single = o as IndexedObject;
            if (single != null)
            {
                if (indexNumber != 0)
                {
                    throw new ArgumentOutOfRangeException("indexNumber");
                }
                single.Index = ToIndexType(value, single.Index);
                return;
            }
            DoubleIndexedObject pair = (DoubleIndexedObject)o;
            switch (indexNumber)
            {
                case 0:
                    pair.Index0 = ToIndexType(value, pair.Index0);
                    break;
                case 1:
                    pair.Index1 = ToIndexType(value, pair.Index1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("indexNumber");
            }
        }

        public static void SetValue(IndexedObjectBase o, object value)
        {
            IndexedObject single = o as IndexedObject;
            if (single != null)
            {
                single.Value = value;
                return;
            }
            ((DoubleIndexedObject)o).Value = value;
        }

        /// <summary>
        /// Converts value to the type of the index it replaces (a null, string-typed index takes
        /// the value as it is).
        /// </summary>
        internal static object ToIndexType(object value, object currentIndex)
        {
            return currentIndex == null ? value : TypeConversion.ChangeType(value, currentIndex.GetType());
        }
    }

    /// <summary>
    /// Reads and writes the index and axes of an IndexedTrace; the setters change the boxed struct
    /// the caller holds.
    /// </summary>
    public static class IndexedTraceHelper
    {
        public static double[] GetXAxis(IndexedTraceBase o)
        {
            return ((IndexedTrace)o).XAxis;
        }

        public static double[] GetYAxis(IndexedTraceBase o)
        {
            return ((IndexedTrace)o).YAxis;
        }

        /// <summary>
        /// Sets the trace's index; a trace has one index, number 0.
        /// </summary>
        public static void SetIndex(IndexedTraceBase o, int indexNumber, object value)
        {
            if (indexNumber != 0)
            {
                throw new ArgumentOutOfRangeException("indexNumber");
            }
            IndexedTrace trace = (IndexedTrace)o;
            trace.Index = IndexedObjectHelper.ToIndexType(value, trace.Index);
        }

        public static void SetValue(IndexedTraceBase o, double[] xAxis, double[] yAxis)
        {
            IndexedTrace trace = (IndexedTrace)o;
            trace.XAxis = xAxis;
            trace.YAxis = yAxis;
        }
    }
}
