/*
 * Declares the native entry points of afPtCore.dll and afPtQAlign.dll as static P/Invoke methods,
 * grouped into sequencer, general error handling, test plan, instruments and alignment. Every
 * function returns an int status, which the shown callers pass to MaestroExecutor.ErrorCheck or,
 * in the exception classes, treat as success when it is >= 0. Native objects are identified by
 * IntPtr handles that the Create functions write through a ref argument. Text results come back in
 * caller-sized StringBuilder buffers after a separate length query.
 */
using System;
using System.Text;
using Fenmenia.PXI.Maestro.UI.Common;
using System.Runtime.InteropServices;
using MaestroDllInterface;

namespace MaestroDllInterface
{
    /// <summary>
    /// Being abstract with only static extern members, it is never instantiated and acts as a
    /// holder for the imports; with no access modifier it is visible only inside this assembly.
    /// </summary>
    abstract class Imports
    {

        #region afPtCore - Sequencer

        /// <summary>
        /// The new sequencer handle is returned through the ref argument, the same pattern every
        /// Create function in this class uses.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_Create(ref IntPtr sequencerHandle);

        /// <summary>
        /// A run needs three separate handles: this sequencer, a test plan such as one from
        /// afPtCore_TestPlan_CreateFromXml, and a DUT manager such as MaestroDutManager.Handle.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_Execute(IntPtr handle, IntPtr testPlan, IntPtr dutManager);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_WaitForExecutionToComplete(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_Abort(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_ResultWritingTimeLoggingState_Set(IntPtr handle, AFBOOL state);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_ElapsedResultsWritingTime_Get(IntPtr handle, ref double seconds);

        /// <summary>
        /// The delegate is marshalled as a native function pointer, and the marshaller does not
        /// keep the delegate object alive. The caller must therefore hold a reference for as long
        /// as the sequencer may call back, or the garbage collector can free it. userData is passed
        /// through as an opaque IntPtr.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_InstallProgressCallback(IntPtr handle, ProgressCallback callback, IntPtr userData);

        /// <summary>
        /// Instruments are assigned by resource string with two AFBOOL flags, the library's boolean
        /// type. Callers set these from a bool as AFBOOL.True or AFBOOL.False, as MaestroDutManager
        /// does.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_AssignDigitizerByResource(IntPtr handle, string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_UnassignDigitizer(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_AssignSigGenByResource(IntPtr handle, string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_UnassignSigGen(IntPtr handle);

