using System;
using System.ComponentModel;

namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Scale of a value, in consecutive steps of 1000 with Unity (x1) as zero, so that one step up
    /// (++) divides the shown value by 1000. The converter gives the SI prefix ("k", "m", "").
    /// </summary>
    [TypeConverter(typeof(EnumTextTypeConverter))]
    public enum Multiplier
    {
        [EnumText("p")]
        Pico = -4,
        [EnumText("n")]
        Nano = -3,
        [EnumText("µ")]
        Micro = -2,
        [EnumText("m")]
        Milli = -1,
        [EnumText("")]
        Unity = 0,
        [EnumText("k")]
        Kilo = 1,
        [EnumText("M")]
        Mega = 2,
        [EnumText("G")]
        Giga = 3
    }

    /// <summary>
    /// Unit of a setting or result. The converter gives the unit symbol; AllowScaling gives the
    /// multipliers a shown value may be scaled through.
    /// </summary>
    [TypeConverter(typeof(EnumTextTypeConverter))]
    public enum Units
    {
        [EnumText("")]
        None = 0,
        dB,
        dBm,
        dBc,
        [AllowScaling(true, Multiplier.Unity, Multiplier.Giga)]
        Hz,
        [AllowScaling(true, Multiplier.Pico, Multiplier.Unity)]
        s,
        [AllowScaling(true, Multiplier.Nano, Multiplier.Kilo)]
        V,
        [AllowScaling(true, Multiplier.Pico, Multiplier.Unity)]
        A,
        [AllowScaling(true, Multiplier.Pico, Multiplier.Kilo)]
        W,
        ppm,
        [EnumText("%")]
        Percent,
        [EnumText("°")]
        Degrees
    }

    /// <summary>
    /// How a result is drawn in the trace display; None results are not drawn. The first member is
    /// the style of a new trace.
    /// </summary>
    public enum TraceStyle
    {
        ConnectingLines = 0,
        Points,
        None
    }

    /// <summary>
    /// Display options of a trace.
    /// </summary>
    [Flags]
    public enum TraceOptions : uint
    {
        None = 0
    }

    /// <summary>
    /// How the trace display lines up the traces: on the display centre or on the trace's
    /// reference index.
    /// </summary>
    public enum TraceAdjustmentMode
    {
        DisplayCentre,
        ReferenceIndex
    }
}
