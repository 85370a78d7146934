/*
 * Forwards events from the native result writer to registered managed writers, keyed by native
 * handle. Each creation event fans out to every writer, or to every parent context, and stores the
 * resulting list under the new handle. Later events look that list up and call each entry. One
 * lock(this) guards the writer list and both maps. Writer code runs outside it, and every call
 * goes through Call, so one failing writer does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Fenmenia.PXI.Maestro.ResultWriter
{
    /// <summary>
    /// Managed end of the engine's result writer afPtDotNetResultWriter.dll. The engine creates
    /// factories and contexts and writes values, metadata and status through that library, which
    /// calls back into this class; every call is handed on to each registered IResultWriter (to
    /// the factories and contexts they created for the same native handle).
    /// </summary>
    public class DotNetResultWriter
    {
        #region Native bridge

        /// <summary>
        /// Each signature must match the native callback it is installed as. The string parameters
        /// use default delegate marshalling, which is ANSI here.
        /// </summary>
        delegate void FactoryCreatedCallback(IntPtr factoryHandle, string resourceString);
        delegate void FactoryDestroyedCallback(IntPtr factoryHandle);
        delegate void DutContextCreatedCallback(IntPtr factoryHandle, IntPtr contextHandle, int dutIndex);
        delegate void ContextCreatedCallback(IntPtr parentHandle, IntPtr contextHandle, string contextName, int contextType);
        delegate void ContextClosedCallback(IntPtr contextHandle);
        /// <summary>
        /// OnValueWritten copies from values into managed arrays before any writer sees the data,
        /// so writers never hold the native pointer.
        /// </summary>
        delegate void ValueWrittenCallback(IntPtr contextHandle, int valueType, IntPtr values, int count);
        delegate void MetaDataWrittenCallback(IntPtr contextHandle, string name, string value);
        /// <summary>
        /// OnStatusUpdated turns the two update flags into bools, where non-zero is true, and casts
        /// resultStatus to afPtResultWriter_ResultStatus_t.
        /// </summary>
        delegate void StatusUpdatedCallback(IntPtr contextHandle, int updateErrorCode, int dutErrorCode, int updateResultStatus, int resultStatus);

        /// <summary>
        /// Value types of ValueWrittenCallback; a count below 0 means a single value, otherwise an
        /// array of count values.
        /// </summary>
        enum WrittenValueType
        {
            /// <summary>
            /// Member order fixes the numbers 0 to 4 that valueType is matched against, so
            /// inserting or reordering members changes which branch a value takes.
            /// </summary>
            Integer,
            Integer64,
            Double,
            Boolean,
            String,
        }

        /// <summary>
        /// Installs all eight callbacks in one call.
        /// </summary>
        [DllImport("afPtDotNetResultWriter.dll")]
        static extern int afPtDotNetResultWriter_InstallCallbacks(
            FactoryCreatedCallback factoryCreated,
            FactoryDestroyedCallback factoryDestroyed,
            DutContextCreatedCallback dutContextCreated,
            ContextCreatedCallback contextCreated,
            ContextClosedCallback contextClosed,
            ValueWrittenCallback valueWritten,
            MetaDataWrittenCallback metaDataWritten,
            StatusUpdatedCallback statusUpdated);

        [DllImport("afPtDotNetResultWriter.dll")]
        static extern int afPtResultWriter_Context_WriteMetaData(IntPtr contextHandle, string name, string value);

        #endregion

        /// <summary>
        /// Handlers loop over a copy taken by Snapshot, so adding or removing a writer during a
        /// callback does not disturb the loop.
        /// </summary>
        private List<IResultWriter> resultWriters = new List<IResultWriter>();
        /// <summary>
        /// A writer whose CreateFactory threw has no entry, so a list can be shorter than
        /// resultWriters.
        /// </summary>
        private Dictionary<IntPtr, List<IFactory>> factories = new Dictionary<IntPtr, List<IFactory>>();
        /// <summary>
        /// Nulls and throwing creators are left out, so a writer that drops out at one level has no
        /// contexts beneath it either.
        /// </summary>
        private Dictionary<IntPtr, List<IContext>> contexts = new Dictionary<IntPtr, List<IContext>>();
        // The native library keeps only function pointers, so the delegates are held here.
        private Delegate[] callbacks;

        /// <summary>
        /// With connectToEngine set, this instance hands its callbacks to afPtDotNetResultWriter.dll,
        /// so the result writer the engine loads reaches this instance (the last one connected).
        /// </summary>
        public DotNetResultWriter(bool connectToEngine)
        {
            // With false, no callbacks are installed and both maps stay empty, though
            // WriteMetaData still calls into the native library.
            if (connectToEngine)
            {
                // The same delegate instances go into the callbacks field and to the native call.
                FactoryCreatedCallback factoryCreated = OnFactoryCreated;
                FactoryDestroyedCallback factoryDestroyed = OnFactoryDestroyed;
                DutContextCreatedCallback dutContextCreated = OnDutContextCreated;
                ContextCreatedCallback contextCreated = OnContextCreated;
                ContextClosedCallback contextClosed = OnContextClosed;
                ValueWrittenCallback valueWritten = OnValueWritten;
                MetaDataWrittenCallback metaDataWritten = OnMetaDataWritten;
                StatusUpdatedCallback statusUpdated = OnStatusUpdated;
                callbacks = new Delegate[] { factoryCreated, factoryDestroyed, dutContextCreated, contextCreated, contextClosed, valueWritten, metaDataWritten, statusUpdated };
                afPtDotNetResultWriter_InstallCallbacks(factoryCreated, factoryDestroyed, dutContextCreated, contextCreated, contextClosed, valueWritten, metaDataWritten, statusUpdated);
            }
        }

        public void AddResultWriter(IResultWriter resultWriter)
        {
            // The one lock shared by the writer list and both maps.
            lock (this)
            {
                resultWriters.Add(resultWriter);
            }
        }

        public void RemoveResultWriter(IResultWriter resultWriter)
        {
            lock (this)
            {
                resultWriters.Remove(resultWriter);
            }
        }

        /// <summary>
        /// Forgets every factory and context handed out so far; the writers stay registered.
        /// </summary>
        public void Reset()
        {
            // Lists are dropped without closing or destroying anything. Later callbacks for old
            // handles find no entry and do nothing, except that creation under an unknown parent
            // stores an empty list.
            lock (this)
            {
                factories.Clear();
                contexts.Clear();
            }
        }

        /// <summary>
        /// Writes metadata onto the native context (as given to IExtendedContext.OnCloseContext);
        /// the result writer hands it to every writer's context of that handle.
        /// </summary>
        public void WriteMetaData(IntPtr userContextHandle, string name, string value)
        {
            afPtResultWriter_Context_WriteMetaData(userContextHandle, name, value);
        }

        #region Callbacks from the native result writer

        private void OnFactoryCreated(IntPtr factoryHandle, string resourceString)
        {
            // Holds one entry per writer whose CreateFactory returned without throwing, in
            // registration order.
            List<IFactory> list = new List<IFactory>();
            foreach (IResultWriter resultWriter in Snapshot())
            {
                Call(delegate { list.Add(resultWriter.CreateFactory(resourceString)); });
            }
            lock (this)
            {
                // A reused handle overwrites the earlier list.
                factories[factoryHandle] = list;
            }
        }

        private void OnFactoryDestroyed(IntPtr factoryHandle)
        {
            List<IFactory> list;
            lock (this)
            {
                // An unknown handle, never created or dropped by Reset, is ignored.
                if (!factories.TryGetValue(factoryHandle, out list))
                {
                    return;
                }
                // The entry is removed under the lock before the unlocked destroy calls, so a
                // repeated destroy for the same handle finds nothing.
                factories.Remove(factoryHandle);
            }
            foreach (IFactory factory in list)
            {
                Call(delegate { factory.DestroyInstance(); });
            }
        }

        private void OnDutContextCreated(IntPtr factoryHandle, IntPtr contextHandle, int dutIndex)
        {
            List<IContext> list = new List<IContext>();
            List<IFactory> parents;
            lock (this)
            {
                // An unknown factory handle leaves parents null. The ?? then maps the new context
                // handle to an empty list, so later events on it reach no writer.
                factories.TryGetValue(factoryHandle, out parents);
            }
            foreach (IFactory factory in parents ?? new List<IFactory>())
            {
                Call(delegate { AddContext(list, factory.CreateDutContext(dutIndex)); });
            }
            lock (this)
            {
                contexts[contextHandle] = list;
            }
        }

        private void OnContextCreated(IntPtr parentHandle, IntPtr contextHandle, string contextName, int contextType)
        {
            List<IContext> list = new List<IContext>();
            // Each parent context creates its own child, so the child list has entries only where
            // the parent list had them.
            ForEachContext(parentHandle, delegate(IContext parent)
            {
                AddContext(list, parent.CreateContext(contextName, (Common.ResultWriterContextType)contextType));
            });
            lock (this)
            {
                contexts[contextHandle] = list;
            }
        }

        /// <summary>
        /// Each context is first told its handle (IExtendedContext), then closed.
        /// </summary>
        private void OnContextClosed(IntPtr contextHandle)
        {
            // This native handle is the one WriteMetaData expects.
            ForEachContext(contextHandle, delegate(IContext context)
            {
                IExtendedContext extendedContext = context as IExtendedContext;
                if (extendedContext != null)
                {
                    extendedContext.OnCloseContext(contextHandle);
                }
                // Both calls share one Call, so an exception in OnCloseContext skips CloseContext
                // for that context only.
                context.CloseContext();
            });
            lock (this)
            {
                // Only this handle is removed; each child handle needs its own close callback.
                contexts.Remove(contextHandle);
            }
        }

        private void OnValueWritten(IntPtr contextHandle, int valueType, IntPtr values, int count)
        {
            // Count 3 with Double copies three doubles and calls WriteDoubleArray. Count -1 copies
            // one and calls WriteDouble. Count 0 gives empty arrays passed to the array methods.
            bool isArray = count >= 0;
            int length = isArray ? count : 1;
            Action<IContext> write = null;
            // A valueType matching no case leaves write null. Each per-context call then throws
            // inside Call and is discarded, so no writer receives anything.
            switch ((WrittenValueType)valueType)
            {
                case WrittenValueType.Integer:
                    // All contexts receive the same captured array instance.
                    int[] integers = new int[length];
                    Marshal.Copy(values, integers, 0, length);
                    write = delegate(IContext c) { if (isArray) c.WriteIntegerArray(integers); else c.WriteInteger(integers[0]); };
                    break;
                case WrittenValueType.Integer64:
                    long[] integers64 = new long[length];
                    Marshal.Copy(values, integers64, 0, length);
                    write = delegate(IContext c) { if (isArray) c.WriteInteger64Array(integers64); else c.WriteInteger64(integers64[0]); };
                    break;
                case WrittenValueType.Double:
                    double[] doubles = new double[length];
                    Marshal.Copy(values, doubles, 0, length);
                    write = delegate(IContext c) { if (isArray) c.WriteDoubleArray(doubles); else c.WriteDouble(doubles[0]); };
                    break;
                case WrittenValueType.Boolean:
                    bool[] booleans = new bool[length];
                    for (int i = 0; i < length; i++)
                    {
                        // Each element is a 4-byte int at byte offset i*4, and non-zero means
                        // true.
                        booleans[i] = Marshal.ReadInt32(values, i * 4) != 0;
                    }
                    write = delegate(IContext c) { if (isArray) c.WriteBooleanArray(booleans); else c.WriteBoolean(booleans[0]); };
                    break;
                case WrittenValueType.String:
                    string[] strings = new string[length];
                    for (int i = 0; i < length; i++)
                    {
                        // For an array, values points to a table of string pointers read at
                        // i*IntPtr.Size, which is 8 bytes in a 64-bit process. For a single value,
                        // values is itself the string pointer. A null pointer gives a null string.
                        strings[i] = Marshal.PtrToStringAnsi(isArray ? Marshal.ReadIntPtr(values, i * IntPtr.Size) : values);
                    }
                    write = delegate(IContext c) { if (isArray) c.WriteStringArray(strings); else c.WriteString(strings[0]); };
                    break;
            }
            ForEachContext(contextHandle, write);
        }

        private void OnMetaDataWritten(IntPtr contextHandle, string name, string value)
        {
            ForEachContext(contextHandle, delegate(IContext context) { context.WriteMetaData(name, value); });
        }

        private void OnStatusUpdated(IntPtr contextHandle, int updateErrorCode, int dutErrorCode, int updateResultStatus, int resultStatus)
        {
            ForEachContext(contextHandle, delegate(IContext context)
            {
                IUpdateStatusContext statusContext = context as IUpdateStatusContext;
                if (statusContext != null)
                {
                    // Contexts that do not implement IUpdateStatusContext never see status
                    // updates.
                    statusContext.OnUpdateStatus(updateErrorCode != 0, dutErrorCode, updateResultStatus != 0, (afPtResultWriter_ResultStatus_t)resultStatus);
                }
            });
        }

        #endregion

        /// <summary>
        /// Keeping nulls out means later callbacks never call through a null context.
        /// </summary>
        private static void AddContext(List<IContext> list, IContext context)
        {
            if (context != null)
            {
                list.Add(context);
            }
        }

        private List<IResultWriter> Snapshot()
        {
            lock (this)
            {
                // The copy lets callers run writer code without holding the lock.
                return new List<IResultWriter>(resultWriters);
            }
        }

        /// <summary>
        /// The writers are called without the lock held: a writer may wait for the UI thread,
        /// which may be adding or removing a writer.
        /// </summary>
        private void ForEachContext(IntPtr contextHandle, Action<IContext> action)
        {
            List<IContext> list;
            lock (this)
            {
                // Only the lookup is locked. Stored lists are never changed afterwards, only
                // replaced or removed, so reading one unlocked sees a complete list.
                contexts.TryGetValue(contextHandle, out list);
            }
            if (list != null)
            {
                foreach (IContext context in list)
                {
                    Call(delegate { action(context); });
                }
            }
        }

        /// <summary>
        /// A writer's exception must not unwind into the native engine; that writer misses the
        /// call and the others still get it.
        /// </summary>
        private static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
            }
        }
    }
}
