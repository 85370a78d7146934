/*
 * Loads a native test-control DLL at run time, binds its exports to delegates, and wraps them so
 * the UI can create a native instance for a number of DUTs, notify it at the start and end of each
 * DUT, and destroy it. TestControl owns a TestControlLoader and the native handle that Create
 * returns. Every native status passes through ErrorCheck, which turns a negative code into an
 * ApplicationException, using the DLL's own message when it can get one. For each start or end
 * notification, a new DutInterface builds a pinned table of managed callbacks and passes its
 * address to the DLL. During that one call the DLL can read DUT ids and resource strings, or read
 * and rewrite the per-DUT limit results and DUT status. Calls must come in the order constructor,
 * any number of OnStartDut/OnEndDut, then Destroy, which unloads the DLL.
 */
namespace Fenmenia.PXI.Maestro.UI {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Owns the module handle of one loaded DLL and exposes its exports as public delegate fields;
    /// the fields are set only by the constructor and point into the module until Unload frees it.
    /// </summary>
    internal class TestControlLoader
    {
        /// <summary>
        /// Cdecl matches the calling convention of the DLL's exports; the resource string is
        /// marshalled as a null-terminated ANSI string, and the native side writes the new instance
        /// handle back through the ref parameter.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_CreateDelegate (
            [In] int dutCount,
            [In, MarshalAs (UnmanagedType.LPStr)]
            string resourceString,
            ref IntPtr handle);
        public afPtTestControl_CreateDelegate afPtTestControl_Create;



