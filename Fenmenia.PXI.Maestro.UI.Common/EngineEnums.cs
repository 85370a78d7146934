using System;
using System.ComponentModel;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Result types of a measurement, one bit each. The names are the ones the structure XML and
    /// the test plans use; a set of types is written as "afPt_rtLive, afPt_rtMinHold". Bits from
    /// 0x01000000 up are kept free for the markers the editor adds on top of these.
    /// </summary>
    [Flags]
    [Prefix("afPt_rt")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPt_ResultType_t
    {
        afPt_rtLive = 0x1,
        afPt_rtMinHold = 0x2,
        afPt_rtMaxHold = 0x4,
        afPt_rtAbsMinHold = 0x8,
        afPt_rtAbsMaxHold = 0x10,
        afPt_rtAverage = 0x20,
        afPt_rtStdDev = 0x40,
        afPt_rtLast = 0x80,
        afPt_rtAllTrue = 0x100,
        afPt_rtUnknown = 0x200
    }

    /// <summary>
    /// How a test node is executed during initial and repeat executions.
    /// </summary>
    [Prefix("afPt_tnem")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPt_TestNodeExecutionMode_t
    {
        afPt_tnemDefault = 0
    }

    /// <summary>
    /// Which child nodes of a test node are executed again during retries.
    /// </summary>
    [Prefix("afPt_tnrem")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPt_TestNodeRepeatExecutionMode_t
    {
        afPt_tnremFailedChildNodesOnly = 0,
        afPt_tnremAllChildNodes = 1
    }

    /// <summary>
    /// Kind of a DUT's device port: TDD for the primary port, FDD for the secondary one.
    /// </summary>
    public enum afPt_DevicePortType_t
    {
        TDD = 0,
        FDD = 1
    }

    /// <summary>
    /// Address source of the DUT connection control's list mode.
    /// </summary>
    [Prefix("afPt_DccCtrlExtAddrSource")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPt_DccCtrlExtAddrSource_t
    {
        afPt_DccCtrlExtAddrSourceContinuousCopy = 0
    }

    /// <summary>
    /// VST self-calibration: off, or on, when the module temperature has moved by more than the
    /// configured delta since the last calibration.
    /// </summary>
    public enum afPt_VstSelfCalMode_t
    {
        afPt_VSC_OFF = 0,
        afPt_VSC_ON = 1
    }

    /// <summary>
    /// Status reported to the self-calibration callback: Performing when a calibration starts,
    /// Complete when it has ended (with the error code of the calibration).
    /// </summary>
    public enum afPt_VstSelfCalStatus_t
    {
        VstSelfCalStatus_Performing = 0,
        VstSelfCalStatus_Complete = 1
    }

    /// <summary>
    /// Reference clock of a digitizer or signal generator.
    /// </summary>
    public enum FrequencyStandard
    {
        Internal = 0,
        External = 1
    }

    /// <summary>
    /// Whether a QAlign test group writes the aligned values to the DUT's NV memory.
    /// </summary>
    public enum NVWriteMode
    {
        NoWrite = 0,
        Write = 1
    }

    /// <summary>
    /// GUI features a measurement module may require (structure XML attribute
    /// requiredGUIFeatures). Custom modules need the features of V_3_0_3.
    /// </summary>
    [Flags]
    public enum GUIFeatures
    {
        V_3_0_3 = 0x1,
        V_3_0_4 = 0x2,
        CustomModule = V_3_0_3
    }

    /// <summary>
    /// Features a measurement module implements (structure XML attribute moduleFeatures).
    /// </summary>
    [Flags]
    public enum ModuleFeatures
    {
        GetMeasurementsForNamedSettings = 0x1,
        LimitChecking = 0x2
    }
}
