///<remarks>
///=================================================================
///Description  : Wrapper class for DCC functions
///=================================================================
///</remarks>
using System;
using System.Text;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    //wrapper around the DCC functionality
    public class Dcc
    {
        //DCC error code mapping
        private enum DccErrorCode
        {
            /// <summary>
            /// Codes fall into two families. In the base DCC range, errors count down from -100000
            /// and warnings would start at 100000. The calibration range uses -200000 and 200000
            /// the same way. ErrorCheck treats only negative values as failures, so any positive
            /// warning code passes through without an exception or a message.
            /// </summary>
            afPtDcc_eFirstWarning = 100000 ,

		    /// <summary>
		    /// The first-error marker has the same value as the invalid-handle code two lines
		    /// below, so both names are one enum value. A switch can list that value only once as a
		    /// case label, which is why ErrorCheck uses this name for the handle message.
		    /// </summary>
		    afPtDcc_eFirstError = -100000 ,
		    /// <summary>
		    /// Zero means success. ErrorCheck returns without throwing for zero and for every
		    /// positive status.
		    /// </summary>
		    afPtDcc_eNoError = 0 ,
		    /// <summary>
		    /// Same value as afPtDcc_eFirstError, -100000. Code that compares against either name
		    /// gets the same result.
		    /// </summary>
		    afPtDcc_eInvalidHandle = -100000 ,
		    afPtDcc_eInvalidPort = -100001 ,
		    afPtDcc_eInvalidPortType = -100002 ,
		    afPtDcc_eInvalidBufferSize = -100003 ,
		    afPtDcc_eInvalidConnectRequest = -100004 ,
		    afPtDcc_eIncompatibleConnectRequest = -100005 ,
		    afPtDcc_eFrequencyOutOfRange = -100006 ,
		    afPtDcc_ePowerOutOfRange = -100007 ,
		    afPtDcc_eUnknownError = -100008 ,
		    afPtDcc_eFailAllocMem = -100009 ,
		    afPtDcc_eInvalidMemAddress = -100010 ,
		    afPtDcc_eFunctionNotSupported = -100011 ,
		    afPtDcc_eInvalidModType = -100012 ,
		    afPtDcc_eFailedToBootDcc = -100013 ,
		    afPtDcc_eSigGenBootError = -100014 ,
		    afPtDcc_eDigitizerBootError = -100015 ,
		    afPtDcc_eCalibrateError = -100016 ,
		    afPtDcc_eFailedToLoadLibrary = -100017 ,
		    afPtDcc_eNoCalDataForModType = -100018 ,
		    afPtDcc_eNoCalDataForDirection = -100019 ,
		    afPtDcc_eNoCalDataForPort = -100020 ,
		    afPtDcc_eNoCalDataForFrequency = -100021 ,
		    /// <summary>
		    /// No case in ErrorCheck matches -100022. A status of -100022 therefore keeps the
		    /// generic formatted message, which contains the number.
		    /// </summary>
		    afPtDcc_eInvalidExternalAddressSource = -100022 ,
		    afPtDcc_eFailedToReadCalibrationData = -100023 ,
		    afPtDcc_eInvalidCalibrationData = -100024 ,
		    afPtDcc_eSpecifiedChannelNotConfigured = -100025 ,
		    afPtDcc_eNotInListMode = -100026 ,
		    afPtDcc_eUnsupportedCombinerType = -100027 ,
		    afPcDcc_eCannotSetChannelWhenListModeIsEnabled = -100028 ,
		    afPtDcc_eTooManyPortsInCalibrationFile = -100029 ,
		    afPtDcc_eDownlinkFrequencyConflict = -100030 ,
		    afPtDcc_eUplinkFrequencyConflict = -100031 ,
		    afPtDcc_eFailedToReadConfigData = -100032 ,
		    afPtDcc_eInvalidConfigData = -100033 ,
		    afPtDcc_eFailedToBalanceDownlinkPathLosses = -100034 ,

		    /// <summary>
		    /// Calibration-stage codes start here. They are kept in the same enum so that one
		    /// ErrorCheck switch covers both families.
		    /// </summary>
		    afPtDccCal_eFirstWarning = 200000 ,
		    /// <summary>
		    /// This range has the same aliasing as the base range: -200000 is both the first-error
		    /// marker and the invalid-direction code.
		    /// </summary>
		    afPtDccCal_eFirstError = -200000 ,
		    afPtDccCal_eInvalidDirection =	 -200000 ,
		    afPtDccCal_eNoSigGen = -200001 ,
		    afPtDccCal_eNoDigitizer = -200002 ,
		    afPtDccCal_eNoDeviceToDevicePromptCallback =	 -200003 ,
		    afPtDccCal_eNoDeviceToPortPromptCallback =	 -200004 ,
		    afPtDccCal_eFailedToReadSourceTemperature = -200005 ,
		    afPtDccCal_eFailedToReadReceiveTemperature = -200006 ,
		    afPtDccCal_eSigGenOperationFailed = -200007 ,
		    afPtDccCal_eSigSourceOperationFailed = -200008 ,
		    afPtDccCal_eInvalidSigGen = -200009 ,
		    afPtDccCal_eInvalidSigSource =	 -200010 ,
		    afPtDccCal_eDigitizerOperationFailed = -200011 ,
		    afPtDccCal_ePowerMeterOperationFailed = -200012 ,
		    afPtDccCal_eInvalidDigitizer =	 -200013 ,
		    afPtDccCal_eInvalidPowerMeter =	 -200014 ,
		    afPtDccCal_eFrequencyOutOfRange =	 -200015 ,
		    afPtDccCal_eMeasuredLossValueUnexpected =	 -200016 ,
		    afPtDccCal_eTooManyPortsInCalFile = -200017 ,
		    afPtDccCal_eCannotWriteFile = -200018 ,
		    afPtDccCal_ePowerMeterLevelOverrange =	 -200019 ,
		    afPtDccCal_ePowerMeterFrequencyOutOfLimits = -200020 ,
		    afPtDccCal_ePowerMeterMaxLevelOutOfLimits = -200021 ,
		    afPtDccCal_eSigSourceLevelOutOfLimits =	 -200022 ,
		    afPtDccCal_eSigSourceFrequencyOutOfLimits = -200023 ,
		    afPtDccCal_eCannotSetChannelWhenChannelListNotConfigured = -200024 ,
		    afPtDccCal_eFailedToSetSourceCalReferenceTemp =	 -200025 ,
		    afPtDccCal_eCalibrationAbortedOnRequest = -200026 ,
	
        }

        //library loader
        private DccLoader dccLoader;

        //DCC handle
        private IntPtr dccHandle;

        //constructor
        public Dcc(string dllName, string resourceString) 
        {
            // The loader is created outside the try block. If its constructor throws, no library
            // is held, and the exception leaves this constructor without any cleanup.
            dccLoader =  new DccLoader(dllName);
            try
            {
                // Create fills dccHandle through the out parameter. A negative status becomes an
                // ApplicationException inside the try, so the catch below also handles error
                // statuses, not just exceptions thrown by the loader.
                ErrorCheck(dccLoader.Create(resourceString, out dccHandle));
            }
            catch
            {
                // Any failure in Create, including the exception ErrorCheck raises, unloads the
                // library before the exception continues. The bare throw keeps the original stack
                // trace, and a constructor that fails leaves nothing loaded.
                dccLoader.Unload();
                throw;
            }
        }

        //destroys the DCC
        public void Destroy()
        {
            // The handle is released through the loader's entry points, so Destroy on the handle
            // has to run before Unload removes them. Reversing the order would call into a library
            // that is no longer loaded.
            try
            {
                // A negative status from Destroy is turned into an ApplicationException here, but
                // it only reaches the caller after the finally block has run.
                ErrorCheck(dccLoader.Destroy(dccHandle));
            }
            finally
            {
                // Runs even when Destroy reports an error. The library is unloaded first, and then
                // the exception from ErrorCheck propagates to the caller.
                dccLoader.Unload();
            }
        }

        //checks for errors and raises exception if required
        private void ErrorCheck(int status)
        {
            // Only negative statuses count as failures. Zero and positive warning codes return
            // quietly, with no message built.
            if (status < 0)
            {
                // Default text for any negative status that has no case below, for example
                // -100022, or -300000, which is outside both ranges. In those cases the raw number
                // is the only detail in the message.
                string statusText = string.Format("Eror Code {0}", status);
                // C# allows casting an int that matches no enum member. The switch then matches no
                // case, and the default text from the line above stands.
                DccErrorCode code = (DccErrorCode)status;
                switch (code)
                {
                    // This label is the value -100000, which is also the invalid-handle code. That
                    // is why the message speaks of the handle even though the case name says first
                    // error.
                    case DccErrorCode.afPtDcc_eFirstError:
                        statusText = "The handle is invalid";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidPort:
                        statusText = "Invalid DCC port";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidPortType:
                        statusText = "Invalid DCC port type";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidBufferSize:
                        statusText = "Invalid buffer size";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidConnectRequest:
                        statusText = "Invalid DCC connection request";
                        break;
                    case DccErrorCode.afPtDcc_eIncompatibleConnectRequest:
                        statusText = "Incompatible DCC connection request";
                        break;
                    case DccErrorCode.afPtDcc_eFrequencyOutOfRange:
                        statusText = "Frequency out of range";
                        break;
                    case DccErrorCode.afPtDcc_ePowerOutOfRange:
                        statusText = "Power out of range";
                        break;
                    // The unknown-error code maps to a general DCC message rather than to the
                    // default text. This means its number, -100008, does not appear in the
                    // exception text.
                    case DccErrorCode.afPtDcc_eUnknownError:
                        statusText = "DCC error";
                        break;
                    case DccErrorCode.afPtDcc_eFailAllocMem:
                        statusText = "Failed to allocate memory";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidMemAddress:
                        statusText = "Invalid memory address";
                        break;
                    case DccErrorCode.afPtDcc_eFunctionNotSupported:
                        statusText = "Function not implemented";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidModType:
                        statusText = "Invalid modulation type";
                        break;
                    case DccErrorCode.afPtDcc_eFailedToBootDcc:
                        statusText = "Failed to boot DUT connection control";
                        break;
                    case DccErrorCode.afPtDcc_eSigGenBootError:
                        statusText = "Signal generator boot error";
                        break;
                    case DccErrorCode.afPtDcc_eDigitizerBootError:
                        statusText = "Digitizer boot error";
                        break;
                    case DccErrorCode.afPtDcc_eCalibrateError:
                        statusText = "DCC calibrate error";
                        break;
                    case DccErrorCode.afPtDcc_eFailedToLoadLibrary:
                        statusText = "Failed to load library";
                        break;
                    case DccErrorCode.afPtDcc_eNoCalDataForModType:
                        statusText = "No cal data for modulation type";
                        break;
                    case DccErrorCode.afPtDcc_eNoCalDataForDirection:
                        statusText = "No cal data for direction";
                        break;
                    case DccErrorCode.afPtDcc_eNoCalDataForPort:
                        statusText = "No cal data for port type";
                        break;
                    case DccErrorCode.afPtDcc_eNoCalDataForFrequency:
                        statusText = "No cal data for frequency";
                        break;
                    case DccErrorCode.afPtDcc_eFailedToReadCalibrationData:
                        statusText = "The DUT connection control calibration data could not be read";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidCalibrationData:
                        statusText = "The DUT connection control calibration data is invalid";
                        break;
                    case DccErrorCode.afPtDcc_eSpecifiedChannelNotConfigured:
                        statusText = "Internal DCC Error - Specified channel not configured";
                        break;
                    case DccErrorCode.afPtDcc_eNotInListMode:
                        statusText = "Internal DCC Error - Not in list mode";
                        break;
                    case DccErrorCode.afPtDcc_eUnsupportedCombinerType:
                        statusText = "The DCC does not support the combiner";
                        break;
                    case DccErrorCode.afPcDcc_eCannotSetChannelWhenListModeIsEnabled:
                        statusText = "Internal DCC Error - Cannot set channel in list mode";
                        break;
                    case DccErrorCode.afPtDcc_eTooManyPortsInCalibrationFile:
                        statusText = "Too many DCC ports in the calibration file";
                        break;
                    case DccErrorCode.afPtDcc_eDownlinkFrequencyConflict:
                        statusText = "The downlink frequency for DCC ports are in conflict";
                        break;
                    case DccErrorCode.afPtDcc_eUplinkFrequencyConflict:
                        statusText = "The uplink frequency for DCC ports are in conflict";
                        break;
                    case DccErrorCode.afPtDcc_eFailedToReadConfigData:
                        statusText = "Failed to read DCC configuration data";
                        break;
                    case DccErrorCode.afPtDcc_eInvalidConfigData:
                        statusText = "Invalid DCC configuration data";
                        break;
                    case DccErrorCode.afPtDcc_eFailedToBalanceDownlinkPathLosses:
                        statusText = "Failed to balance DCC downlink path losses, verify the DCC calibration file";
                        break;
                    // -200000 here is also the invalid-direction code. As with -100000, only one
                    // of the two names can appear as a case label.
                    case DccErrorCode.afPtDccCal_eFirstError:
                        statusText = "Invalid Direction";
                        break;
                    case DccErrorCode.afPtDccCal_eNoSigGen:
                        statusText = "No Signal Generator assigned";
                        break;
                    case DccErrorCode.afPtDccCal_eNoDigitizer:
                        statusText = "No Digitizer assigned";
                        break;
                    case DccErrorCode.afPtDccCal_eNoDeviceToDevicePromptCallback:
                        statusText = "No Device to Device Prompt callback installed";
                        break;
                    case DccErrorCode.afPtDccCal_eNoDeviceToPortPromptCallback:
                        statusText = "No Device to Port Prompt callback installed";
                        break;
                    case DccErrorCode.afPtDccCal_eFailedToReadSourceTemperature:
                        statusText = "Failed to read source temperature";
                        break;
                    case DccErrorCode.afPtDccCal_eFailedToReadReceiveTemperature:
                        statusText = "Failed to read receive temperature";
                        break;
                    case DccErrorCode.afPtDccCal_eSigGenOperationFailed:
                        statusText = "Signal Generator operation failed";
                        break;
                    case DccErrorCode.afPtDccCal_eSigSourceOperationFailed:
                        statusText = "Signal Source operation failed";
                        break;
                    case DccErrorCode.afPtDccCal_eInvalidSigGen:
                        statusText = "Invalid Signal Generator";
                        break;
                    case DccErrorCode.afPtDccCal_eInvalidSigSource:
                        statusText = "Invalid Signal Source";
                        break;
                    case DccErrorCode.afPtDccCal_eDigitizerOperationFailed:
                        statusText = "Digitizer operation failed";
                        break;
                    case DccErrorCode.afPtDccCal_ePowerMeterOperationFailed:
                        statusText = "Power Meter operation failed";
                        break;
                    case DccErrorCode.afPtDccCal_eInvalidDigitizer:
                        statusText = "Invalid Digitizer";
                        break;
                    case DccErrorCode.afPtDccCal_eInvalidPowerMeter:
                        statusText = "Invalid Power meter";
                        break;
                    case DccErrorCode.afPtDccCal_eFrequencyOutOfRange:
                        statusText = "Frequency out of range";
                        break;
                    case DccErrorCode.afPtDccCal_eMeasuredLossValueUnexpected:
                        statusText = "Measured loss value unexpected";
                        break;
                    case DccErrorCode.afPtDccCal_eTooManyPortsInCalFile:
                        statusText = "Too many ports in calibration file";
                        break;
                    case DccErrorCode.afPtDccCal_eCannotWriteFile:
                        statusText = "Cannot write to file";
                        break;
                    case DccErrorCode.afPtDccCal_ePowerMeterLevelOverrange:
                        statusText = "Power Meter level over-range";
                        break;
                    case DccErrorCode.afPtDccCal_ePowerMeterFrequencyOutOfLimits:
                        statusText = "Power Meter frequency out of limits";
                        break;
                    case DccErrorCode.afPtDccCal_ePowerMeterMaxLevelOutOfLimits:
                        statusText = "Power Meter maximum level out of limits";
                        break;
                    case DccErrorCode.afPtDccCal_eSigSourceLevelOutOfLimits:
                        statusText = "Signal Source level out of limits";
                        break;
                    case DccErrorCode.afPtDccCal_eSigSourceFrequencyOutOfLimits:
                        statusText = "Signal Source frequency out of limits";
                        break;
                    case DccErrorCode.afPtDccCal_eCannotSetChannelWhenChannelListNotConfigured:
                        statusText = "Cannot set channel when channel list is not configured";
                        break;
                    case DccErrorCode.afPtDccCal_eFailedToSetSourceCalReferenceTemp:
                        statusText = "Failed to set source calibration reference temperature";
                        break;
                    case DccErrorCode.afPtDccCal_eCalibrationAbortedOnRequest:
                        statusText = "Calibration aborted by user";
                        break;
                    case DccErrorCode.afPtDcc_eNoError:
                        statusText = "";
                        break;
                }
                // Every negative status ends in this exception, whether or not a specific message
                // was found. The exception carries only text; the numeric code survives only in
                // the default message for codes with no case.
                throw new ApplicationException(statusText);
            }
        }

        //assign a digitizer
        public void AssignDigitizerByResource(string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd)
        {
            // The digitizer is chosen by its resource string. Both AFBOOL flags are passed to the
            // loader unchanged, and a negative result throws with the matching text, such as the
            // digitizer boot error for -100015.
            ErrorCheck(dccLoader.AssignDigitizerByResource(dccHandle, resourceString, freqStdIsInternal, terminateFreqStd));
        }

        /// <summary>
        /// Reverses AssignDigitizerByResource on the same handle. This wrapper does not track
        /// whether a digitizer was assigned; any negative status from the loader throws.
        /// </summary>
        public void UnassignDigitizer()
        {
            ErrorCheck(dccLoader.UnassignDigitizer(dccHandle));
        }

        //assign a signal generator 
        public void AssignSigGenByResource(string resourceString, AFBOOL freqStdIsInternal, AFBOOL terminateFreqStd)
        {
            // Same pattern as the digitizer assignment, for the signal generator. A signal
            // generator boot failure (-100014) comes back as an ApplicationException with that
            // message.
            ErrorCheck(dccLoader.AssignSigGenByResource(dccHandle, resourceString, freqStdIsInternal, terminateFreqStd));
        }

        /// <summary>
        /// Undoes the signal generator assignment on this handle. Errors are raised through
        /// ErrorCheck like every required call.
        /// </summary>
        public void UnassignSigGen()
        {
            ErrorCheck(dccLoader.UnassignSigGen(dccHandle));
        }

        //callbacks from calibration
        public void InstallDeviceToDeviceCallback(afPtDccCal_PromptCallback_DeviceToDevice_t handler, IntPtr userData)
        { 
            // The handler and userData go to the loader exactly as given, and this class keeps no
            // reference to the handler. The calibration error table has a code for this prompt
            // callback being absent (-200003).
            ErrorCheck(dccLoader.InstallDeviceToDeviceCallback(dccHandle, handler, userData));
        }

        /// <summary>
        /// Same as the device-to-device install, for the device-to-port prompt. Its matching
        /// missing-callback code is -200004.
        /// </summary>
        public void InstallDeviceToPortCallback(afPtDccCal_PromptCallback_DeviceToPort_t handler, IntPtr userData)
        { 
            ErrorCheck(dccLoader.InstallDeviceToPortCallback(dccHandle, handler, userData));
        }

        //optional, so handle not being supplied 
        public bool InstallReadyToMeasureCallback(afPtDccCal_ReadyToMeasureCallback_t handler, IntPtr userData)
        {
            // The loader may not provide this entry point. Checking for null lets the method
            // report false instead of invoking a missing delegate.
            if (dccLoader.InstallReadyToMeasureCallback != null)
            {
                int result = dccLoader.InstallReadyToMeasureCallback(dccHandle, handler, userData);
                // Unlike the ErrorCheck methods, a failure here returns false rather than
                // throwing, and a positive warning status counts as success. A caller cannot tell
                // an absent entry point from a failed call.
                return result >= 0;
            }
            return false;
        }

        //set cal points for calibration (optional method)
        public bool SetCalPoints(DccCalModulationType modType, DccCalDirection direction, 
                                 AFBOOL[] dutPortsEnabled, double[] frequencies)
        {
            // Optional entry point, handled the same way as InstallReadyToMeasureCallback. False
            // covers both an absent function and a negative status.
            if (dccLoader.SetCalPoints != null)
            {
                // The counts come from the arrays themselves, so a null array throws
                // NullReferenceException here before the loader is called. The two arrays may
                // differ in length because each count is passed separately. For example, 4 port
                // flags and 10 frequencies pass 4 and 10.
                int status = dccLoader.SetCalPoints(dccHandle, modType, direction,
                                                    dutPortsEnabled, dutPortsEnabled.Length,
                                                    frequencies, frequencies.Length);
                return status >= 0;
            }
            return false;
        }

        //remove all cal points
        public bool ClearAllCalPoints()
        {
            // Optional like SetCalPoints. It returns true for any non-negative status, so clearing
            // when no points exist still counts as success if the loader returns zero.
            if (dccLoader.ClearAllCalPoints != null)
            {
                int status = dccLoader.ClearAllCalPoints(dccHandle);
                return status >= 0;
            }
            return false;
        }

        //starts the calibration measurement sequence
        public void Execute()
        {
            // Runs the calibration on the handle using whatever earlier calls set up: assigned
            // instruments, prompt callbacks, cal points and losses. A negative result throws with
            // the matching text, for example -200026 when calibration is aborted on request.
            ErrorCheck(dccLoader.Execute(dccHandle));
        }

        #region Get updated offsets

        //accessors for determining which methods are avaialable to the application
        public bool CanUpdateUncalibratedDutPortLosses
        {
            // True only when the loader supplied the entry point. UpdateUncalibratedDutPortLosses
            // does not check for it, so read this property first.
            get
            {
                return dccLoader.UpdateUncalibratedDutPortLosses != null;
            }
        }

        /// <summary>
        /// Requires all three entry points because UpdateUncalibratedSigGenOffsets and the two
        /// signal generator offset setters below each invoke their delegate without a null check.
        /// Any one of them being absent makes this false.
        /// </summary>
        public bool CanUpdateSigGenOffsets
        {
            get
            {
                return dccLoader.UpdateSigGenSystemOffsets != null
                        && dccLoader.UncalibratedSigGenSystemOffset_FixedOffset_Set != null
                        && dccLoader.UncalibratedSigGenSystemOffset_OffsetHandlerInstall != null;
            }
        }

        /// <summary>
        /// The same three-way check for the digitizer side. It guards
        /// UpdateUncalibratedDigitizerOffsets and both digitizer offset setters.
        /// </summary>
        public bool CanUpdateDigitizerOffsets
        {
            get
            {
                return dccLoader.UpdateDigitizerSystemOffsets != null
                        && dccLoader.UncalibratedDigitizerSystemOffset_FixedOffset_Set != null 
                        && dccLoader.UncalibratedDigitizerSystemOffset_OffsetHandlerInstall != null;
            }
        }

        public void UpdateUncalibratedDutPortLosses(bool applyAsOffset)
        {
            // The bool becomes AFBOOL.True or AFBOOL.False for the loader. If the entry point is
            // absent, invoking it throws NullReferenceException rather than an
            // ApplicationException, so check CanUpdateUncalibratedDutPortLosses first.
            ErrorCheck(dccLoader.UpdateUncalibratedDutPortLosses(dccHandle, applyAsOffset ? AFBOOL.True : AFBOOL.False));
        }

        public void UpdateUncalibratedSigGenOffsets(bool applyAsOffset)
        {
            // Guarded by CanUpdateSigGenOffsets in the same way. applyAsOffset is converted to
            // AFBOOL as above.
            ErrorCheck(dccLoader.UpdateSigGenSystemOffsets(dccHandle, applyAsOffset ? AFBOOL.True : AFBOOL.False));
        }

        public void UpdateUncalibratedDigitizerOffsets(bool applyAsOffset)
        {
            // Guarded by CanUpdateDigitizerOffsets. A negative status from the loader throws
            // through ErrorCheck.
            ErrorCheck(dccLoader.UpdateDigitizerSystemOffsets(dccHandle, applyAsOffset ? AFBOOL.True : AFBOOL.False));
        }
        #endregion

        #region set losses
        
        /// <summary>
        /// A fixed value and a frequency-dependent handler are two ways of supplying the reference
        /// loss. This wrapper forwards whichever is called and does not record which one is in
        /// effect.
        /// </summary>
        public void Reference_FixedLoss_Set(double loss)
        {
            ErrorCheck(dccLoader.Reference_FixedLoss_Set(dccHandle, loss));
        }

        /// <summary>
        /// The handler type is shared by every loss and offset installer in this class. userData is
        /// passed through untouched for the loader to hand back to it.
        /// </summary>
        public void Reference_LossHandlerInstall(afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.Reference_LossHandlerInstall(dccHandle, handler, userData));
        }

        /// <summary>
        /// portIndex is forwarded unchecked, so any range check is left to the loader. A negative
        /// status it returns throws here.
        /// </summary>
        public void UncalibratedDutPortLosses_FixedLoss_Set(ushort portIndex, double loss)
        {
            ErrorCheck(dccLoader.UncalibratedDutPortLosses_FixedLoss_Set(dccHandle, portIndex, loss));
        }

        /// <summary>
        /// A frequency-dependent alternative to the fixed uncalibrated loss for one port. The same
        /// unchecked portIndex rule applies.
        /// </summary>
        public void UncalibratedDutPortLosses_LossHandlerInstall(ushort portIndex, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.UncalibratedDutPortLosses_LossHandlerInstall(dccHandle, portIndex, handler, userData));
        }

        /// <summary>
        /// Calibrated port losses are set separately from uncalibrated ones, each indexed by port.
        /// Setting one does not touch the other through this wrapper.
        /// </summary>
        public void CalibratedDutPortLosses_FixedLoss_Set(ushort portIndex, double loss)
        {
            ErrorCheck(dccLoader.CalibratedDutPortLosses_FixedLoss_Set(dccHandle, portIndex, loss));
        }

        /// <summary>
        /// Per-port handler for calibrated losses. Like the other installers, it throws through
        /// ErrorCheck on a negative status.
        /// </summary>
        public void CalibratedDutPortLosses_LossHandlerInstall(ushort portIndex, afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.CalibratedDutPortLosses_LossHandlerInstall(dccHandle, portIndex, handler, userData));
        }

        /// <summary>
        /// RF-in and RF-out losses take no port index, so one value applies to the whole path.
        /// </summary>
        public void CalibratedRFInPortLosses_FixedLoss_Set(double loss)
        {
            ErrorCheck(dccLoader.CalibratedRFInPortLosses_FixedLoss_Set(dccHandle, loss));
        }

        /// <summary>
        /// Handler form of the RF-in loss, forwarded with userData unchanged.
        /// </summary>
        public void CalibratedRFInPortLosses_LossHandlerInstall(afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.CalibratedRFInPortLosses_LossHandlerInstall(dccHandle, handler, userData));
        }

        /// <summary>
        /// A single fixed loss for the RF-out path, with no port index.
        /// </summary>
        public void CalibratedRFOutPortLosses_FixedLoss_Set(double loss)
        {
            ErrorCheck(dccLoader.CalibratedRFOutPortLosses_FixedLoss_Set(dccHandle, loss));
        }

        /// <summary>
        /// Handler form of the RF-out loss. Errors are raised as with the fixed setter.
        /// </summary>
        public void CalibratedRFOutPortLosses_LossHandlerInstall(afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.CalibratedRFOutPortLosses_LossHandlerInstall(dccHandle, handler, userData));
        }
        #endregion

        #region set offsets
        /// <summary>
        /// One of the three entry points that CanUpdateSigGenOffsets checks. Calling this when the
        /// entry point is absent throws NullReferenceException.
        /// </summary>
        public void UncalibratedSigGenSystemOffset_FixedOffset_Set(double offset)
        {
            ErrorCheck(dccLoader.UncalibratedSigGenSystemOffset_FixedOffset_Set(dccHandle, offset));
        }

        /// <summary>
        /// Handler form of the signal generator offset. It uses the same loss callback type as the
        /// loss installers.
        /// </summary>
        public void UncalibratedSigGenSystemOffset_OffsetHandlerInstall(afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.UncalibratedSigGenSystemOffset_OffsetHandlerInstall(dccHandle, handler, userData));
        }

        /// <summary>
        /// Counterpart for the digitizer offset, covered by CanUpdateDigitizerOffsets.
        /// </summary>
        public void UncalibratedDigitizerSystemOffset_FixedOffset_Set(double offset)
        {
            ErrorCheck(dccLoader.UncalibratedDigitizerSystemOffset_FixedOffset_Set(dccHandle, offset));
        }

        /// <summary>
        /// Handler form of the digitizer offset. It is also part of the CanUpdateDigitizerOffsets
        /// check.
        /// </summary>
        public void UncalibratedDigitizerSystemOffset_OffsetHandlerInstall(afPtDccCal_FrequencyDependentLossCallBack_t handler, IntPtr userData)
        {
            ErrorCheck(dccLoader.UncalibratedDigitizerSystemOffset_OffsetHandlerInstall(dccHandle, handler, userData));
        }
        #endregion

        #region save cal file
        /// <summary>
        /// filename is forwarded as given. A write failure such as -200018 becomes an
        /// ApplicationException whose text reports that the file cannot be written.
        /// </summary>
        public void SaveData(string filename)
        {
            ErrorCheck(dccLoader.SaveData(dccHandle, filename));
        }
        #endregion

        #region Port reporting
        public ushort PortCount_Get(ushort portType)
        {
            // Filled only through the out parameter of the loader call.
            ushort count;
            // If the status is negative, the exception replaces the return, so a caller never
            // receives a count from a failed call.
            ErrorCheck(dccLoader.PortCount_Get(dccHandle, portType, out count));
            return count;
        }

        public string PortName_Get(ushort portType, ushort portIdx)
        {
            // A buffer with capacity 50 is handed to the loader.
            StringBuilder portName = new StringBuilder(50);
            // The capacity is passed along as a ushort, so the loader knows how many characters it
            // may write. ToString returns whatever the loader filled in, which is an empty string
            // if nothing was written.
            ErrorCheck(dccLoader.PortName_Get(dccHandle, portType, portIdx, portName, (ushort)portName.Capacity));
            return portName.ToString();
        }
 
        #endregion
    }
}
