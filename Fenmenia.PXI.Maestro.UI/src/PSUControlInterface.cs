using System.Runtime.InteropServices;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// The native side keeps only a function pointer to the callback delegate, so the caller must
    /// keep the delegate referenced for as long as it stays installed, or garbage collection may
    /// free it.
    /// </summary>
    internal abstract class PSUControlInterface
    {
        /// <summary>
        /// Prototype of call back
        /// </summary>
        public delegate AFBOOL afPtManualPSUControl_Callback_t(int dutIndex, AFBOOL psuOn);

        /// <summary>
        /// Install call back for manual PSU control.
        /// </summary>
        /// <param name="dllName">name of calling dll to be used in error messages.</param>
        /// <param name="callback">pointer to install</param>
        /// <returns>Success code</returns>
        [System.Runtime.InteropServices.DllImport("PSUControlInterface.dll")]
        public static extern int InstallPsuStateCallback(string dllName, afPtManualPSUControl_Callback_t callback);
    }
}
