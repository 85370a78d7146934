/*
 * Loads a native fixture control DLL at run time, exposes its C entry points as delegates, and
 * wraps them in an object that owns one native instance handle. FixtureControl builds a
 * FixtureControlLoader and calls Create to fill the handle. It passes that handle to each later
 * call, and Destroy releases the native instance before freeing the library. Create and Destroy
 * are required entry points, while the start, end and callback entry points are optional, and
 * their wrapper methods do nothing when absent. Every negative status from the DLL becomes an
 * ApplicationException with a readable message.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenmenia.PXI.Maestro.UI
{
    internal class FixtureControlLoader
    {
        /// <summary>
        /// Direct Win32 imports for loading a library by name, looking up an exported symbol and
        /// releasing the library; each reports failure by returning zero or false rather than
        /// throwing.
        /// </summary>
        private class Kernel32
        {
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string dllToLoad);

            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }

        /// <summary>
        /// Each delegate signature must match its exported C function exactly, including the cdecl
        /// convention, or the stack is left unbalanced on return. Create writes the new native
        /// instance into handle through the ref parameter.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtFixtureControl_CreateDelegate(string resourceString, uint dutCount, ref IntPtr handle);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtFixtureControl_DestroyDelegate(IntPtr handle);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtFixtureControl_StartExecutionDelegate(IntPtr handle, uint dutIndex, uint dutId);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtFixtureControl_EndExecutionDelegate(IntPtr handle, uint dutIndex, uint dutId);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int afPtFixtureControl_InstallReadyToStartCallbackDelegate(IntPtr handle, afPtFixtureControl_ReadyToStartCallback_t callback);

        /// <summary>
        /// Filled by the constructor; the last three can be null when the DLL does not export them,
        /// so callers must test them before invoking.
        /// </summary>
        public afPtFixtureControl_CreateDelegate afPtFixtureControl_Create;
        public afPtFixtureControl_DestroyDelegate afPtFixtureControl_Destroy;
        public afPtFixtureControl_StartExecutionDelegate afPtFixtureControl_StartExecution;
        public afPtFixtureControl_EndExecutionDelegate afPtFixtureControl_EndExecution;
        public afPtFixtureControl_InstallReadyToStartCallbackDelegate afPtFixtureControl_InstallReadyToStartCallback;

        /// <summary>
        /// Zero means no library is loaded; Unload resets it to zero so repeated calls are
        /// harmless.
        /// </summary>
        private IntPtr dllHandle = IntPtr.Zero;

        public FixtureControlLoader(string dllName)
        {
            try
            {
                // LoadLibrary returns zero for a missing or unloadable DLL, which is turned into
                // an exception here so no delegates are bound to a bad handle.
                dllHandle = Kernel32.LoadLibrary(dllName);
                if (dllHandle == IntPtr.Zero)
                    throw new ApplicationException("Failed to load DLL " + dllName);

                afPtFixtureControl_Create = (afPtFixtureControl_CreateDelegate)LoadFunction("afPtFixtureControl_Create", typeof(afPtFixtureControl_CreateDelegate));
                afPtFixtureControl_Destroy = (afPtFixtureControl_DestroyDelegate)LoadFunction("afPtFixtureControl_Destroy", typeof(afPtFixtureControl_DestroyDelegate));
                // The last three are loaded with canBeMissing set, so a DLL lacking them still
                // loads and those fields stay null.
                afPtFixtureControl_StartExecution = (afPtFixtureControl_StartExecutionDelegate)LoadFunction("afPtFixtureControl_StartExecution", typeof(afPtFixtureControl_StartExecutionDelegate), true);
                afPtFixtureControl_EndExecution = (afPtFixtureControl_EndExecutionDelegate)LoadFunction("afPtFixtureControl_EndExecution", typeof(afPtFixtureControl_EndExecutionDelegate), true);
                afPtFixtureControl_InstallReadyToStartCallback = (afPtFixtureControl_InstallReadyToStartCallbackDelegate)LoadFunction("afPtFixtureControl_InstallReadyToStartCallback", typeof(afPtFixtureControl_InstallReadyToStartCallbackDelegate), true);
            
            }
            catch
            {
                // Any failure after LoadLibrary, such as a missing required entry point, frees the
                // library before rethrowing, because the caller never receives an object it could
                // unload.
                Unload();
                throw;
            }
        }

        /// <summary>
        /// Loads a required entry point, so a missing export throws.
        /// </summary>
        private Delegate LoadFunction(string functionName, Type delegateType)
        {
            return LoadFunction(functionName, delegateType, false);
        }
        private Delegate LoadFunction(string functionName, Type delegateType, bool canBeMissing)
        {
            // The lookup uses the exact export name, and zero means the export was not found.
            IntPtr pFunc = Kernel32.GetProcAddress(dllHandle, functionName);
            if (pFunc == IntPtr.Zero)
            {
                if (canBeMissing)
                    return null;
                else
                    throw new ApplicationException("Missing Fixture Control entry point: " + functionName);
            }
            // Wraps the raw address in a managed delegate of the requested type, which the caller
            // casts back to that type.
            return Marshal.GetDelegateForFunctionPointer(pFunc, delegateType);
        }

        public void Unload()
        {
            // Guarded so Unload can be called more than once, for example from FixtureControl's
            // constructor cleanup or from Destroy.
            if (dllHandle != IntPtr.Zero)
                Kernel32.FreeLibrary(dllHandle);
            dllHandle = IntPtr.Zero;
        }
    }

    public class FixtureControl
    {
        /// <summary>
        /// Status codes returned by the DLL. Zero is success and failures count up from -100000, so
        /// eUnknownError and eFirstError share -100000 and eInvalidFixtureControlInstance is
        /// -99991.
        /// </summary>
        private enum ErrorCode
        {
            afPtFixtureControl_eFirstError = -100000,
            afPtFixtureControl_eNoError = 0,
            afPtFixtureControl_eUnknownError = afPtFixtureControl_eFirstError + 0,
            afPtFixtureControl_eStartFailed = afPtFixtureControl_eFirstError + 1,
            afPtFixtureControl_eEndFailed = afPtFixtureControl_eFirstError + 2,
            afPtFixtureControl_eFailAllocMem = afPtFixtureControl_eFirstError + 3,
            afPtFixtureControl_eInvalidMemAddress = afPtFixtureControl_eFirstError + 4,
            afPtFixtureControl_eFailToCreateFixtureControlInstance = afPtFixtureControl_eFirstError + 5,
            afPtFixtureControl_eInvalidDutIndex = afPtFixtureControl_eFirstError + 6,
            afPtFixtureControl_eInvalidDutId = afPtFixtureControl_eFirstError + 7,
            afPtFixtureControl_eInvalidResourceString = afPtFixtureControl_eFirstError + 8,
            afPtFixtureControl_eInvalidFixtureControlInstance = afPtFixtureControl_eFirstError + 9,
        }

        /// <summary>
        /// Owns the loaded DLL; handle is only meaningful between a successful Create and Destroy.
        /// </summary>
        private FixtureControlLoader loader;
        private IntPtr handle;
        private uint dutCount;

        /*
         * CreateFixtureControlInstance
         *
         * Creates an instance of the Fixture Control.
         *
         * resourceString - type of fixture and resources
         * dutCount - number of DUT resources
         * handle - returns initialized instance value
         *
         * Returns: 0 -> Success, 
         *		! 0 -> Failure
         */
        public FixtureControl(string dllName, string resourceString, uint dutCount)
        {
            // The loader throws on its own if the DLL or a required entry point is missing, so
            // only the Create call below needs cleanup here.
            this.dutCount = dutCount;

            loader = new FixtureControlLoader(dllName);
            try
            {
                // handle starts as IntPtr.Zero and is overwritten by the native Create through the
                // ref argument.
                ErrorCheck(loader.afPtFixtureControl_Create(resourceString, dutCount, ref handle));
            }
            catch
            {
                // A failed Create leaves no native instance, so only the library is released
                // before the exception propagates.
                loader.Unload();
                throw;
            }
        }

        

        /*
         * DestroyFixtureControlInstance
         *
         * Frees the resource reserved by the Fixture Control instance.
         *
         * hanlde - instance
         *
         * Returns: 0 -> Success, 
         *		! 0 -> Failure
         */
        public void Destroy()
        {
            // The library is freed in finally even when Destroy reports an error, so the loader's
            // delegates must not be used after this call.
            try
            {
                ErrorCheck(loader.afPtFixtureControl_Destroy(handle));
            }
            finally
            {
                loader.Unload();
            }
        }

        /*
         *  Utility function to verify initialization status.
         */
        private void ErrorCheck(int status)
        {
            // Only negative statuses are errors; zero and any positive value return silently.
            if (status < 0)
            {
                // Message carrying the raw number, kept for codes with no case below. For example,
                // -99991 (invalid instance) reaches the default branch and is reported by number.
                string errString = string.Format("Eror Code {0}", status);

                // Casting an int to an enum does not fail for undefined values, so unknown codes
                // also reach the default branch.
                ErrorCode error = (ErrorCode)status;
                switch (error)
                {
                    // Matches -100000, which is also the value of eUnknownError.
                    case ErrorCode.afPtFixtureControl_eFirstError:
                        errString = "Unknown error";
                        break;
                    case ErrorCode.afPtFixtureControl_eStartFailed:
                        errString = "Start Execution Failed";
                        break;
                    case ErrorCode.afPtFixtureControl_eEndFailed:
                        errString = "End Execution Failed";
                        break;
                    case ErrorCode.afPtFixtureControl_eFailAllocMem:
                        errString = "Memory Allocation Error";
                        break;
                    case ErrorCode.afPtFixtureControl_eInvalidMemAddress:
                        errString = "Invalid memory address";
                        break;
                    case ErrorCode.afPtFixtureControl_eFailToCreateFixtureControlInstance:
                        errString = "Failed to create Fixture Control instance";
                        break;
                    case ErrorCode.afPtFixtureControl_eInvalidDutId:
                        errString = "Invalid DUT Id";
                        break;
                    case ErrorCode.afPtFixtureControl_eInvalidDutIndex:
                        errString = "Invalid DUT Index";
                        break;
                    case ErrorCode.afPtFixtureControl_eInvalidResourceString:
                        errString = "Invalid resource string";
                        break;
                    default:
                        if (error == ErrorCode.afPtFixtureControl_eNoError)
                            errString = "";
                        break;
                }
                // Thrown for every negative status, whichever message was chosen.
                throw new ApplicationException(errString);
            }
        }

        /*
         * afPtFixtureControl_StartExecution
         *
         * application writing
         */
        public void StartExecution(uint dutIndex, uint dutId)
        {
            // Skipped without error when the DLL lacks this export, so callers cannot tell a
            // missing entry point from a successful call.
            if (loader.afPtFixtureControl_StartExecution != null)
                ErrorCheck(loader.afPtFixtureControl_StartExecution(handle, dutIndex, dutId));
        }

        /*
         * afPtFixtureControl_EndExecution
         *
         * application writing
         */
        public void EndExecution(uint dutIndex, uint dutId)
        {
            if (loader.afPtFixtureControl_EndExecution != null)
                ErrorCheck(loader.afPtFixtureControl_EndExecution(handle, dutIndex, dutId));
        }

        /*
         * afPtFixtureControl_InstallReadyToStartCallback
         *
         * Installs a call back when execution is ready to start
         */
        public void InstallReadyToStartCallback(afPtFixtureControl_ReadyToStartCallback_t callback)
        {
            // The native side keeps the callback pointer, so the caller must keep the delegate
            // instance referenced for as long as it may be invoked, or the garbage collector can
            // reclaim it.
            if (loader.afPtFixtureControl_InstallReadyToStartCallback != null)
                ErrorCheck(loader.afPtFixtureControl_InstallReadyToStartCallback(handle, callback));
        }
    }
}
