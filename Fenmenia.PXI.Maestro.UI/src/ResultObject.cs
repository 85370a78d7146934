/*
 * Converts a raw return value, its error text and its ResultDefinition into the typed value the
 * definition asks for, and renders either form as display text with units. The constructor runs
 * CreateResultValue, which sends indexed definitions through ConstructIndexedArray and
 * ConstructIndexedType (one recursion step per index level), traces through ConstructTraceType,
 * and everything else through ProcessValue into array, enum, struct or scalar conversion. Any
 * exception during that conversion leaves ResultValue null, and ToString then falls back to the
 * raw value. For indexed definitions, CreateIndexedResultValue flattens the wrapper array into
 * IndexedResultObject entries, each carrying its full index tuple. The raw input is built from the
 * IndexedResult, StructResult and TraceResult holders declared at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Fenmenia.PXI.Maestro.UI.Common;
using static Fenmenia.PXI.Maestro.UI.TestPlanStructure;
using System.ComponentModel;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Holds a result in both raw form and form prepared to be sent to the logger or
    /// to be displayed on the screen.
    /// </summary>
    class ResultObject
    {
        /// <summary>
        /// One flattened entry of an indexed result: the index value of every level, the unpacked
        /// value, the error text, the limit status and the limits text. CreateIndexedResultValue
        /// builds these from the wrappers; the constructor overload is picked by the static type of
        /// the wrapper's value.
        /// </summary>
        public class IndexedResultObject
        {
            /// <summary>
            /// Position i holds the index value for level i of resultDefinition.Indexes, which is
            /// how GetIndexString pairs values with display names.
            /// </summary>
            object[] indexes;
            /// <summary>
            /// For object results this is whatever IndexedObjectHelper.GetValue returns; for traces
            /// it is a double[2][] of X and Y; it stays null when there is an error or no value.
            /// </summary>
            object value;
            /// <summary>
            /// Selects the trace formatter in GetValueString; it is set by whichever constructor
            /// overload ran.
            /// </summary>
            bool isTrace;
            ResultDefinition resultDefinition;
            string error;
            Limits.LimitsResult status;
            string limitsString;

            /// <summary>
            /// Construct an indexed result holding object.
            /// </summary>
            /// <param name="index">indexes</param>
            /// <param name="value">Returned value</param>
            /// <param name="error">Error string associated with indexed value.</param>
            /// <param name="resultDefinition">Result Definition structure from XML.</param>
            /// <param name="status">Status of result. Used for Limit checking.</param>
            /// <param name="limitsString">Limits string.</param>
            public IndexedResultObject(object[] indexes, IndexedObjectBase value, string error, ResultDefinition resultDefinition, Limits.LimitsResult status, string limitsString)
            {
                this.indexes = indexes;
                this.error = error;
                // The value is unpacked only when there is no error, so an entry carrying an error
                // has a null Value and GetValueString shows the error text instead.
                if (error == null && value != null)
                {
                    this.value = IndexedObjectHelper.GetValue(value);
                }
                isTrace = false;
                this.resultDefinition = resultDefinition;
                this.status = status;
                this.limitsString = limitsString;
            }

            /// <summary>
            /// Construct indexed result holding object.
            /// </summary>
            /// <param name="index">indexes</param>
            /// <param name="value">Returned value</param>
            /// <param name="error">Error associated with return value</param>
            /// <param name="resultDefinition">Result Definition structure from XML</param>
            /// <param name="status">Status of result. Used for Limit checking.</param>
            /// <param name="limitsString">Limits string.</param>
            public IndexedResultObject(object[] indexes, IndexedTraceBase value, string error, ResultDefinition resultDefinition, Limits.LimitsResult status, string limitsString)
            {
                this.indexes = indexes;
                this.error = error;
                if (error == null && value != null)
                {
                    // Packing the axes as a two-element jagged array gives exactly the shape that
                    // GetValueString tests (trace flag, array, length 2) before it calls the trace
                    // formatter.
                    this.value = new double[][] { IndexedTraceHelper.GetXAxis(value), IndexedTraceHelper.GetYAxis(value) };
                }
                this.isTrace = true;
                this.resultDefinition = resultDefinition;
                this.status = status;
                this.limitsString = limitsString;
            }

            object[] Indexes
            {
                get
                {
                    return indexes;
                }
            }

            public object Value
            {
                get
                {
                    return value;
                }
            }

            /// <summary>
            /// Error text wins over the value, a null value gives null, traces try the trace
            /// formatter first, and everything else goes through the unit-aware CreateDisplayString
            /// that ResultObject.ToString also uses.
            /// </summary>
            public string GetValueString()
            {
                if (error != null)
                {
                    return error;
                }
                if (value == null)
                {
                    return null;
                }
                // The length check guards the indexing of elements 0 and 1 below; a trace whose
                // value is not this X/Y pair falls through to the general formatting.
                if (isTrace && value.GetType().IsArray && ((Array)value).Length == 2)
                {
                    string traceString = TypeConversion.ConvertTraceToDisplayString(((Array)value).GetValue(0), ((Array)value).GetValue(1));
                    // When the trace formatter returns null, the jagged array is formatted element
                    // by element by CreateDisplayString instead.
                    if (traceString != null)
                    {
                        return traceString;
                    }
                }
                return CreateDisplayString(value, resultDefinition);
            }

            /// <summary>
            /// Builds a comma-separated list of index values. A display name with " = " is prefixed
            /// only while resultDefinition has an IndexDefinition at that position. Example: values
            /// {1, "A"} with definitions named Channel and Port give "Channel = 1, Port = A", with
            /// each value formatted by TypeConversion.
            /// </summary>
            public string GetIndexString()
            {
                string toString = "";

                for (int i = 0; i < indexes.Length; i++)
                {
                    object o = indexes[i];
                    if (toString.Length != 0)
                    {
                        toString += ", ";
                    }
                    // Positions beyond the definition's index count, or a definition with no
                    // Indexes, produce the bare value with no name.
                    if (resultDefinition != null && resultDefinition.Indexes != null && i < resultDefinition.Indexes.Count)
                    {
                        IndexDefinition indexDefinition = resultDefinition.Indexes[i];
                        toString += indexDefinition.IndexDisplayName;
                        toString += " = ";
                    }
                    toString += TypeConversion.ConvertTypeToDisplayString(o);
                }

                return toString;
            }

            public Limits.LimitsResult Status
            {
                get
                {
                    return status;
                }
            }

            public string LimitsString
            {
                get
                {
                    return limitsString;
                }
            }

            /// <summary>
            /// The value part may be null, which string concatenation renders as empty, giving text
            /// ending in "=".
            /// </summary>
            public override string ToString()
            {
                return GetIndexString() + "=" + GetValueString();
            }
        }

        /// <summary>
        /// Intermediate holder for one non-trace leaf of an indexed result while
        /// ConstructIndexedType unwinds its recursion. Each level adds its own index value through
        /// SetIndex, so by the top level the wrapper holds the whole index tuple.
        /// </summary>
        public class IndexedResultWrapper
        {
            /// <summary>
            /// Null when the entry carries only an error or when a deeper level failed to convert.
            /// </summary>
            private IndexedObjectBase value;
            private string error;
            /// <summary>
            /// Grows on demand in SetIndex; slots that were never set stay null.
            /// </summary>
            List<object> indexes = new List<object>();
            Limits.LimitsResult status;
            string limitsString;

            /// <summary>
            /// Construct Indexed Result Wrapper to hold indexed result.
            /// </summary>
            /// <param name="value">Instance of IndexedObjectBase derived class to hold results</param>
            /// <param name="error">Error string associated with return value.</param>
            /// <param name="index">index number</param>
            /// <param name="indexValue">index value</param>
            /// <param name="status">Status of result. Used for Limit checking.</param>
            /// <param name="limitsString">Limits string.</param>
            public IndexedResultWrapper(IndexedObjectBase value, string error, int index, object indexValue, Limits.LimitsResult status, string limitsString)
            {
                this.value = value;
                this.error = error;
                // Records the leaf's own level; the outer levels are stamped later, when
                // ConstructIndexedType calls SetIndex on the wrappers returned from the deeper
                // recursion.
                SetIndex(index, indexValue);
                this.status = status;
                this.limitsString = limitsString;
            }

            /// <summary>
            /// Set the index used for a wrapped indexed result value
            /// </summary>
            /// <param name="index">index number</param>
            /// <param name="indexValue">index value</param>
            public void SetIndex(int index, object indexValue)
            {
                // The index is also written into the wrapped object so that
                // IndexedObjectHelper.GetIndexes can read it back; a value-less wrapper keeps the
                // index only in the local list.
                if (value != null)
                {
                    IndexedObjectHelper.SetIndex(value, index, indexValue);
                }
                // Pads with nulls up to the requested slot. Example: on an empty list SetIndex(2,
                // x) adds three nulls and then fills slot 2; a later SetIndex(0, y) only
                // overwrites slot 0. A negative index makes the list indexer throw.
                for (int i = indexes.Count; i <= index; i++)
                {
                    indexes.Add(null);
                }
                indexes[index] = indexValue;
            }

            public IndexedObjectBase Value
            {
                get
                {
                    return value;
                }
            }

            public string Error
            {
                get
                {
                    return error;
                }
            }

            public object[] Indexes
            {
                get
                {
                    // Returns a new array on every call, so callers cannot change the wrapper's
                    // list through it.
                    return indexes.ToArray();
                }
            }

            public Limits.LimitsResult Status
            {
                get
                {
                    return status;
                }
            }

            public string LimitsString
            {
                get
                {
                    return limitsString;
                }
            }
        }

        /// <summary>
        /// Same role as IndexedResultWrapper for results whose definition element type derives from
        /// IndexedTraceBase; the wrapped value holds X and Y axes instead of a single value.
        /// </summary>
        public class IndexedTraceWrapper
        {
            IndexedTraceBase value;
            string error;
            List<object> indexes = new List<object>();
            Limits.LimitsResult status;
            string limitsString;

            /// <summary>
            /// Construct an IndexedTraceWrapper to hold indexed trace type results.
            /// </summary>
            /// <param name="value">Instance of IndexedTraceBase derived class to hold results</param>
            /// <param name="error">Error string associated with return value.</param>
            /// <param name="index">index number</param>
            /// <param name="indexValue">index value</param>
            /// <param name="status">Status of result. Used for Limit checking.</param>
            /// <param name="limitsString">Limits string.</param>
            public IndexedTraceWrapper(IndexedTraceBase value, string error, int index, object indexValue, Limits.LimitsResult status, string limitsString)
            {
                this.value = value;
                this.error = error;
                // Only the leaf's level is stamped here; outer levels are added as the recursion
                // returns.
                SetIndex(index, indexValue);
                this.status = status;
                this.limitsString = limitsString;
            }

            /// <summary>
            /// Set the index used for a wrapped indexed result value.
            /// </summary>
            /// <param name="index">index number</param>
            /// <param name="indexValue">index value</param>
            public void SetIndex(int index, object indexValue)
            {
                if (value != null)
                {
                    // Mirrors IndexedResultWrapper.SetIndex: the index goes into the trace object
                    // when one exists, and into the local list in every case.
                    IndexedTraceHelper.SetIndex(value, index, indexValue);
                }
                // Same null padding as IndexedResultWrapper.SetIndex, so indexes can be set
                // deepest-first.
                for (int i = indexes.Count; i <= index; i++)
                {
                    indexes.Add(null);
                }
                indexes[index] = indexValue;
            }

            public IndexedTraceBase Value
            {
                get
                {
                    return value;
                }
            }

            public string Error
            {
                get
                {
                    return error;
                }
            }

            public object[] Indexes
            {
                get
                {
                    return indexes.ToArray();
                }
            }

            public Limits.LimitsResult Status
            {
                get
                {
                    return status;
                }
            }

            public string LimitsString
            {
                get
                {
                    return limitsString;
                }
            }

        }

        /// <summary>
        /// The value exactly as passed to the constructor, kept so ToString can still show
        /// something when conversion yields nothing.
        /// </summary>
        object value;
        /// <summary>
        /// The converted form, or null when there was an error, no definition, a null value, or a
        /// conversion that failed or threw.
        /// </summary>
        object resultValue;
        /// <summary>
        /// Null unless the definition has Indexes and the converted value has one of the wrapper
        /// shapes CreateIndexedResultValue accepts.
        /// </summary>
        List<IndexedResultObject> indexedResultValue;
        string error;
        ResultDefinition resultDefinition;
        /// <summary>
        /// Set only by CreateResultValue for non-indexed trace definitions; ToString reads it to
        /// choose the trace formatter.
        /// </summary>
        bool isTraceResult;

        /// <summary>
        /// Construct a ResultObject. This holds the returned results in the form required to be used by Maestro and sent to the logger.
        /// </summary>
        /// <param name="value">Returned result from instrument driver.</param>
        /// <param name="error">Error associated with return from instrument driver.</param>
        /// <param name="resultDefinition">Holds the definition of the result type.</param>
        public ResultObject(object value, string error, ResultDefinition resultDefinition)
        {
            // All three fields must be assigned before CreateResultValue, which reads them rather
            // than taking parameters.
            this.error = error;
            this.value = value;
            this.resultDefinition = resultDefinition;

            // Every exception thrown while converting, including casts and reflection failures
            // deep in the recursion, is absorbed here and only leaves resultValue null.
            try
            {
                resultValue = CreateResultValue();
            }
            catch
            {
                resultValue = null;
            }

            // Even with Indexes defined, CreateIndexedResultValue can return null, so
            // IsIndexedResult may be false for an indexed definition whose value failed to
            // convert.
            if (resultDefinition != null && resultDefinition.Indexes != null)
            {
                indexedResultValue = CreateIndexedResultValue(resultValue);
            }
        }

        public object RawValue
        {
            get
            {
                return value;
            }
        }

        public object ResultValue
        {
            get
            {
                return resultValue;
            }
        }

        public string Error
        {
            get
            {
                return error;
            }
        }

        public List<IndexedResultObject> IndexedResult
        {
            get
            {
                return indexedResultValue;
            }
        }

        public bool IsIndexedResult
        {
            get
            {
                return indexedResultValue != null;
            }
        }

        /// <summary>
        /// Accepts three shapes: a single IndexedResultWrapper, or a non-empty array whose first
        /// element is an IndexedResultWrapper or an IndexedTraceWrapper. Every element of an array
        /// must match the kind of the first, otherwise the whole list becomes null rather than
        /// partial.
        /// </summary>
        List<IndexedResultObject> CreateIndexedResultValue(object v)
        {
            List<IndexedResultObject> objects = new List<IndexedResultObject>();

            // A null input gives null, not an empty list, which keeps IsIndexedResult false.
            if (v == null)
            {
                return null;
            }

            IndexedResultWrapper irv = v as IndexedResultWrapper;
            if (irv != null)
            {
                // In this single-wrapper case the index tuple is read back from the wrapped object
                // through IndexedObjectHelper, not taken from the wrapper's own list.
                objects.Add(new IndexedResultObject(IndexedObjectHelper.GetIndexes(irv.Value), irv.Value, irv.Error, resultDefinition, irv.Status, irv.LimitsString));
                return objects;
            }

            // An empty array, such as the empty IndexedResultWrapper[] produced when no entries
            // were built, also gives null.
            if (!v.GetType().IsArray || ((Array)v).Length == 0)
            {
                return null;
            }

            Object o = ((Array)v).GetValue(0);
            irv = o as IndexedResultWrapper;
            if (irv != null)
            {
                foreach (object v2 in (Array)v)
                {
                    irv = v2 as IndexedResultWrapper;
                    if (irv == null)
                    {
                        return null;
                    }
                    // Here the wrapper's own list is used; it was filled level by level as
                    // ConstructIndexedType unwound.
                    objects.Add(new IndexedResultObject(irv.Indexes, irv.Value, irv.Error, resultDefinition, irv.Status, irv.LimitsString));
                }
                return objects;
            }

            IndexedTraceWrapper irt = o as IndexedTraceWrapper;
            if (irt != null)
            {
                foreach (object v2 in (Array)v)
                {
                    irt = v2 as IndexedTraceWrapper;
                    if (irt == null)
                    {
                        return null;
                    }
                    // Because irt.Value is statically an IndexedTraceBase, the trace constructor
                    // overload runs and the entry's value becomes an X/Y pair.
                    objects.Add(new IndexedResultObject(irt.Indexes, irt.Value, irt.Error, resultDefinition, irt.Status, irt.LimitsString));
                }
                return objects;
            }

            return null;
        }

        /// <summary>
        /// The null checks come first so that none of the converters sees an error case or a
        /// missing definition. Indexes are tested before IsTrace, so an indexed trace takes the
        /// indexed path and isTraceResult stays false; its entries are then formatted as traces by
        /// IndexedResultObject.
        /// </summary>
        object CreateResultValue()
        {
            if (error != null)
            {
                return null;
            }

            if (resultDefinition == null)
            {
                return null;
            }

            if (value == null)
            {
                return null;
            }

            if (resultDefinition.Indexes != null)
            {
                // Starts the recursion at level 0; each deeper level is reached through
                // ConstructIndexedType.
                return ConstructIndexedArray(value, resultDefinition, 0);
            }
            
            if (resultDefinition.IsTrace)
            {
                isTraceResult = true;
                return ConstructTraceType(value, resultDefinition);
            }
            
            return ProcessValue(value, resultDefinition.Type);
        }

        /// <summary>
        /// Null passes through as null. Array types are converted element by element; every other
        /// type goes to the single-value conversion.
        /// </summary>
        object ProcessValue(object value, Type objectType)
        {
            if (value == null)
            {
                return null;
            }
            
            if (objectType.IsArray)
            {
                return ConstructArrayType(value, objectType);
            }
            
            return ConstructValueType(value, objectType);
        }

        /// <summary>
        /// Converts one level of an indexed result. The input is a single IndexedResult or an array
        /// of them. Each element goes to ConstructIndexedType, whose result may be one wrapper or
        /// an array of wrappers from deeper levels, and all results are flattened into one list.
        /// Example: two channels with three frequencies each give three wrappers per channel at
        /// level 1, and six wrappers at level 0.
        /// </summary>
        Array ConstructIndexedArray(object value, ResultDefinition resultDefinition, int index)
        {
            if (value == null)
            {
                return null;
            }

            ArrayList constructedValues = new ArrayList();

            if (!value.GetType().IsArray)
            {
                // A null from ConstructIndexedType, such as a non-IndexedResult element or an
                // unparsable index string, discards the whole level, not just this element.
                object cv = ConstructIndexedType(value, resultDefinition, index);
                if (cv == null)
                {
                    return null;
                }
                if (cv.GetType().IsArray)
                {
                    constructedValues.AddRange((Array)cv);
                }
                else
                {
                    constructedValues.Add(cv);
                }
            }
            else
            {
                foreach (object v in (Array)value)
                {
                    object cv = ConstructIndexedType(v, resultDefinition, index);
                    if (cv == null)
                    {
                        return null;
                    }
                    if (cv.GetType().IsArray)
                    {
                        constructedValues.AddRange((Array)cv);
                    }
                    else
                    {
                        constructedValues.Add(cv);
                    }
                }
            }

            if (constructedValues.Count > 0)
            {
                // The array is typed after the first element so that the IndexedResultWrapper[]
                // and IndexedTraceWrapper[] casts in ConstructIndexedType succeed; a mix of
                // wrapper kinds makes ToArray throw, and the constructor's catch turns that into a
                // null result.
                return constructedValues.ToArray(constructedValues[0].GetType());
            }
            else
            {
                // With nothing collected an empty IndexedResultWrapper[] comes back instead of
                // null, so a parent level sees an empty but valid array.
                return constructedValues.ToArray(typeof(IndexedResultWrapper));
            }
        }
        
        /// <summary>
        /// Converts one IndexedResult at level index. The definition's Type must be an array whose
        /// element type derives from IndexedTraceBase or IndexedObjectBase. Error entries
        /// short-circuit to value-less wrappers. Levels above the deepest recurse and then stamp
        /// their index onto every returned wrapper. The deepest level builds an instance of the
        /// element type, sets its index and stores the converted value.
        /// </summary>
        object ConstructIndexedType(object value, ResultDefinition resultDefinition, int index)
        {
            IndexedResult ir = value as IndexedResult;
            if (ir == null)
            {
                // Value is not expected to be indexed.
                return null;
            }
            if (!resultDefinition.Type.IsArray)
            {
                // Value is not expected to be an array.
                return null;
            }
            // A null index throws on GetType here, and the exception reaches the constructor's
            // catch.
            object indexValue = ir.Index;
            if (indexValue.GetType() == typeof(string))
            {
                try
                {
                    // String index values are parsed into the IndexType of this level's
                    // definition; if parsing fails the entry is dropped as null, which in turn
                    // drops its level.
                    indexValue = TypeConversion.ConvertDisplayStringToType((string)indexValue, resultDefinition.Indexes[index].IndexType);
                }
                catch
                {
                    return null;
                }
            }
            
            bool isTrace = false;
            // The array element type of the definition decides whether this becomes a trace or an
            // object wrapper.
            Type type = resultDefinition.Type.GetElementType();
            if (typeof(IndexedTraceBase).IsAssignableFrom(type))
            {
                isTrace = true;
            }
            else if (!typeof(IndexedObjectBase).IsAssignableFrom(type))
            {
                // Cannot be converted to expected type.
                return null;
            }
            // Holds the error string; a non-null value means no conversion is attempted for this
            // entry.
            string toString = ir.ErrorString;

            if (toString != null)
            {
                if (isTrace)
                {
                    // Error entries keep their index, status and limits text but no value object,
                    // so IndexedResultObject later shows the error text in place of the value.
                    return new IndexedTraceWrapper(null, toString, index, indexValue, ir.Status, ir.LimitsString);
                }
                else
                {
                    return new IndexedResultWrapper(null, toString, index, indexValue, ir.Status, ir.LimitsString);
                }
            }
                                                
            // Above the deepest level, the value of this IndexedResult holds the IndexedResults of
            // the next level.
            if (index < resultDefinition.Indexes.Count - 1)
            {
                // Recursive.
                Array v = ConstructIndexedArray(ir.Value, resultDefinition, index + 1);
                // When the deeper level fails, this entry is still kept as a wrapper without a
                // value; since the error check above passed, its error text is null too.
                if (v == null)
                {
                    if (isTrace)
                    {
                        return new IndexedTraceWrapper(null, toString, index, indexValue, ir.Status, ir.LimitsString);
                    }
                    else
                    {
                        return new IndexedResultWrapper(null, toString, index, indexValue, ir.Status, ir.LimitsString);
                    }
                }
                // Deeper levels return wrappers of one kind; this level's index is written into
                // each of them before they are passed up, which is how the wrappers collect their
                // full index tuple.
                IndexedResultWrapper[] irs = v as IndexedResultWrapper[];
                if (irs != null)
                {
                    foreach (IndexedResultWrapper irv in irs)
                    {
                        irv.SetIndex(index, indexValue);
                    }
                    return irs;
                }
                IndexedTraceWrapper[] irt = v as IndexedTraceWrapper[];
                if (irt == null)
                {
                    return null;
                }
                foreach (IndexedTraceWrapper irv in irt)
                {
                    irv.SetIndex(index, indexValue);
                }
                return irt;
                
            }

            // The deepest level for object results; any exception within it gives null for this
            // entry rather than propagating.
            if (!isTrace)
            {
                try
                {
                    object o;
                    try
                    {
                        // Non-primitive, non-enum value types with a bool constructor are created
                        // with true. If CreateInstance still reports MissingMethodException, a
                        // default instance is made instead.
                        if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.GetConstructor(new Type[] { typeof(bool) }) != null)
                        {
                            try
                            {
                                o = Activator.CreateInstance(type, true);
                            }
                            catch (MissingMethodException)
                            {
                                o = Activator.CreateInstance(type);
                            }
                        }
                        else
                        {
                            o = Activator.CreateInstance(type);
                        }
                    }
                    catch
                    {
                        return null;
                    }

                    IndexedObjectBase ibo = o as IndexedObjectBase;
                    if (ibo == null)
                    {
                        // Cannot be converted to expected type.
                        return null;
                    }

                    // The leaf writes its own level's index into the object; outer levels are
                    // added through the wrappers' SetIndex as the recursion returns.
                    IndexedObjectHelper.SetIndex(ibo, index, indexValue);

                    // IndexedObjectTypeAttribute supplies the type in which the element type
                    // stores its value, which may differ from what the raw value holds.
                    Type valuetype = IndexedObjectTypeAttribute.GetValueType(type);

                    // When both sides are arrays with different element types, each element is
                    // converted on its own, unwrapping nested IndexedResult elements first.
                    // Example: a raw int[] stored into a double[] value type converts each int to
                    // double. A null raw value throws here, and the catch below turns it into
                    // null.
                    if (valuetype.IsArray && (ir.Value).GetType().IsArray &&
                        valuetype.GetElementType() != (ir.Value).GetType().GetElementType())
                    {
                        Array array = (Array)ir.Value;
                        Array newArray = (Array)Activator.CreateInstance(valuetype, array.Length);
                        for (int i = 0; i < array.Length; i++)
                        {
                            object v = array.GetValue(i);
                            if (v is IndexedResult)
                            {
                                v = (v as IndexedResult).Value;
                            }
                            Type et = valuetype.GetElementType();
                            newArray.SetValue(Convert.ChangeType(ConstructValueType(v, et), et), i);
                        }
                        IndexedObjectHelper.SetValue(ibo, newArray);
                    }
                    else
                    {
                        // Matching element types, or non-array values, go through the ordinary
                        // ProcessValue dispatch.
                        IndexedObjectHelper.SetValue(ibo, ProcessValue(ir.Value, valuetype));
                    }

                    // toString is always null at this point, since error entries returned earlier.
                    return new IndexedResultWrapper(ibo, toString, index, indexValue, ir.Status, ir.LimitsString);
                }
                catch
                {
                    return null;
                }
            }
            else
            {

                // A trace leaf whose value is missing or not a TraceResult still produces a
                // value-less wrapper, so the entry stays in the list.
                if (ir.Value == null || ir.Value.GetType() != typeof(TraceResult))
                {
                    return new IndexedTraceWrapper(null, toString, index, indexValue, ir.Status, ir.LimitsString);
                }

                object o;

                try
                {
                    // Unlike the object branch, trace types are only created through their
                    // parameterless constructor.
                    o = Activator.CreateInstance(type);
                }

                catch
                {
                    return null;
                }

                IndexedTraceBase ibo = o as IndexedTraceBase;
                if (ibo == null)
                {
                    // Cannot be converted to expected type.
                    return null;
                }

                // This branch is only reached at the deepest level, so the test holds for any
                // non-empty Indexes list; with an empty list, index 0 fails the test and null
                // comes back.
                if (index != resultDefinition.Indexes.Count - 1)
                {
                    return null;
                }

                IndexedTraceHelper.SetIndex(ibo, index, indexValue);

                TraceResult tr = ir.Value as TraceResult;

                Array sourceXArray = tr.XValue;
                Array sourceYArray = tr.YValue;
                // Both axes are copied into new double arrays; Array.Copy widens primitive element
                // types such as int or float, and throws for element types it cannot widen, an
                // exception the constructor's catch absorbs.
                double[] xput = new double[sourceXArray.Length];
                double[] yput = new double[sourceYArray.Length];

                Array.Copy(sourceXArray, xput, sourceXArray.Length);
                Array.Copy(sourceYArray, yput, sourceYArray.Length);
                
                IndexedTraceHelper.SetValue(ibo, xput, yput);

                return new IndexedTraceWrapper(ibo, toString, index, indexValue, ir.Status, ir.LimitsString);
            }
        }

        /// <summary>
        /// Converts a non-indexed trace: both axes are converted with the definition's array Type,
        /// and the pair is returned as an array of that type. Example: Type double[] gives a
        /// double[][] of {x, y}. A raw value that is not a TraceResult, or an axis that converts to
        /// nothing, gives null.
        /// </summary>
        object ConstructTraceType(object value, ResultDefinition resultDefinition)
        {
            TraceResult tr = value as TraceResult;
            if (tr == null)
            {
                return null;
            }

            ArrayList al = new ArrayList();

            object o = ConstructArrayType(tr.XValue, resultDefinition.Type);
            if (o == null)
            {
                return null;
            }
            al.Add(o);

            o = ConstructArrayType(tr.YValue, resultDefinition.Type);
            if (o == null)
            {
                return null;
            }
            al.Add(o);

            // The two-element shape is what ToString checks before it calls the trace formatter.
            return al.ToArray(resultDefinition.Type);
        }

        /// <summary>
        /// A non-array input becomes a one-element array. Elements that are IndexedResult are
        /// reduced to their value, so their index is lost. Elements that convert to null are
        /// skipped, so the output can be shorter than the input. Example: object[] {1, null, 2}
        /// with double[] gives double[] {1.0, 2.0}. If nothing survives, null comes back.
        /// </summary>
        object ConstructArrayType(object value, Type objectType)
        {
            // This only supports one dimensional Arrays.

            ArrayList constructedValues = new ArrayList();
            Type elementType = objectType.GetElementType();
            if (value.GetType().IsArray)
            {
                foreach (object v in (Array)value)
                {
                    object v2 = v;
                    if (v2 is IndexedResult)
                    {
                        v2 = (v2 as IndexedResult).Value;
                    }
                    object cv = ProcessValue(v2, elementType);
                    if (cv != null)
                    {
                        constructedValues.Add(cv);
                    }
                }
            }
            else
            {
                object cv = ProcessValue(value, elementType);
                if (cv != null)
                {
                    constructedValues.Add(cv);
                }
            }
            if (constructedValues.Count == 0)
            {
                return null;
            }
            // The array is typed by the element type so that it matches the definition's array
            // Type.
            return constructedValues.ToArray(elementType);
        }

        object ConstructValueType(object value, Type objectType)
        {
            // An enum can only come from a string, or from a bool when the target is AFBOOL, which
            // goes through its "True" or "False" text; any other raw type gives null.
            if (objectType.IsEnum)
            {
                if (value is string)
                {
                    return TypeConversion.ConvertStringToType((string)value, objectType);
                }
                if (value is bool && objectType == typeof(AFBOOL))
                {
                    return TypeConversion.ConvertStringToType(value.ToString(), objectType);
                }
                return null;
            }
            // Every non-primitive value type is treated as a struct, so it converts only from a
            // StructResult. This includes decimal and DateTime, which give null for any other
            // input.
            if (objectType.IsValueType && !objectType.IsPrimitive)
            {
                return ConstructStructType(value, objectType);
            }
            // Strings are parsed by TypeConversion; all other values use Convert.ChangeType, which
            // throws when no conversion exists, an exception the constructor's catch absorbs.
            if (value is string)
            {
                return TypeConversion.ConvertStringToType((string)value, objectType);
            }
            return Convert.ChangeType(value, objectType);
        }
        
        /// <summary>
        /// Creates the struct with the same bool-constructor preference as the indexed path, then
        /// fills fields from the StructResult members. Members without a matching field are
        /// skipped. A member whose value fails to convert discards the whole struct as null.
        /// </summary>
        object ConstructStructType(object value, Type objectType)
        {
            StructResult sv = value as StructResult;
            if (sv == null)
            {
                return null;
            }
            object o;
            try
            {
                if (objectType.GetConstructor(new Type[] { typeof(bool) }) != null)
                {
                    try
                    {
                        o = Activator.CreateInstance(objectType, true);
                    }
                    catch (MissingMethodException)
                    {
                        o = Activator.CreateInstance(objectType);
                    }
                }
                else
                {
                    o = Activator.CreateInstance(objectType);
                }
            }
            catch
            {
                return null;
            }
            foreach (StructResultMember m in sv.Members)
            {
                try
                {
                    FieldInfo fi = null;
                    // Only non-public instance fields are searched, matched by name without regard
                    // to case, so a member whose field is public finds no match and is skipped.
                    foreach (FieldInfo fi2 in objectType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (String.Compare(fi2.Name, m.MemberName, true) == 0)
                        {
                            fi = fi2;
                            break;
                        }
                    }
                    if (fi == null)
                    {
                        continue;
                    }
                    object v = m.Value;
                    // The same conversion rules as ConstructValueType apply, without its enum and
                    // struct dispatch: strings are parsed, bool becomes AFBOOL through its text,
                    // and everything else goes through Convert.ChangeType.
                    if (v is string)
                    {
                        v = TypeConversion.ConvertStringToType((string)v, fi.FieldType);
                    }
                    else if (v is bool && fi.FieldType == typeof(AFBOOL))
                    {
                        v = TypeConversion.ConvertStringToType(v.ToString(), fi.FieldType);
                    }
                    else
                    {
                        v = Convert.ChangeType(v, fi.FieldType);
                    }
                    // o holds the boxed struct, and FieldInfo.SetValue changes that boxed copy,
                    // which is the object returned below.
                    fi.SetValue(o, v);
                }
                catch
                {
                    return null;
                }
            }
            return o;
        }

        /// <summary>
        /// Convert the Result object into a form that can be used in the Results View.
        /// </summary>
        /// <returns>String to display in the Results View.</returns>
        public override string ToString()
        {
            // Check for return error states.
            if (error != null)
            {
                return error;
            }
            // The converted value is preferred over the raw one; a non-indexed trace first tries
            // the trace formatter on its {x, y} pair.
            if (resultValue != null)
            {
                if (isTraceResult && resultValue.GetType().IsArray && ((Array)resultValue).Length == 2)
                {
                    string s = TypeConversion.ConvertTraceToDisplayString(((Array)resultValue).GetValue(0), ((Array)resultValue).GetValue(1));
                    if (s != null)
                    {
                        return s;
                    }
                }
                return CreateDisplayString(resultValue, resultDefinition);
            }
            // The fallback when there was no definition or conversion gave null: the raw value is
            // shown as it is, and a null raw value returns null.
            string toString = null;
            if (value != null)
            {
                if (value.GetType().IsArray)
                {
                    // Can't really display traces.
                    int c = 0;
                    foreach (object v in (Array)value)
                    {
                        // At most 50 elements are shown. Example: a 60-element raw array prints 50
                        // values followed by ", ...".
                        if (c >= 50)
                        {
                            toString += ", ...";
                            break;
                        }
                        c++;
                        if (toString == null)
                        {
                            toString = TypeConversion.ConvertTypeToDisplayString(v);
                        }
                        else
                        {
                            toString += ", " + TypeConversion.ConvertTypeToDisplayString(v);
                        }
                    }
                }
                else
                {
                    // Non-array raw values still get units and scaling from the definition.
                    toString = CreateDisplayString(value, resultDefinition);
                }
            }
            return toString;
        }

        /// <summary>
        /// Appends the multiplier prefix and unit text when the definition has units; without a
        /// definition or with Units.None the value is formatted bare. Unless SuppressScaling is
        /// set, scalar integer and floating values are rescaled to a better prefix; arrays and
        /// other types keep the definition's multiplier but still get the suffix.
        /// </summary>
        static string CreateDisplayString(object v, ResultDefinition resultDefinition)
        {
            string s;
            if (resultDefinition != null && resultDefinition.Units != Units.None)
            {
                Multiplier mult = resultDefinition.Multiplier;
                Units units = resultDefinition.Units;
                if (!resultDefinition.SuppressScaling)
                {
                    Type type = v.GetType();
                    if (type == typeof(byte) || type == typeof(UInt16) || type == typeof(UInt32) || type == typeof(UInt64))
                    {
                        // Unsigned types are widened to UInt64 and passed to GetIdealMultiplier as
                        // a double. Example: an Int32 12500 with Unity and a unit that allows
                        // scaling gets factor 0.001 and the next multiplier, so v becomes the
                        // double 12.5.
                        UInt64 t = Convert.ToUInt64(v);
                        double factor;
                        mult = GetIdealMultiplier(t, units, mult, out factor);
                        // When the multiplier did not change the factor is 1 and v keeps its
                        // original type, so integers still print as integers.
                        if (mult != resultDefinition.Multiplier)
                        {
                            v = t * factor;
                        }
                    }
                    else if (type == typeof(SByte) || type == typeof(Int16) || type == typeof(Int32) || type == typeof(Int64))
                    {
                        Int64 t = Convert.ToInt64(v);
                        double factor;
                        mult = GetIdealMultiplier(t, units, mult, out factor);
                        if (mult != resultDefinition.Multiplier)
                        {
                            v = t * factor;
                        }
                    }
                    else if (type == typeof(Single) || type == typeof(Double))
                    {
                        double t = Convert.ToDouble(v);
                        double factor;
                        mult = GetIdealMultiplier(t, units, mult, out factor);
                        if (mult != resultDefinition.Multiplier)
                        {
                            v = t * factor;
                        }
                    }
                }
                s = CreateDisplayString(v);
                TypeConverter tc = TypeDescriptor.GetConverter(units);
                TypeConverter tc2 = TypeDescriptor.GetConverter(mult);
                // The suffix is the multiplier text followed directly by the unit text, each from
                // its enum's TypeConverter, after one space.
                s += String.Format(" {0}{1}", tc2.ConvertToString(mult), tc.ConvertToString(units));
            }
            else
            {
                s = CreateDisplayString(v);
            }
            return s;
        }

        /// <summary>
        /// Joins array elements with ", ". The 400-character limit is checked before each element
        /// is appended, so the text can run past 400 by one element before ", ..." ends it.
        /// </summary>
        static string CreateDisplayString(object value)
        {
            Type type = value.GetType();
            if (type.IsArray)
            {
                string toString = "";
                foreach (object v in (Array)value)
                {
                    if (toString.Length > 400)
                    {
                        toString += ", ...";
                        break;
                    }
                    if (toString.Length != 0)
                    {
                        toString += ", ";
                    }
                    toString += TypeConversion.ConvertTypeToDisplayString(v);
                }
                return toString;
            }
            return TypeConversion.ConvertTypeToDisplayString(value);
        }

        /// <summary>
        /// Picks the unit prefix for display and returns the factor to apply to the raw value. The
        /// first AllowScalingAttribute on the Units enum field supplies the allowed range; with no
        /// attribute, or AllowScaling false, the incoming multiplier comes back with factor 1.
        /// Example: 12500 with multiplier Unity gives factor 0.001 and the next multiplier up, so
        /// 12.5 is shown.
        /// </summary>
        private static Multiplier GetIdealMultiplier(double val, Units units, Multiplier multiplier, out double factor)
        {
            // This is our default factor, so if no changes are made we can just return.
            factor = 1;

            // This function needs the allowed multipliers for the Units to make an ideal decision.
            // This is extracted from an attribute of the Units.
            bool allowScaling = false;
            Multiplier minMultiplier = Multiplier.Unity;
            Multiplier maxMultiplier = Multiplier.Unity;

            // The attribute is found through the enum field with the same name; a Units value
            // without a named field yields null and no scaling.
            FieldInfo fi = typeof(Units).GetField(units.ToString());
            if (fi != null)
            {
                object[] attributes = fi.GetCustomAttributes(typeof(AllowScalingAttribute), false);
                // Only the first AllowScalingAttribute is read.
                foreach (AllowScalingAttribute att in attributes)
                {
                    allowScaling = att.AllowScaling;
                    minMultiplier = att.MinMultiplier;
                    maxMultiplier = att.MaxMultiplier;
                    break;
                }
            }

            if (allowScaling == false)
            {
                return multiplier;
            }

            // Basically we'll scale so that val lies in the range 1 <= val <= 1000.
            while (Math.Abs(val) > 1000)
            {
                // Each pass divides by 1000 and moves one enum step up. Example: 5,000,000 with
                // Unity and a maximum two steps up becomes 5000, then 5, and stops at the maximum.
                factor /= 1000;
                val /= 1000;
                multiplier++;
                // The check comes after the step, so a start already at or above maxMultiplier
                // still moves up once; a value at the maximum may remain above 1000.
                if (multiplier >= maxMultiplier)
                {
                    break;
                }
            }
            // Suppress low numbers
            while (Math.Abs(val) < 1 && multiplier > minMultiplier)
            {
                // Only runs when the upper loop did not, since dividing a value above 1000 leaves
                // it above 1. Zero always satisfies the test and walks down to minMultiplier.
                // Example: 0.0042 with Unity becomes 4.2 one step down, if that step is allowed.
                factor *= 1000;
                val *= 1000;
                multiplier--;
            }
            return multiplier;
        }
    }

    /// <summary>
    /// Raw holder for one indexed entry as produced before conversion. Its value may be a plain
    /// value, an array of IndexedResult for the next level, a TraceResult or a StructResult;
    /// ConstructIndexedType reads all five fields and passes status and limits text on unchanged.
    /// </summary>
    class IndexedResult
    {
        object value;
        object index;
        string errorString;
        Limits.LimitsResult status;
        string limitsString;

        /// <summary>
        /// Constructor used for return values that are Indexed. 
        /// Holds an index (either int or string) and the result.
        /// </summary>
        /// <param name="index">Index (either int or string)</param>
        /// <param name="value">Result value corresponding to index</param>
        /// <param name="errorString">Error string associated with result</param>
        /// <param name="status">Status of result. Used for Limit checking.</param>
        /// <param name="limitsString">Limits string.</param>
        public IndexedResult(object index, object value, string errorString, Limits.LimitsResult status, string limitsString)
        {
            this.index = index;
            this.value = value;
            this.errorString = errorString;
            this.status = status;
            this.limitsString = limitsString;
        }

        public object Value
        {
            get
            {
                return value;
            }
        }

        public object Index
        {
            get
            {
                return index;
            }
        }

        public string ErrorString
        {
            get
            {
                return errorString;
            }
        }

        public Limits.LimitsResult Status
        {
            get
            {
                return status;
            }
        }

        public string LimitsString
        {
            get
            {
                return limitsString;
            }
        }

        /// <summary>
        /// Create a Display String to be used in the UI.
        /// </summary>
        /// <returns>Display string</returns>
        public override string ToString()
        {
            // Renders "index = value". Error text replaces the value, a null value shows as "-",
            // and nested holders use their own ToString, so deeper levels render recursively.
            string tostring = TypeConversion.ConvertTypeToDisplayString(index);
            string s;
            if (errorString != null)
            {
                s = errorString;
            }
            else if (value == null)
            {
                s = "-";
            }
            else if (value.GetType() == typeof(IndexedResult) || value.GetType() == typeof(StructResult) || value.GetType() == typeof(TraceResult))
            {
                s = value.ToString();
            }
            else
            {
                s = TypeConversion.ConvertTypeToDisplayString(value);
            }

            return String.Format("{0} = {1}", tostring, s);
        }
    }

    /// <summary>
    /// One named field value of a struct result; ConstructStructType matches MemberName against
    /// non-public field names without regard to case.
    /// </summary>
    class StructResultMember
    {
        string memberName;
        object value;

        /// <summary>
        /// Constructor for Result Struct Members
        /// </summary>
        /// <param name="memberName">Member name</param>
        /// <param name="value">Member value</param>
        public StructResultMember(string memberName, object value)
        {
            this.memberName = memberName;
            this.value = value;
        }

        public object Value
        {
            get
            {
                return value;
            }
        }

        public string MemberName
        {
            get
            {
                return memberName;
            }
        }

        /// <summary>
        /// Display string for structure members.
        /// </summary>
        /// <returns>Display String</returns>
        public override string ToString()
        {
            string s;
            // A null value makes GetType throw here, since no null check precedes it.
            if (value.GetType() == typeof(IndexedResult) || value.GetType() == typeof(StructResult) || value.GetType() == typeof(TraceResult))
            {
                s = value.ToString();
            }
            else
            {
                s = TypeConversion.ConvertTypeToDisplayString(value);
            }
            return String.Format("{0} = {1}", memberName, s);
        }
    }

    /// <summary>
    /// Ordered members of a struct result, consumed by ConstructStructType and rendered as
    /// comma-separated "name = value" pairs.
    /// </summary>
    class StructResult
    {
        List<StructResultMember> members;

        public StructResult(List<StructResultMember> members)
        {
            this.members = members;
        }

        public List<StructResultMember> Members
        {
            get
            {
                return members;
            }
        }

        /// <summary>
        /// Output string for Structure Results
        /// </summary>
        /// <returns>Display String</returns>
        public override string ToString()
        {
            string toString = "";
            foreach (StructResultMember v in members)
            {
                if (toString.Length != 0)
                {
                    toString += ", ";
                }
                toString += v.ToString();
            }
            return toString;
        }
    }

    /// <summary>
    /// Paired X and Y axes of a trace. The arrays may differ in length or element type; the
    /// converters copy or convert each axis separately.
    /// </summary>
    class TraceResult
    {
        Array xValue;
        Array yValue;

        /// <summary>
        /// Contructor for Trace Type Results
        /// </summary>
        /// <param name="xValue">The X Axis Array</param>
        /// <param name="yValue">The Y Axis Array</param>
        public TraceResult(Array xValue, Array yValue)
        {
            this.xValue = xValue;
            this.yValue = yValue;
        }

        public Array XValue
        {
            get
            {
                return xValue;
            }
        }

        public Array YValue
        {
            get
            {
                return yValue;
            }
        }

        /// <summary>
        /// Output string for Trace Type Results
        /// </summary>
        /// <returns>Display String</returns>
        public override string ToString()
        {
            // Limit output to 50 points.
            int length = Math.Min(xValue.Length, yValue.Length);
            // Only the shorter axis length is used, and output stops at 50 pairs without an
            // ellipsis. Example: 80 points give 50 "{x, y}" pairs, each number in G6 format.
            int outLength = length;
            if (outLength > 50)
            {
                outLength = 50;
            }
            string ts = "";
            for (int i = 0; i < outLength; i++)
            {
                if (ts.Length != 0)
                {
                    ts += ", ";
                }
                ts += "{" + String.Format("{0:G6}, {1:G6}", xValue.GetValue(i), yValue.GetValue(i)) + "}";
            }
            return ts;
        }

    }

}
