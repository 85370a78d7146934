/*
 * Creates a native switch controller lazily from a DLL path and a resource string: reading Handle
 * creates it on first use. DestroyObject, which the finalizer also runs, releases the handle and
 * resets it, so a later Initialise can create a new one. IsTheSame compares only the configuration
 * strings, not the handles.
 */
using System;

namespace MaestroDllInterface
{
    public class MaestroSwitchControl
    {
        private string dllPath;
        private string resourceString;
        private IntPtr handle;

        public MaestroSwitchControl(string dllPath, string resourceString)
        {
            this.dllPath = dllPath;
            this.resourceString = resourceString;
        }

        ~MaestroSwitchControl()
        {
            DestroyObject();
        }

        public void DestroyObject()
        {
            if (handle != IntPtr.Zero)
            {
                Imports.afPtCore_DestroyObject(handle);
            }
            handle = IntPtr.Zero;
        }

        public void Initialise()
        {
            if (handle == IntPtr.Zero)
            {
                MaestroExecutor.ErrorCheck(Imports.afPtCore_SwitchControl_Create(dllPath, resourceString, ref handle), IntPtr.Zero, false);
            }
        }

        public IntPtr Handle
        {
            get
            {
                Initialise();
                return handle;
            }
        }

        /// <summary>
        /// Two instances with the same strings match even if only one of them has created its
        /// native handle.
        /// </summary>
        public bool IsTheSame(MaestroSwitchControl other)
        {
            if (other == null)
            {
                return false;
            }
            return dllPath == other.dllPath && resourceString == other.resourceString;
        }
    }
}
