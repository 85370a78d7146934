/*
 * Loads a native library by name, finds each exported calibration entry point with GetProcAddress
 * and wraps it as a cdecl delegate in a public field, so callers invoke the native API by calling
 * those fields. The constructor binds every field in one pass: entries passed with the optional
 * flag are left null when absent, and a missing required entry aborts construction. If
 * construction fails at any point, the library is freed before the exception is rethrown. Most
 * delegates take an IntPtr handle, which Create writes through its out parameter and Destroy takes
 * back. Unload releases the library, after which the delegates point into an unloaded module.
 */
using System;
using System.Text;
using System.Runtime.InteropServices; // For DllImport


using Fenmenia.PXI.Maestro.UI.Common; // For AFBOOL

namespace Fenmenia.PXI.Maestro.UI
{
      /// <summary>
      /// This class exposes the DLL API through C# delegates.
      /// </summary>
      internal class DccLoader
      {
            // Kernel32 contains the Win32 API functions for loading (and subsequently working with) DLLs
            private class Kernel32
            {
                  // This function loads a DLL and returns a handle to it.
                  [DllImport("kernel32.dll")]
                  public static extern IntPtr LoadLibrary(string dllToLoad);

                  // This function returns the address of the desired entry point within a given DLL.
                  [DllImport("kernel32.dll")]
                  public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

                  // This function unloads a previously-loaded DLL.
                  [DllImport("kernel32.dll")]
                  public static extern bool FreeLibrary(IntPtr hModule);
            }

            /// <summary>
            /// Every delegate type is marked Cdecl so the marshaller calls the native function with
            /// the caller-cleans-stack convention. A mismatch with the exported functions would
            /// unbalance the stack on each call. All of them return the native int result
            /// unchanged, and nothing in this class inspects it.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int AssignDigitizerByResourceDelegate(IntPtr dccHandle, string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int AssignSigGenByResourceDelegate(IntPtr dccHandle, string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedDutPortLosses_FixedLoss_SetDelegate(IntPtr dccHandle, UInt16 portIndex, double loss);
            /// <summary>
            /// The handler passed here is marshalled to a native function pointer. The caller must
            /// keep the managed delegate instance referenced for as long as native code may invoke
            /// it, because the garbage collector does not track the native copy.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedDutPortLosses_LossHandlerInstallDelegate(IntPtr dccHandle, UInt16 portIndex, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedRFInPortLosses_FixedLoss_SetDelegate(IntPtr dccHandle, double loss);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedRFInPortLosses_LossHandlerInstallDelegate(IntPtr dccHandle, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedRFOutPortLosses_FixedLoss_SetDelegate(IntPtr dccHandle, double loss);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CalibratedRFOutPortLosses_LossHandlerInstallDelegate(IntPtr dccHandle, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int ClearAllCalPointsDelegate(IntPtr dccHandle);
            /// <summary>
            /// The handle comes back through the out parameter. That IntPtr is the value the other
            /// delegates take as dccHandle.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int CreateDelegate(string pParamString, out IntPtr pDccHandle);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int DestroyDelegate(IntPtr dccHandle);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int ExecuteDelegate(IntPtr dccHandle);

