/*
 * Declares the value types and callback signatures used to set up a calibration run: direction,
 * modulation kind, the kind of device, and the port kind. Every callback except the fixture one
 * takes an IntPtr user-data value as its first argument, and the last three take the devices or
 * port involved.
 */
using System;

namespace Fenmenia.PXI.Maestro.UI
{
    public enum DccCalDirection
    {
        Uplink,
        Downlink
    }

    public enum DccCalModulationType
    {
        GSM,
        EDGE,
        UMTS,
        CW,
        LteUplink,
        WLAN,
        Bluetooth,
        DECT,
        LteDownlink,
        UmtsDownlink
    }

    public enum afPtDccCal_DeviceType_t
    {
        /// <summary>
        /// Because this member comes first, it has value 0 and is the default for an unset field of
        /// this type.
        /// </summary>
        afPtDccCal_dtSigGen,
        afPtDccCal_dtDigitizer
    }

    public enum afPtDcc_PortType_t
    {
        afPtDcc_ptDevicePort,
        afPtDcc_ptGeneratorPort,
        afPtDcc_ptDigitizerPort
    }

    /// <summary>
    /// Takes an IntPtr user-data value and a frequency, and returns a double loss figure for that
    /// frequency; the signature does not fix the units.
    /// </summary>
    public delegate double afPtDccCal_FrequencyDependentLossCallBack_t(IntPtr userData, double frequency);
    public delegate void afPtDccCal_PromptCallback_DeviceToDevice_t(IntPtr userData, afPtDccCal_DeviceType_t firstDevice, afPtDccCal_DeviceType_t secondDevice);
    public delegate void afPtDccCal_PromptCallback_DeviceToPort_t(IntPtr userData, afPtDccCal_DeviceType_t device, afPtDcc_PortType_t portType, ushort portId);
    /// <summary>
    /// Unlike the prompt callbacks, this one returns an int status to its caller instead of void.
    /// </summary>
    public delegate int afPtDccCal_ReadyToMeasureCallback_t(IntPtr userData);
    /// <summary>
    /// Receives only the DUT index and no user-data pointer, so any state it needs must be captured
    /// by the delegate target.
    /// </summary>
    public delegate void afPtFixtureControl_ReadyToStartCallback_t(uint dutIndex);
}