        /// <summary>
        /// Takes the handle that Create wrote back.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_DestroyDelegate (
            IntPtr handle);
        public afPtTestControl_DestroyDelegate afPtTestControl_Destroy;

        

        /// <summary>
        /// cbHandle is the address of a pinned structure built by DutInterface; it is valid only
        /// until this call returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_OnStartDutDelegate (
            [In]
            IntPtr handle,
            [In] int dutIndex,
            [In]
            IntPtr cbHandle);

        public afPtTestControl_OnStartDutDelegate afPtTestControl_OnStartDut;
        

        /// <summary>
        /// Same contract as OnStartDut, but cbHandle points at the end-of-test callback table.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_OnEndDutDelegate (
            [In]
            IntPtr handle,
            [In] int dutIndex,
            [In]
            IntPtr cbHandle);

        public afPtTestControl_OnEndDutDelegate afPtTestControl_OnEndDut;

        

        /// <summary>
        /// The caller supplies a StringBuilder with capacity of at least length; ErrorCheck passes
        /// the length reported by GetErrorMessageLength plus one for the terminator.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_GetErrorMessageDelegate (
            [In] int errorCode,
            [Out, MarshalAs(UnmanagedType.LPStr)]
            StringBuilder errorMsg,
            [In] int length);
        public afPtTestControl_GetErrorMessageDelegate afPtTestControl_GetErrorMessage;



        /// <summary>
        /// Returns zero on success and reports, through length, the message size for errorCode;
        /// ErrorCheck uses it to size the buffer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtTestControl_GetErrorMessageLengthDelegate (
            [In] int errorCode,
            [Out]
            out int length);
        public afPtTestControl_GetErrorMessageLengthDelegate afPtTestControl_GetErrorMessageLength;

        /// <summary>
        /// Win32 entry points used to load the module, look up exports by name, and release the
        /// module.
        /// </summary>
        private class Kernel32
        {
            /// <summary>
            /// The LoadLibrary function maps the specified executable module into the address space of the calling process.
            /// </summary>
            /// <param name="dllToLoad">The name of the module. This can be either a library module (a .dll file) or an executable module (an .exe file).</param>
            /// <returns>If the function succeeds, the return value is a handle to the module. If the function fails, the return value is NULL.</returns>
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string dllToLoad);

            /// <summary>
            /// The GetProcAddress Function retreives the address of an exported function or variable from the specified dynamic-link library (DLL).
            /// </summary>
            /// <param name="hModule">Handle to the DLL module that contains the function. The LoadLibrary or GetModuleHandle function returns this handle.</param>
            /// <param name="procedureName">Pointer to a null-terminated string containing the function name.</param>
            /// <returns>If the function succeeds, the return value is the address of the exported function. If the function fails, the return value is NULL.</returns>
            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

            /// <summary>
            /// The FreeLibrary frees the specified dynamic-link library (DLL) module and decrements the module's load count. When the module's load count reaches zero, the module is unloaded from the address space of the calling process and the handle is no longer valid.
            /// </summary>
            /// <param name="hModule">HMODULE. Handle to the loaded library module. The LoadLibrary or GetModuleHandle function returns this handle.</param>
            /// <returns></returns>
            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }

        #region Internals
        /// <summary>
        /// Binds an export that must exist; a missing one throws.
        /// </summary>
        private Delegate LoadFunction(string functionName, Type delegateType)
        {
            return LoadFunction(functionName, delegateType, false);
        }

        /// <summary>
        /// Looks the name up in the module loaded by the constructor and wraps the raw address in a
        /// delegate of delegateType, which must be one of the delegate types above so the calling
        /// convention and marshalling match the export.
        /// </summary>
        private Delegate LoadFunction(string functionName, Type delegateType, bool canBeMissing)
        {
            IntPtr function = Kernel32.GetProcAddress(dllHandle,
                         functionName);

            // A zero address means the export was not found; canBeMissing chooses between
            // returning null, which leaves the caller's field null, and throwing, which the
            // constructor answers by unloading.
            if (function == IntPtr.Zero)
            {
                if (canBeMissing)
                    return null;
                else
                    throw new ApplicationException(
                      "Missing Test Control entry point: " + functionName);
            }

            // The returned delegate calls straight into the module, so it must not be used after
            // Unload.
            return Marshal.GetDelegateForFunctionPointer(function,
                       delegateType);
        }
        #endregion
        /// <summary>
        /// Releases the module and resets the handle, so a second call skips FreeLibrary; the
        /// delegate fields stay set, so nothing may call them afterwards.
        /// </summary>
        public void Unload()
        {
            if (dllHandle != IntPtr.Zero)
                Kernel32.FreeLibrary(dllHandle);
            dllHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Loads dllName and binds all six exports; if loading or any lookup fails, the catch frees
        /// the module and rethrows, so a failed construction never leaves the DLL loaded.
        /// </summary>
        public TestControlLoader(string dllName)
        {
            try
            {
                dllHandle = Kernel32.LoadLibrary(dllName);
                // LoadLibrary returns zero on failure, for example when the file or one of its
                // dependencies cannot be found.
                if (dllHandle == IntPtr.Zero)
                {
                    throw new ApplicationException(String.Format("Failed to load DLL {0}", dllName));
                }

                // Each lookup uses the two-argument overload, so every one of these exports is
                // required.
                afPtTestControl_Create = (afPtTestControl_CreateDelegate)LoadFunction("afPtTestControl_Create",
                                              typeof(afPtTestControl_CreateDelegate));
                afPtTestControl_Destroy = (afPtTestControl_DestroyDelegate)LoadFunction("afPtTestControl_Destroy",
                                              typeof(afPtTestControl_DestroyDelegate));
                afPtTestControl_OnStartDut = (afPtTestControl_OnStartDutDelegate)LoadFunction("afPtTestControl_OnStartDut",
                                              typeof(afPtTestControl_OnStartDutDelegate));
                afPtTestControl_OnEndDut = (afPtTestControl_OnEndDutDelegate)LoadFunction("afPtTestControl_OnEndDut",
                                              typeof(afPtTestControl_OnEndDutDelegate));
                afPtTestControl_GetErrorMessage = (afPtTestControl_GetErrorMessageDelegate)LoadFunction("afPtTestControl_GetErrorMessage",
                                              typeof(afPtTestControl_GetErrorMessageDelegate));
                afPtTestControl_GetErrorMessageLength = (afPtTestControl_GetErrorMessageLengthDelegate)LoadFunction("afPtTestControl_GetErrorMessageLength",
                                              typeof(afPtTestControl_GetErrorMessageLengthDelegate));
            }
            catch
            {
                // Works even when LoadLibrary itself failed, because Unload skips a zero handle.
                Unload();
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        #region Data
        /// <summary>
        /// Zero means no module is loaded; LoadFunction and Unload both read this.
        /// </summary>
        IntPtr dllHandle = IntPtr.Zero;
        #endregion
    }
}


namespace Fenmenia.PXI.Maestro.UI {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Public wrapper for one native instance; it holds the loader and the native handle for its
    /// whole life and must be finished with Destroy.
    /// </summary>
    public class TestControl
    {
        #region Test control

        /// <summary>
        /// Call this to create a Test Control instance
        /// </summary>
        /// <param name="dllName"></param>
        /// <param name="dutCount"></param>
        public TestControl(string dllName, int dutCount, string resourceString)
        {
            this.resourceString = resourceString;
            // If the loader constructor fails it has already unloaded the DLL, which is why this
            // line sits outside the try.
            loader = new TestControlLoader(dllName);
            try
            {
                // Create fills handle through the ref parameter; a negative status makes
                // ErrorCheck throw, and the catch then unloads the DLL so no module stays loaded
                // for an instance that was never created.
                ErrorCheck(loader.afPtTestControl_Create(dutCount, resourceString, ref handle));
            }
            catch
            {
                loader.Unload();
                throw;
            }
            
        }

        /// <summary>
        /// Call this to destroy the Test Control
        /// </summary>
        public void Destroy()
        {
            try
            {
                // The finally unloads the DLL even when the native Destroy reports an error; after
                // this no other member may be called.
                ErrorCheck(loader.afPtTestControl_Destroy(handle));
            }
            finally
            {
                loader.Unload();
            }
        }

        #endregion

        #region Maestro Interface

        internal void OnStartDut(int dutIndex, List<MaestroDllInterface.DutDefinition> dutDefinitions)
        {
            // A new DutInterface per call keeps callback state, such as the definitions list,
            // local to this one notification.
            DutInterface dutInterface = new DutInterface(loader, handle, dutDefinitions);

            // The status is checked only after DutInterface has released its pins.
            ErrorCheck(dutInterface.OnStartDut(dutIndex));
        }

        /// <summary>
        /// limitsResults may be changed in place by the native side; dutStatus carries a value in
        /// and the possibly updated value back out.
        /// </summary>
        internal void OnEndDut(int dutIndex, List<MaestroDllInterface.DutDefinition> dutDefinitions, List<Limits.LimitsResult> limitsResults, bool aborted, ref int dutStatus)
        {
            DutInterface dutInterface = new DutInterface(loader, handle, dutDefinitions);

            // dutStatus is written back before ErrorCheck runs, so the caller's variable holds the
            // native value even when a negative status then throws.
            ErrorCheck(dutInterface.OnEndDut(dutIndex, limitsResults, aborted, ref dutStatus));
        }

        /// <summary>
        /// Only negative codes are errors; zero and positive values pass silently.
        /// </summary>
        private void ErrorCheck(int status)
        {
            if (status < 0)
            {
                // Fallback text kept when the DLL cannot supply a message.
                string message = string.Format("Eror Code {0}", status);
                int length;
                // Both message calls signal success with zero, and if either fails the fallback
                // text stays. Example: status -7 with a reported length of 12 gives a builder of
                // capacity 13 and a buffer length of 13, leaving room for the terminator.
                if (0 == loader.afPtTestControl_GetErrorMessageLength(status, out length))
                {
                    StringBuilder messageBuilder = new StringBuilder(length + 1);
                    if (0 == loader.afPtTestControl_GetErrorMessage(status, messageBuilder, length + 1))
                        message = messageBuilder.ToString();
                }
                // Thrown for every negative status, whether or not a message was found.
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Class defining the interface for passing per-DUT data between maestro and C# Test Control assembly
        /// </summary>
        private class DutInterface
        {
            #region calls from maestro UI
            #region OnStart
            /// <summary>
            /// The DUT Id for this index
            /// </summary>
            /// <param name="dutIndex"></param>
            /// <returns></returns>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int afPtResultWriter_OnStart_GetDutId(
                [In] int dutIndex,
                [In] IntPtr handle);


            /// <summary>
            /// String length of the resource string. This is in number of Unicode characters not including the null terminator
            /// </summary>
            /// <param name="dutIndex"></param>
            /// <returns></returns>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate int afPtResultWriter_OnStart_GetDutResourceStringLength(
                [In] int dutIndex,
                [In] IntPtr handle);


            /// <summary>
            /// Get resource string
            /// </summary>
            /// <param name="dutIndex"></param>
            /// <param name="buffer"></param>
            /// <param name="length"  >length of the buffer (characters, not bytes)</param>
            /// <param name="handle" ></param>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate void afPtResultWriter_OnStart_GetDutResourceString(
                [In] int dutIndex,
                [Out, In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
                char[] buffer,
                [In] int length,
                [In] IntPtr handle);
            
            

            /// <summary>Function table (estructure of presence means 'supported')</summary>
            private struct AbstractTestControlOnStartFunctionTable_t
            {
                /// <summary>
                /// Holds Marshal.SizeOf of this struct so the native side can tell how many pointer
                /// slots follow; with the default sequential layout that is 16 bytes in a 32-bit
                /// process and 32 in a 64-bit one, where four padding bytes follow this int.
                /// </summary>
                private int structSize;

                /// <summary>
                /// The order of these three fields is the layout the native side reads, so it must
                /// not change.
                /// </summary>
                private System.IntPtr ptr_GetDutId; // ptr to afPtResultWriter_GetDutId
                private System.IntPtr ptr_GetDutResourceStringLength; // ptr to afPtResultWriter_GetDutResourceStringLength
                private System.IntPtr ptr_GetDutResourceString; // ptr to afPtResultWriter_GetDutResourceString

                /// <summary>
                /// Each delegate becomes an unmanaged function pointer that stays valid only while
                /// the delegate is reachable, which OnStartDut ensures with GC.KeepAlive.
                /// </summary>
                public AbstractTestControlOnStartFunctionTable_t (
                    afPtResultWriter_OnStart_GetDutId ptr_GetDutId,
                    afPtResultWriter_OnStart_GetDutResourceStringLength ptr_GetDutResourceStringLength,
                    afPtResultWriter_OnStart_GetDutResourceString ptr_GetDutResourceString)
                {
                    this.structSize = Marshal.SizeOf (typeof (AbstractTestControlOnStartFunctionTable_t));
                    this.ptr_GetDutId = Marshal.GetFunctionPointerForDelegate (ptr_GetDutId);
                    this.ptr_GetDutResourceStringLength = Marshal.GetFunctionPointerForDelegate (ptr_GetDutResourceStringLength);
                    this.ptr_GetDutResourceString = Marshal.GetFunctionPointerForDelegate (ptr_GetDutResourceString);
                }
            }

            /// <summary>
            /// Opaque pointer to AbstractTestControlOnStartFunctionTable_t, and
            /// to some more (private) data that eventuall needs to be passed.
            /// </summary>
            private struct AbstractTestControlOnStartStruct_t
            {
                /// <summary>
                /// Address of the pinned function table; OnStartDut passes the address of this
                /// struct, not of the table, as the callback handle.
                /// </summary>
                public System.IntPtr fTable;
                public AbstractTestControlOnStartStruct_t (IntPtr fTable)
                {
                    this.fTable = fTable;
                }
            };
            #endregion

            #region OnEnd
            /// <summary>Get the test completion status for the given DUT</summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate afPtTestControl_CompletionStatus_t afPtResultWriter_OnEnd_GetCompletionStatus (
                [In] int dutIndex,
                [In] IntPtr handle);
            
            /// <summary>Get the result status (pass/fail) for the given DUT</summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate afPtTestControl_ResultStatus_t afPtResultWriter_OnEnd_GetResultStatus (
                [In] int dutIndex,
                [In] IntPtr handle);
            
            /// <summary>Set the maestro result status (pass/fail) for the given DUT</summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate void afPtResultWriter_OnEnd_SetDutStatus (
                [In] int dutIndex,
                [In] int dutStatus,
                [In] IntPtr handle);

            /// <summary>
            /// Callback through which the native side overwrites the limit result of one DUT.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            private delegate void afPtResultWriter_OnEnd_SetResultStatus (
                [In] int dutIndex,
                [In] afPtTestControl_ResultStatus_t status,
                [In] IntPtr handle);

            /// <summary>Function table (estructure of presence means 'supported')</summary>
            private struct AbstractTestControlOnEndFunctionTable_t
            {
                /// <summary>
                /// Same size rule as the start table: 20 bytes in a 32-bit process and 40 in a
                /// 64-bit one.
                /// </summary>
                private int structSize;

                /// <summary>
                /// Slot order is GetCompletionStatus, GetResultStatus, SetResultStatus,
                /// SetDutStatus, which differs from the order the delegate types are declared in;
                /// only this field order reaches the native side.
                /// </summary>
                private System.IntPtr ptr_GetCompletionStatus; // ptr to afPtResultWriter_AbstractTestControlOnEnd_GetCompletionStatus
                private System.IntPtr ptr_GetResultStatus; // ptr to afPtResultWriter_AbstractTestControlOnEnd_GetResultStatus
                private System.IntPtr ptr_SetResultStatus; // ptr to afPtResultWriter_AbstractTestControlOnEnd_SetResultStatus
                private System.IntPtr ptr_SetDutStatus; //ptr to afPtResultWriter_AbstractTestControlOnEnd_SetDutStatus

                public AbstractTestControlOnEndFunctionTable_t (
                    afPtResultWriter_OnEnd_GetCompletionStatus ptr_GetCompletionStatus,
                    afPtResultWriter_OnEnd_GetResultStatus ptr_GetResultStatus,
                    afPtResultWriter_OnEnd_SetResultStatus ptr_SetResultStatus,
                    afPtResultWriter_OnEnd_SetDutStatus ptr_SetDutStatus)
                {
                    this.structSize = Marshal.SizeOf (typeof (AbstractTestControlOnEndFunctionTable_t));
                    this.ptr_GetCompletionStatus = Marshal.GetFunctionPointerForDelegate (ptr_GetCompletionStatus);
                    this.ptr_GetResultStatus = Marshal.GetFunctionPointerForDelegate (ptr_GetResultStatus);
                    this.ptr_SetResultStatus = Marshal.GetFunctionPointerForDelegate (ptr_SetResultStatus);
                    this.ptr_SetDutStatus = Marshal.GetFunctionPointerForDelegate (ptr_SetDutStatus);
                }
            }

            /// <summary>
            /// Opaque pointer to AbstractTestControlOnEndFunctionTable_t, and
            /// to some more (private) data that eventuall needs to be passed.
            /// </summary>
            private struct AbstractTestControlOnEndStruct_t
            {
                /// <summary>
                /// Address of the pinned end-of-test table, which the native side reaches through
                /// the callback handle.
                /// </summary>
                public System.IntPtr fTable;
                public AbstractTestControlOnEndStruct_t (IntPtr fTable)
                {
                    this.fTable = fTable;
                }
            };
            #endregion

            #endregion

            #region Test control status codes

            /// <summary>
            /// The integer values cross the native boundary unchanged, so they must stay in step
            /// with the native definitions.
            /// </summary>
            private enum afPtTestControl_CompletionStatus_t
            {
                afPtTestControl_csComplete = 0,
                afPtTestControl_csAborted = 1
            };

            /// <summary>
            /// Values 0 to 3 map one-to-one onto LimitsResult in OnEnd_GetResultStatus and
            /// OnEnd_SetResultStatus.
            /// </summary>
            private enum afPtTestControl_ResultStatus_t
            {
                afPtTestControl_rsNoStatus = 0,
                afPtTestControl_rsPass = 1,
                afPtTestControl_rsFail = 2,
                afPtTestControl_rsError = 3
            };

            #endregion

            #region calls into maestro UI
            /// <summary>
            /// Constructor
            /// </summary>
            public DutInterface(TestControlLoader loader, IntPtr handle, List<MaestroDllInterface.DutDefinition> dutDefinitions)
            {
                // The handle and loader come from the owning TestControl; DutInterface neither
                // frees nor unloads them.
                this.handle = handle;
                this.loader = loader;
                this.dutDefinitions = dutDefinitions;
            }

            /// <summary>
            /// Indicates start of test for this DUT
            /// </summary>
            public int OnStartDut(int dutIndex)
            {
                // Create AbstractTestControl function table
                afPtResultWriter_OnStart_GetDutId getDutId = OnStart_GetDutId;
                // Delegates are kept in locals so the GC.KeepAlive calls in the finally hold them
                // reachable; a delegate collected during the native call would leave its function
                // pointer dangling.
                afPtResultWriter_OnStart_GetDutResourceStringLength getDutResourceStringLength = OnStart_GetDutResourceStringLength;
                afPtResultWriter_OnStart_GetDutResourceString getDutResourceString = OnStart_GetDutResourceString;
                // The table constructor converts the three delegates to function pointers and
                // records the table size.
                AbstractTestControlOnStartFunctionTable_t AbstractTestControlOnStartTable = new AbstractTestControlOnStartFunctionTable_t(
                      getDutId,
                      getDutResourceStringLength,
                      getDutResourceString);

                // Pin AbstractTestControlOnStartTable
                GCHandle FunctionTableHandle = GCHandle.Alloc(AbstractTestControlOnStartTable, GCHandleType.Pinned);
                // Create combination object and pin
                AbstractTestControlOnStartStruct_t AbstractTestControlOnStartStruct = new AbstractTestControlOnStartStruct_t(FunctionTableHandle.AddrOfPinnedObject());
                // GCHandle.Alloc boxes the struct and pins the box, so the address taken below
                // points into that box; the struct must be complete before pinning, because later
                // changes to the local would not be seen.
                GCHandle AbstractTestControlOnStartStructHandle = GCHandle.Alloc(AbstractTestControlOnStartStruct, GCHandleType.Pinned);

                /* Get the address of the pinned AbstractTestControlOnStartStruct */
                IntPtr CallbackHandle = AbstractTestControlOnStartStructHandle.AddrOfPinnedObject();
                // The pinned addresses are valid only until the finally frees them, so the native
                // OnStartDut must not keep the callback handle or the table after it returns.
                try
                {
                    // While this call runs, the native side may call the three callbacks, which
                    // read dutDefinitions.
                    return loader.afPtTestControl_OnStartDut(handle, dutIndex, CallbackHandle);
                }
                finally
                {
                    // The outer struct is unpinned before the table it points to.
                    AbstractTestControlOnStartStructHandle.Free();
                    FunctionTableHandle.Free();
                    // Keeps the delegates reachable until after the native call has returned.
                    GC.KeepAlive(getDutId);
                    GC.KeepAlive(getDutResourceStringLength);
                    GC.KeepAlive(getDutResourceString);
                }
            }

            /// <summary>
            /// Inputs are stored in fields because the callbacks have no other way to reach them;
            /// the native side reads and changes them through the callback table during the call.
            /// </summary>
            public int OnEndDut(int dutIndex, List<Limits.LimitsResult> limitsResults, bool aborted, ref int dutStatus)
            {
                this.limitsResults = limitsResults;
                this.aborted = aborted;
                // Copied in so OnEnd_SetDutStatus can overwrite it; if the native side never calls
                // it, the caller gets its own value back.
                this.dutStatus = dutStatus;

                // Create AbstractTestControl function table
                afPtResultWriter_OnEnd_GetCompletionStatus getCompletionStatus = OnEnd_GetCompletionStatus;
                afPtResultWriter_OnEnd_GetResultStatus getResultStatus = OnEnd_GetResultStatus;
                afPtResultWriter_OnEnd_SetResultStatus setResultStatus = OnEnd_SetResultStatus;
                afPtResultWriter_OnEnd_SetDutStatus setDutStatus = OnEnd_SetDutStatus;
                AbstractTestControlOnEndFunctionTable_t AbstractTestControlOnEndTable = new AbstractTestControlOnEndFunctionTable_t(
                    getCompletionStatus,
                    getResultStatus,
                    setResultStatus,
                    setDutStatus);
                
                // Pin AbstractTestControlOnEndTable 
                GCHandle FunctionTableHandle = GCHandle.Alloc(AbstractTestControlOnEndTable, GCHandleType.Pinned);
                // Create combination object and pin 
                AbstractTestControlOnEndStruct_t AbstractTestControlOnEndStruct = new AbstractTestControlOnEndStruct_t(FunctionTableHandle.AddrOfPinnedObject());
                // Pinned the same way as in OnStartDut; the outer struct holds the table's pinned
                // address.
                GCHandle AbstractTestControlOnEndStructHandle = GCHandle.Alloc(AbstractTestControlOnEndStruct, GCHandleType.Pinned);
                
                /* Get the address of the pinned AbstractTestControlOnEndStruct*/
                IntPtr CallbackHandle = AbstractTestControlOnEndStructHandle.AddrOfPinnedObject();

                // Declared outside the try so the status is still available after the pins are
                // freed.
                int status;
                try
                {
                    // During this call the native side may read the completion and result status
                    // and write back result and DUT status.
                    status = loader.afPtTestControl_OnEndDut(handle, dutIndex, CallbackHandle);
                }
                finally
                {
                    // Unpins in reverse order, then keeps the four delegates alive until the call
                    // has returned.
                    AbstractTestControlOnEndStructHandle.Free();
                    FunctionTableHandle.Free();
                    GC.KeepAlive(getCompletionStatus);
                    GC.KeepAlive(getResultStatus);
                    GC.KeepAlive(setResultStatus);
                    GC.KeepAlive(setDutStatus);
                }

                // Copies back the last value set by the native side, or the incoming value if none
                // was set.
                dutStatus = this.dutStatus;

                // The raw status goes back to TestControl, which turns a negative value into an
                // exception.
                return status;
            }

            #region OnStart implementation
            /// <summary>
            /// An index at or past the end of dutDefinitions gets 0 instead of an exception; the
            /// handler parameter is ignored.
            /// </summary>
            private int OnStart_GetDutId(
                [In] int dutIndex,
                [In] IntPtr handler)
            {
                if (dutIndex < dutDefinitions.Count)
                    return dutDefinitions[dutIndex].DutId;
                return 0;
            }

            /// <summary>
            /// Returns the length in UTF-16 code units, without the terminator (9 for a
            /// nine-character string); because the copy below writes a terminator, a buffer must
            /// have length plus one elements to receive the whole string.
            /// </summary>
            private int OnStart_GetDutResourceStringLength(
                [In] int dutIndex,
                [In] IntPtr handle)
            {
                if (dutIndex < dutDefinitions.Count)
                    return dutDefinitions[dutIndex].ResourceString.Length;
                return 0;
            }

            /// <summary>
            /// The buffer is marshalled in both directions, with its element count taken from
            /// length.
            /// </summary>
            private void OnStart_GetDutResourceString(
                [In] int dutIndex,
                [Out, In]
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
                char[] buffer,
                [In] int length,
                [In] IntPtr handle)
            {
                // An out-of-range index leaves the buffer untouched.
                if (dutIndex < dutDefinitions.Count)
                {
                    char[] resourceString = dutDefinitions[dutIndex].ResourceString.ToCharArray();
                    // Reserves the last element for the terminator. Example: a 9-character string
                    // into a buffer of length 10 copies 9 characters and terminates at index 9;
                    // with length 5 it copies 4 and terminates at index 4, cutting the string.
                    int copyLength = Math.Min(resourceString.Length, length - 1);
                    Array.Copy(resourceString, buffer, copyLength);
                    buffer[copyLength] = '\0';
                }
            }
            #endregion

            #region OnEnd implementation
            /// <summary>
            /// Reports the aborted flag given to OnEndDut; dutIndex is not used, so every DUT in
            /// the call gets the same answer.
            /// </summary>
            private afPtTestControl_CompletionStatus_t OnEnd_GetCompletionStatus(
                [In] int dutIndex,
                [In] IntPtr handle)
            {
                if (!aborted)
                    return afPtTestControl_CompletionStatus_t.afPtTestControl_csComplete;
                return afPtTestControl_CompletionStatus_t.afPtTestControl_csAborted;
            }
            private afPtTestControl_ResultStatus_t OnEnd_GetResultStatus(
                [In] int dutIndex,
                [In] IntPtr handle)
            {
                // Out-of-range indexes, and any LimitsResult value not listed below, report
                // rsNoStatus.
                if (dutIndex < limitsResults.Count)
                {
                    switch (limitsResults[dutIndex])
                    {
                        case Limits.LimitsResult.NotChecked:
                            return afPtTestControl_ResultStatus_t.afPtTestControl_rsNoStatus;
                        case Limits.LimitsResult.Pass:
                            return afPtTestControl_ResultStatus_t.afPtTestControl_rsPass;
                        case Limits.LimitsResult.Fail:
                            return afPtTestControl_ResultStatus_t.afPtTestControl_rsFail;
                        case Limits.LimitsResult.Error:
                            return afPtTestControl_ResultStatus_t.afPtTestControl_rsError;
                    }
                }
                return afPtTestControl_ResultStatus_t.afPtTestControl_rsNoStatus;
            }
            /// <summary>
            /// Writes into the caller's list, because limitsResults holds the same List object that
            /// was passed to TestControl.OnEndDut.
            /// </summary>
            private void OnEnd_SetResultStatus(
                [In] int dutIndex,
                [In] afPtTestControl_ResultStatus_t status,
                [In] IntPtr handle)
            {
                if (dutIndex < limitsResults.Count)
                {
                    switch (status)
                    {
                        case afPtTestControl_ResultStatus_t.afPtTestControl_rsNoStatus:
                            limitsResults[dutIndex] = Limits.LimitsResult.NotChecked;
                            break;
                        case afPtTestControl_ResultStatus_t.afPtTestControl_rsPass:
                            limitsResults[dutIndex] = Limits.LimitsResult.Pass;
                            break;
                        case afPtTestControl_ResultStatus_t.afPtTestControl_rsFail:
                            limitsResults[dutIndex] = Limits.LimitsResult.Fail;
                            break;
                        case afPtTestControl_ResultStatus_t.afPtTestControl_rsError:
                        // Any value outside 0 to 3 coming from native code is recorded as Error.
                        default:
                            limitsResults[dutIndex] = Limits.LimitsResult.Error;
                            break;
                    }
                }
            }
            /// <summary>
            /// dutIndex is ignored: one value is kept per call, and the last write before the
            /// native call returns is the one copied back.
            /// </summary>
            private void OnEnd_SetDutStatus(
                [In] int dutIndex,
                [In] int dutStatus,
                [In] IntPtr handle)
            {
                this.dutStatus = dutStatus;
            }
            #endregion
        #endregion

            #region Data
            /// <summary>
            /// Per-call state read by the callbacks; limitsResults, aborted and dutStatus are set
            /// only by OnEndDut, so during OnStartDut limitsResults is null.
            /// </summary>
            TestControlLoader loader;
            IntPtr handle;
            List<MaestroDllInterface.DutDefinition> dutDefinitions;
            List<Limits.LimitsResult> limitsResults;
            bool aborted;
            int dutStatus;
            #endregion
        }
        #endregion

        #region Data
        /// <summary>
        /// Created in the constructor and unloaded by Destroy or by a failed constructor.
        /// </summary>
        TestControlLoader loader;
        /// <summary>
        /// Kept as given to the constructor, which also passes it to afPtTestControl_Create.
        /// </summary>
        string resourceString;
        /// <summary>
        /// Native instance handle filled by afPtTestControl_Create and passed to every later export
        /// call.
        /// </summary>
        IntPtr handle;
        
        #endregion
    }
}