            /// <summary>
            /// The three Install*Callback delegates follow the same rule as the loss handlers: each
            /// handler delegate must outlive its registration in native code.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int InstallDeviceToDeviceCallbackDelegate(IntPtr dccHandle, afPtDccCal_PromptCallback_DeviceToDevice_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int InstallDeviceToPortCallbackDelegate(IntPtr dccHandle, afPtDccCal_PromptCallback_DeviceToPort_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int InstallReadyToMeasureCallbackDelegate(IntPtr dccHandle, afPtDccCal_ReadyToMeasureCallback_t handler, IntPtr userData);
            /// <summary>
            /// The count is written through the out parameter, so the int return value is free to
            /// report status.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int PortCount_GetDelegate(IntPtr dccHandle, UInt16 portType, out UInt16 pPortCount);
            /// <summary>
            /// The StringBuilder is passed as a writable character buffer. The caller should give
            /// it a capacity of at least bufLen, for example new StringBuilder(64) with bufLen 64,
            /// so the native code never writes past the allocated space.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int PortName_GetDelegate(IntPtr dccHandle, UInt16 portType, UInt16 portIdx, StringBuilder pPortName, UInt16 bufLen);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int Reference_FixedLoss_SetDelegate(IntPtr dccHandle, double loss);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int Reference_LossHandlerInstallDelegate(IntPtr dccHandle, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int SaveDataDelegate(IntPtr dccHandle, string filename);
            /// <summary>
            /// Each array is marshalled as a pointer to its first element, so the native side sees
            /// only that pointer and the separate count. numDutPorts should equal
            /// dutPortsEnabled.Length and numFrequencies should equal frequencies.Length; for
            /// example, 4 ports and 3 frequencies means arrays of length 4 and 3.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int SetCalPointsDelegate(IntPtr dccHandle, DccCalModulationType modType, DccCalDirection direction, AFBOOL[] dutPortsEnabled, Int32 numDutPorts, double[] frequencies, Int32 numFrequencies);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UnassignDigitizerDelegate(IntPtr dccHandle);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UnassignSigGenDelegate(IntPtr dccHandle);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UncalibratedDutPortLosses_FixedLoss_SetDelegate(IntPtr dccHandle, UInt16 portIndex, double loss);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UncalibratedDutPortLosses_LossHandlerInstallDelegate(IntPtr dccHandle, UInt16 portIndex, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            /// <summary>
            /// This delegate type is shared by two fields below, one for the signal generator
            /// offset and one for the digitizer offset. Its value parameter is named loss.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UncalibratedSystemOffset_FixedOffset_SetDelegate(IntPtr dccHandle, double loss);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UncalibratedSystemOffset_OffsetHandlerInstallDelegate(IntPtr dccHandle, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData);
            /// <summary>
            /// This delegate type is likewise shared by the signal generator and digitizer update
            /// fields, each bound to a different export.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UpdateSystemOffsetDelegate(IntPtr dccHandle, AFBOOL applyAsOffset);
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int UpdateUncalibratedDutPortLossesDelegate(IntPtr dccHandle, AFBOOL applyAsOffset);

            /// <summary>
            /// Each field is assigned once in the constructor. Fields bound with the optional flag
            /// stay null when the library lacks the export, so callers must null-check those before
            /// invoking.
            /// </summary>
            public AssignDigitizerByResourceDelegate AssignDigitizerByResource;
            public UnassignDigitizerDelegate UnassignDigitizer;
            public AssignSigGenByResourceDelegate AssignSigGenByResource;
            public UnassignSigGenDelegate UnassignSigGen;
            public InstallDeviceToDeviceCallbackDelegate InstallDeviceToDeviceCallback;
            public InstallDeviceToPortCallbackDelegate InstallDeviceToPortCallback;
            public InstallReadyToMeasureCallbackDelegate InstallReadyToMeasureCallback;
            public SetCalPointsDelegate SetCalPoints;
            public ClearAllCalPointsDelegate ClearAllCalPoints;
            public Reference_FixedLoss_SetDelegate Reference_FixedLoss_Set;
            public Reference_LossHandlerInstallDelegate Reference_LossHandlerInstall;
            public UncalibratedDutPortLosses_FixedLoss_SetDelegate UncalibratedDutPortLosses_FixedLoss_Set;
            public UncalibratedDutPortLosses_LossHandlerInstallDelegate UncalibratedDutPortLosses_LossHandlerInstall;
            public CalibratedDutPortLosses_FixedLoss_SetDelegate CalibratedDutPortLosses_FixedLoss_Set;
            public CalibratedDutPortLosses_LossHandlerInstallDelegate CalibratedDutPortLosses_LossHandlerInstall;
            public CalibratedRFInPortLosses_FixedLoss_SetDelegate CalibratedRFInPortLosses_FixedLoss_Set;
            public CalibratedRFInPortLosses_LossHandlerInstallDelegate CalibratedRFInPortLosses_LossHandlerInstall;
            public CalibratedRFOutPortLosses_FixedLoss_SetDelegate CalibratedRFOutPortLosses_FixedLoss_Set;
            public CalibratedRFOutPortLosses_LossHandlerInstallDelegate CalibratedRFOutPortLosses_LossHandlerInstall;
            /// <summary>
            /// This field and the three after it reuse the two shared offset delegate types, each
            /// bound to a distinct export name.
            /// </summary>
            public UncalibratedSystemOffset_FixedOffset_SetDelegate UncalibratedSigGenSystemOffset_FixedOffset_Set;
            public UncalibratedSystemOffset_OffsetHandlerInstallDelegate UncalibratedSigGenSystemOffset_OffsetHandlerInstall;
            public UncalibratedSystemOffset_FixedOffset_SetDelegate UncalibratedDigitizerSystemOffset_FixedOffset_Set;
            public UncalibratedSystemOffset_OffsetHandlerInstallDelegate UncalibratedDigitizerSystemOffset_OffsetHandlerInstall;
            public ExecuteDelegate Execute;
            public UpdateUncalibratedDutPortLossesDelegate UpdateUncalibratedDutPortLosses;
            /// <summary>
            /// Both update fields share UpdateSystemOffsetDelegate but are bound to separate signal
            /// generator and digitizer exports.
            /// </summary>
            public UpdateSystemOffsetDelegate UpdateSigGenSystemOffsets;
            public UpdateSystemOffsetDelegate UpdateDigitizerSystemOffsets;
            public SaveDataDelegate SaveData;
            /// <summary>
            /// Create and Destroy are bound like every other field, but they belong to a different
            /// export prefix from the calibration calls.
            /// </summary>
            public CreateDelegate Create;
            public DestroyDelegate Destroy;
            public PortCount_GetDelegate PortCount_Get;
            public PortName_GetDelegate PortName_Get;