        /// <summary>
        /// The result writer is loaded by DLL name and configured by a string, the same
        /// name-plus-string pattern the instrument Create functions use.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_InstallResultWriter(IntPtr handle, string dllName, string resourceString);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_UninstallResultWriter(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_StopOnFault_Enabled_Set(IntPtr handle, AFBOOL state);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_StopOnFault_Threshold_Set(IntPtr handle, uint maxPermittedFaults);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_MaxRetries_Set(IntPtr handle, uint maxRetries);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_RetryDelay_Set(IntPtr handle, uint retryDelayMilliSeconds);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_InstallRetryControl(IntPtr handle, string retryControlDllName, string retryControlInitString);
        
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_UninstallRetryControl(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_SuppressRetryAfterStopOnFault_Set(IntPtr handle, AFBOOL state);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_VstSelfCal_Mode_Set(IntPtr handle, afPt_VstSelfCalMode_t mode);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_VstSelfCal_Mode_Get(IntPtr handle, ref afPt_VstSelfCalMode_t mode);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_VstSelfCal_TempDelta_Set(IntPtr handle, double tempDelta);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_VstSelfCal_TempDelta_Get(IntPtr handle, ref double tempDelta);

        /// <summary>
        /// The same lifetime rule as for the progress callback applies: keep the delegate
        /// referenced while it is installed.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_Sequencer_VstSelfCal_InstallStatusCallback(IntPtr handle, VstSelfCalStatusCallback callback, IntPtr userData);

        #endregion
        #region afPtCore - General

        /// <summary>
        /// One release function serves every handle type; MaestroDutManager, MaestroSwitchControl
        /// and MaestroErrorLogException all free their handles with it.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DestroyObject(IntPtr handle);

        /// <summary>
        /// bufferLen is the StringBuilder capacity given to native code, so callers first read the
        /// needed length with afPtCore_GetErrorMessageLength. MaestroException passes IntPtr.Zero
        /// as the handle.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_GetErrorMessage(IntPtr handle, int code, StringBuilder errorMsgBuffer, int bufferLen);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_GetErrorMessageLength(IntPtr handle, int code, ref int bufferLen);

        /// <summary>
        /// Error-log entries are read by zero-based index, up to the count from
        /// afPtCore_ErrorLog_ErrorCount_Get. Each entry has its own length query before its text is
        /// fetched.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_ErrorLog_ErrorCount_Get(IntPtr errorLogHandle, ref int numErrors);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_ErrorLog_GetErrorMessageLength(IntPtr errorLogHandle, int index, ref int pLength);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_ErrorLog_GetErrorMessage(IntPtr errorLogHandle, int index, StringBuilder msgBuf, int bufLen);

        #endregion
        #region afPtCore - TestPlan

        /// <summary>
        /// Writes two handles: the test plan and an error log, which MaestroErrorLogException can
        /// read and then destroy.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_CreateFromXml(string fileName, ref IntPtr testPlanHandle, ref IntPtr errorLogHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_WriteToXmlWithMode(IntPtr testPlanHandle, string fileName, uint mode);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_TestNodeCount_Get(IntPtr testPlanHandle, ref uint count);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_GetTestNodeByName(IntPtr testPlanHandle, string nodeName, ref IntPtr nodeHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_GetTestNodeByIndex(IntPtr testPlanHandle, uint index, ref IntPtr nodeHandle);

        /// <summary>
        /// The name length comes back as uint while NodeName_Get takes an int buffer length, so
        /// callers convert between the two when sizing the StringBuilder.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_NodeName_GetLength(IntPtr nodeHandle, ref uint length);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_TestPlan_NodeName_Get(IntPtr nodeHandle, StringBuilder buffer, int bufferLen);

        #endregion
        #region afPtCore - Instruments

        /// <summary>
        /// Controller objects are created from a driver DLL name and a resource string, the two
        /// values MaestroSwitchControl stores and compares.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_ConnectionControl_Create(string dllName, string resourceString, ref IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_PSUControl_Create(string dllName, string resourceString, ref IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_SwitchControl_Create(string dllName, string resourceString, ref IntPtr handle);

        /// <summary>
        /// The DUT manager is created empty. The DLL path, controllers and devices are set by the
        /// calls below, in the order MaestroDutManager.Create makes them.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_Create(ref IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_DeviceDllPath_Set(IntPtr handle, string deviceDllPath);

        /// <summary>
        /// The three arrays are parallel, with element i of each describing port i, and numPorts
        /// gives their shared length; MaestroDutManager passes the device's port count.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_CreateMultiPortDeviceOnPortsByIndex(IntPtr handle, int numPorts, int[] dccPortIndex, int[] devicePortIndex, afPt_DevicePortType_t[] devicePortType, string deviceResourceString);

        /// <summary>
        /// Name-addressed variant of the call above; MaestroDutManager uses one form or the other
        /// for each device.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_CreateMultiPortDeviceOnPortsByName(IntPtr handle, int numPorts, string[] dccPortName, int[] devicePortIndex, afPt_DevicePortType_t[] devicePortType, string deviceResourceString);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_InitComms(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_CloseComms(IntPtr handle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_AssignDeviceConnectionCtrlByInstance(IntPtr handle, IntPtr dccHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_UnassignDeviceConnectionCtrl(IntPtr handle, ref IntPtr dccHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_DccListModeAddressSource_Set(IntPtr dutManagerHandle, afPt_DccCtrlExtAddrSource_t src);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_DccListModeAddressSource_Get(IntPtr dutManagerHandle, ref afPt_DccCtrlExtAddrSource_t src);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_AssignPSUControlByInstance(IntPtr dutManagerHandle, IntPtr psuHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_UnassignPSUControl(IntPtr dutManagerHandle, ref IntPtr psuHandle);

        /// <summary>
        /// Second overload of UnassignPSUControl: the ref form above takes its handle by reference,
        /// while this one takes a plain IntPtr, which MaestroDutManager sets to IntPtr.Zero. The
        /// switch-control pair below follows the same pattern.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_UnassignPSUControl(IntPtr dutManagerHandle, IntPtr pPsuHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_AutoPSUControlState_Set(IntPtr dutManagerHandle, AFBOOL state);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_PSUOnDelay_Set(IntPtr dutManagerHandle, uint delayInMillisecs);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_PSUOnCommsRetryCount_Set(IntPtr dutManagerHandle, uint retryCount);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_PSUOnCommsRetryDelay_Set(IntPtr dutManagerHandle, uint delayInMillisecs);

        /// <summary>
        /// dutIndex is the device's position in creation order; MaestroDutManager counts it from 0
        /// as it registers each DutDefinition.
        /// </summary>
        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_PSUIndex_Set(IntPtr dutManagerHandle, int dutIndex, int psuIndex);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_DutId_Set(IntPtr dutManagerHandle, int dutIndex, int dutId);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_DutControlTimeLoggingState_Set(IntPtr dutManagerHandle, AFBOOL state);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_ElapsedDutControlTime_Get(IntPtr dutManagerHandle, ref double seconds);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_AssignSwitchControlByInstance(IntPtr dutManagerHandle, IntPtr switchControlHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_UnassignSwitchControl(IntPtr dutManagerHandle, ref IntPtr switchControlHandle);

        [DllImport("afPtCore.dll")]
        public static extern int afPtCore_DutManager_UnassignSwitchControl(IntPtr dutManagerHandle, IntPtr pPsuHandle);

        #endregion
        #region afPtQAlign

        [DllImport("afPtQAlign.dll")]
        public static extern int afPtQAlign_TestGroup_TestPointCount_Get(IntPtr nodeHandle, ref uint count);

        /// <summary>
        /// The callback delegate must stay referenced while it is installed, as with the sequencer
        /// callbacks. This call acts on a test-plan node handle rather than a sequencer handle.
        /// </summary>
        [DllImport("afPtQAlign.dll")]
        public static extern int afPtQAlign_DutAlignmentCompleteCallback_Install(IntPtr nodeHandle, afPtQAlign_DutAlignmentComplete_Callback_t callback, IntPtr userData, string resourceString);

        #endregion
    }
}
