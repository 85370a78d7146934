/*
 * Describes a trace that can be plotted, together with the source that supplies traces and shows
 * them. A trace holds its points as TraceEntry pairs, its axis names and style, and its DUT. It
 * can also point to a master trace and to a list of reference traces, so traces can be linked to
 * one another. The provider lists all traces or only one DUT's traces, and displays a chosen one.
 */
using System.Collections.Generic;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    // Data needed to display a trace
    internal interface ITraceDisplayData
    {
        string Name { get; }
        string IndexName { get; }
        string Heading { get; }
        string XAxisName { get; }
        string YAxisName { get; }
        TraceStyle Style { get; }
        TraceOptions Options { get; }
        bool IsReferenceTrace { get; }
        int ReferenceIndex { get; }
        /// <summary>
        /// Paired with IsReferenceTrace and ReferenceIndex, this lets a trace describe how it
        /// relates to its master.
        /// </summary>
        TraceAdjustmentMode AdjustmentMode { get; }
        ScreenResultWriter.DutContext DutContext { get; }
        string TestPointContext { get; }
        string IndexString { get; }
        afPt_ResultType_t ResultType { get; }
        ResultDisplayWrapper.TraceEntry[] TraceData { get; }
        /// <summary>
        /// These are the traces linked to this one, and MasterTrace is the link back.
        /// </summary>
        List<ITraceDisplayData> ReferenceTraces { get; }
        ITraceDisplayData MasterTrace { get; }
    }

    // Source of traces for display
    internal interface ITraceProvider
    {
        List<ITraceDisplayData> Traces { get; }
        List<ITraceDisplayData> GetTraces(ScreenResultWriter.DutContext dut);
        List<ScreenResultWriter.DutContext> Duts { get; }
        /// <summary>
        /// The flag chooses between opening a new window and reusing one.
        /// </summary>
        void DisplayTrace(bool newWindow, ITraceDisplayData trace);
    }
}