            // Store the handle to our DLL here
            private IntPtr dllHandle = IntPtr.Zero;

            /// <summary>
            /// dllName is passed straight to LoadLibrary, so it may be a bare file name resolved
            /// through the Windows DLL search order or a full path.
            /// </summary>
            public DccLoader( string dllName)
            {
                  // All loading happens inside this try, so any failure, whether the library or a
                  // required export, reaches the cleanup below.
                  try
                  {
                        dllHandle = Kernel32.LoadLibrary(dllName);
                        // A zero handle means LoadLibrary could not load the module. The
                        // constructor stops here before any GetProcAddress call uses an invalid
                        // handle.
                        if (dllHandle == IntPtr.Zero)
                        {
                              throw new ApplicationException("Failed to load DLL " + dllName);
                        }

                        // Get all API functions
                        AssignDigitizerByResource = (AssignDigitizerByResourceDelegate)LoadFunction("afPtDccCal_Calibration_AssignDigitizerByResource", typeof(AssignDigitizerByResourceDelegate));
                        // Bindings without the third argument are required: a missing export
                        // throws and the whole loader fails.
                        UnassignDigitizer = (UnassignDigitizerDelegate)LoadFunction("afPtDccCal_Calibration_UnassignDigitizer", typeof(UnassignDigitizerDelegate));

                        AssignSigGenByResource = (AssignSigGenByResourceDelegate)LoadFunction("afPtDccCal_Calibration_AssignSigGenByResource", typeof(AssignSigGenByResourceDelegate));
                        UnassignSigGen = (UnassignSigGenDelegate)LoadFunction("afPtDccCal_Calibration_UnassignSigGen", typeof(UnassignSigGenDelegate));

                        InstallDeviceToDeviceCallback = (InstallDeviceToDeviceCallbackDelegate)LoadFunction("afPtDccCal_Calibration_InstallDeviceToDeviceCallback", typeof(InstallDeviceToDeviceCallbackDelegate));
                        InstallDeviceToPortCallback = (InstallDeviceToPortCallbackDelegate)LoadFunction("afPtDccCal_Calibration_InstallDeviceToPortCallback", typeof(InstallDeviceToPortCallbackDelegate));
                        // Passing true makes this export optional. If it is absent, the field is
                        // set to null instead of aborting the constructor; the same applies to
                        // SetCalPoints and ClearAllCalPoints below.
                        InstallReadyToMeasureCallback = (InstallReadyToMeasureCallbackDelegate)LoadFunction("afPtDccCal_Calibration_InstallReadyToMeasureCallback", typeof(InstallReadyToMeasureCallbackDelegate), true);
                        SetCalPoints = (SetCalPointsDelegate)LoadFunction("afPtDccCal_Calibration_SetCalPoints", typeof(SetCalPointsDelegate), true);
                        ClearAllCalPoints = (ClearAllCalPointsDelegate)LoadFunction("afPtDccCal_Calibration_ClearAllCalPoints", typeof(ClearAllCalPointsDelegate), true);

                        Reference_FixedLoss_Set = (Reference_FixedLoss_SetDelegate)LoadFunction("afPtDccCal_Calibration_Reference_FixedLoss_Set", typeof(Reference_FixedLoss_SetDelegate));
                        Reference_LossHandlerInstall = (Reference_LossHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_Reference_LossHandlerInstall", typeof(Reference_LossHandlerInstallDelegate));

                        UncalibratedDutPortLosses_FixedLoss_Set = (UncalibratedDutPortLosses_FixedLoss_SetDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedDutPortLosses_FixedLoss_Set", typeof(UncalibratedDutPortLosses_FixedLoss_SetDelegate));
                        UncalibratedDutPortLosses_LossHandlerInstall = (UncalibratedDutPortLosses_LossHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedDutPortLosses_LossHandlerInstall", typeof(UncalibratedDutPortLosses_LossHandlerInstallDelegate));

                        CalibratedDutPortLosses_FixedLoss_Set = (CalibratedDutPortLosses_FixedLoss_SetDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedDutPortLosses_FixedLoss_Set", typeof(CalibratedDutPortLosses_FixedLoss_SetDelegate));
                        CalibratedDutPortLosses_LossHandlerInstall = (CalibratedDutPortLosses_LossHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedDutPortLosses_LossHandlerInstall", typeof(CalibratedDutPortLosses_LossHandlerInstallDelegate));

                        CalibratedRFInPortLosses_FixedLoss_Set = (CalibratedRFInPortLosses_FixedLoss_SetDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedRFInPortLosses_FixedLoss_Set", typeof(CalibratedRFInPortLosses_FixedLoss_SetDelegate));
                        CalibratedRFInPortLosses_LossHandlerInstall = (CalibratedRFInPortLosses_LossHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedRFInPortLosses_LossHandlerInstall", typeof(CalibratedRFInPortLosses_LossHandlerInstallDelegate));

                        CalibratedRFOutPortLosses_FixedLoss_Set = (CalibratedRFOutPortLosses_FixedLoss_SetDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedRFOutPortLosses_FixedLoss_Set", typeof(CalibratedRFOutPortLosses_FixedLoss_SetDelegate));
                        CalibratedRFOutPortLosses_LossHandlerInstall = (CalibratedRFOutPortLosses_LossHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_CalibratedRFOutPortLosses_LossHandlerInstall", typeof(CalibratedRFOutPortLosses_LossHandlerInstallDelegate));

                        // All four system offset bindings are optional, so a library that exports
                        // none of them still loads successfully.
                        UncalibratedSigGenSystemOffset_FixedOffset_Set = (UncalibratedSystemOffset_FixedOffset_SetDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedSigGenSystemOffset_FixedOffset_Set", typeof(UncalibratedSystemOffset_FixedOffset_SetDelegate), true);
                        UncalibratedSigGenSystemOffset_OffsetHandlerInstall = (UncalibratedSystemOffset_OffsetHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedSigGenSystemOffset_OffsetHandlerInstall", typeof(UncalibratedSystemOffset_OffsetHandlerInstallDelegate), true);

                        UncalibratedDigitizerSystemOffset_FixedOffset_Set = (UncalibratedSystemOffset_FixedOffset_SetDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedDigitizerSystemOffset_FixedOffset_Set", typeof(UncalibratedSystemOffset_FixedOffset_SetDelegate), true);
                        UncalibratedDigitizerSystemOffset_OffsetHandlerInstall = (UncalibratedSystemOffset_OffsetHandlerInstallDelegate)LoadFunction("afPtDccCal_Calibration_UncalibratedDigitizerSystemOffset_OffsetHandlerInstall", typeof(UncalibratedSystemOffset_OffsetHandlerInstallDelegate), true);

                        // Execute and SaveData are required, while the three update calls after
                        // Execute are optional and may end up null.
                        Execute = (ExecuteDelegate)LoadFunction("afPtDccCal_Calibration_Execute", typeof(ExecuteDelegate));
                        UpdateUncalibratedDutPortLosses = (UpdateUncalibratedDutPortLossesDelegate)LoadFunction("afPtDccCal_Calibration_UpdateUncalibratedDutPortLosses", typeof(UpdateUncalibratedDutPortLossesDelegate), true);
                        UpdateSigGenSystemOffsets = (UpdateSystemOffsetDelegate)LoadFunction("afPtDccCal_Calibration_UpdateUncalibratedSigGenSystemOffsets", typeof(UpdateSystemOffsetDelegate), true);
                        UpdateDigitizerSystemOffsets = (UpdateSystemOffsetDelegate)LoadFunction("afPtDccCal_Calibration_UpdateUncalibratedDigitizerSystemOffsets", typeof(UpdateSystemOffsetDelegate), true);
                        SaveData = (SaveDataDelegate)LoadFunction("afPtDccCal_Calibration_SaveData", typeof(SaveDataDelegate));

                        // These four handle and port queries are required, so a library missing
                        // any of them is rejected.
                        Create = (CreateDelegate)LoadFunction("afPtDcc_Create", typeof(CreateDelegate));
                        Destroy = (DestroyDelegate)LoadFunction("afPtDcc_Destroy", typeof(DestroyDelegate));
                        PortCount_Get = (PortCount_GetDelegate)LoadFunction("afPtDcc_PortCount_Get", typeof(PortCount_GetDelegate));
                        PortName_Get = (PortName_GetDelegate)LoadFunction("afPtDcc_PortName_Get", typeof(PortName_GetDelegate));

                  }
                  catch
                  {
                        // Freeing the module here keeps a partly bound loader from holding the DLL
                        // loaded after a failure. If LoadLibrary itself failed, dllHandle is still
                        // zero and Unload does nothing.
                        Unload();
                        // A bare throw rethrows the original exception with its stack trace
                        // intact, so the caller sees which load step failed.
                        throw;
                  }
            }

            /// <summary>
            /// Convenience overload that treats the entry point as required by passing canBeMissing
            /// as false.
            /// </summary>
            private Delegate LoadFunction(string functionName, Type delegateType)
            {
                  return LoadFunction(functionName, delegateType, false);
            }

            /// <summary>
            /// Helper method for loading DLL functions
            /// </summary>
            /// <param name="functionName">The fucntion name</param>
            /// <param name="delegateType">The type of function to create</param>
            /// <param name="canBeMissing">If this function is only supported in later versions, set this to true so that the caller can handle this function not being there</param>
            private Delegate LoadFunction(string functionName, Type delegateType, bool canBeMissing)
            {
                  // Looks up the export by exact name in the loaded module. GetProcAddress matches
                  // names as single-byte strings, which fits the default string marshalling of
                  // this DllImport.
                  IntPtr fnPtr = Kernel32.GetProcAddress(this.dllHandle, functionName);
                  // A zero address means the export does not exist in this library.
                  if (fnPtr == IntPtr.Zero)
                  {
                        if (canBeMissing)
                        {
                              // The caller casts this null to the delegate type, which yields a
                              // null field rather than an exception.
                              return null;
                        }
                        else
                        {
                              // Required exports raise an ApplicationException naming the missing
                              // entry point. The constructor catch then unloads the library and
                              // rethrows this exception.
                              throw new ApplicationException("DCC does not support calibration interface: Failed to locate " + functionName + " entry point");
                        }
                  }

                  // Builds a managed delegate of delegateType that calls the native address. The
                  // type's UnmanagedFunctionPointer attribute decides the calling convention used.
                  return Marshal.GetDelegateForFunctionPointer(fnPtr, delegateType);
            }

            // Call this to unload the DLL when you are finished with it
            public void Unload()
            {
                  // The zero check makes repeated calls harmless: after the first call the handle
                  // is cleared and later calls skip FreeLibrary.
                  if (dllHandle != IntPtr.Zero)
                        Kernel32.FreeLibrary(dllHandle);
                  // The delegate fields are not cleared here, so calls through them are only valid
                  // while the library is still loaded.
                  dllHandle = IntPtr.Zero;
            }
      }
}
