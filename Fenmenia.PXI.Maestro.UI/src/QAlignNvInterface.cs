/*
 * Declares native entry points in QAlignNvInterface.dll: one writes NV data for a DUT from a
 * config file and user data, and two return the message text for an integer error code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Fenmenia.PXI.Maestro.UI
{
    internal abstract class QAlignNvInterface
    {
        [DllImport("QAlignNvInterface.dll")]
        static public extern int WriteNVData(string dllName, int dutIndex, IntPtr testGroupHandle, IntPtr qmslHandle, string configFile, string userData);

        [DllImport("QAlignNvInterface.dll")]
        static public extern int GetErrorStringLength(int errorCode, ref int length);

        /// <summary>
        /// The StringBuilder is marshaled as a writable native buffer that the DLL fills with the
        /// message.
        /// </summary>
        [DllImport("QAlignNvInterface.dll")]
        static public extern int GetErrorString(int errorCode, StringBuilder errorString, int length);
    }
}
