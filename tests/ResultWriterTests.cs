/*
 * Drives the native result-writer entry points from end to end. Two logging writers are registered
 * with a DotNetResultWriter, and the test then creates a factory, a DUT context and a result
 * context through the P/Invoke calls, writes values, updates the status, closes each context and
 * destroys the factory. Each writer hands out child Writers that share its log, so one list per
 * writer records the whole call order across every context. The first writer writes metadata back
 * on each close, and both logs must match the same expected sequence exactly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Fenmenia.PXI.Maestro.ResultWriter;
using Fenmenia.PXI.Maestro.ResultWriter.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The engine's side of the result writer (afPtDotNetResultWriter) drives DotNetResultWriter,
    /// which hands everything on to each registered writer.
    /// </summary>
    [Collection("ResultWriter")]
    public class ResultWriterTests
    {
        /// <summary>
        /// The status codes these entry points return are never checked; the test judges the run
        /// only by what the writers logged.
        /// </summary>
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Factory_Create(string resourceString, out IntPtr factory);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Factory_Destroy(IntPtr factory);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Factory_CreateDutContext(IntPtr factory, int dutIndex, out IntPtr context);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Context_Create(IntPtr parent, string name, int contextType, out IntPtr context);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Context_Write(IntPtr context, int valueType, double[] values, int count);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Context_UpdateStatus(IntPtr context, int updateErrorCode, int dutErrorCode, int updateResultStatus, int resultStatus);
        [DllImport("afPtDotNetResultWriter.dll")] static extern int afPtResultWriter_Context_Close(IntPtr context);

        /// <summary>
        /// Logs every call; a writer with an Owner writes "note" back onto each context it closes.
        /// </summary>
        class Writer : IResultWriter, IFactory, IContext, IExtendedContext, IUpdateStatusContext
        {
            /// <summary>
            /// Children get this same list instance, so a writer's log interleaves calls from the
            /// factory and from all of its contexts in the order they arrived.
            /// </summary>
            public List<string> Log = new List<string>();
            public DotNetResultWriter Owner;
            string name;

            public IFactory CreateFactory(string resourceString) { Log.Add("factory " + resourceString); return this; }
            /// <summary>
            /// The DUT context is named "dut", which is the value the first writer writes back as
            /// "note dut" when it closes.
            /// </summary>
            public IContext CreateDutContext(int dutIndex) { Log.Add("dut " + dutIndex); return new Writer { Log = Log, Owner = Owner, name = "dut" }; }
            public void DestroyInstance() { Log.Add("destroy"); }
            public IContext CreateContext(string contextName, ResultWriterContextType contextType) { Log.Add(contextType + " " + contextName); return new Writer { Log = Log, Owner = Owner, name = contextName }; }
            public void CloseContext() { Log.Add("close " + name); }
            /// <summary>
            /// Only a writer given an Owner writes back. The second writer has none, so each note
            /// comes from the first writer alone, yet it appears in both logs.
            /// </summary>
            public void OnCloseContext(IntPtr userContextHandle) { if (Owner != null) Owner.WriteMetaData(userContextHandle, "note", name); }
            /// <summary>
            /// Only the result status is logged; the two update flags and the DUT error code are
            /// ignored.
            /// </summary>
            public void OnUpdateStatus(bool updateErrorCode, int dutErrorCode, bool updateResultStatus, afPtResultWriter_ResultStatus_t resultStatus) { Log.Add("status " + resultStatus); }
            public void WriteDouble(double value) { Log.Add("double " + value); }
            public void WriteMetaData(string name, string value) { Log.Add(name + " " + value); }
            public void WriteInteger(int value) { }
            public void WriteInteger64(long value) { }
            public void WriteBoolean(bool value) { }
            public void WriteString(string value) { }
            public void WriteIntegerArray(int[] values) { }
            public void WriteInteger64Array(long[] values) { }
            /// <summary>
            /// The values are joined with commas, so the array 1, 2 logs as "doubles 1,2".
            /// </summary>
            public void WriteDoubleArray(double[] values) { Log.Add("doubles " + string.Join(",", values)); }
            public void WriteBooleanArray(bool[] values) { }
            public void WriteStringArray(string[] values) { }
        }

        [Fact]
        public void EveryWriterGetsEveryCallAndTheMetaDataWrittenBack()
        {
            DotNetResultWriter dotNetResultWriter = new DotNetResultWriter(true);
            // Only the first writer gets the Owner, which makes it the single source of the
            // written-back notes.
            Writer first = new Writer { Owner = dotNetResultWriter }, second = new Writer();
            dotNetResultWriter.AddResultWriter(first);
            dotNetResultWriter.AddResultWriter(second);

            IntPtr factory, dut, result;
            // The resource string reaches CreateFactory unchanged, as the first log entry "factory
            // |w.dll|rs" shows.
            afPtResultWriter_Factory_Create("|w.dll|rs", out factory);
            afPtResultWriter_Factory_CreateDutContext(factory, 1, out dut);
            afPtResultWriter_Context_Create(dut, "Power", (int)ResultWriterContextType.afPt_ResultWriterContextType_Result, out result);
            // With a count of -1 and one value, the expected log shows a single WriteDouble call.
            // The next call, with a count of 2, arrives instead as one WriteDoubleArray call.
            afPtResultWriter_Context_Write(result, 2, new double[] { 2.5 }, -1);
            afPtResultWriter_Context_Write(result, 2, new double[] { 1, 2 }, 2);
            afPtResultWriter_Context_Close(result);
            // The status is sent after the result context has closed but before the DUT context
            // closes, so it logs between "close Power" and "note dut".
            afPtResultWriter_Context_UpdateStatus(dut, 0, 0, 1, 2);
            afPtResultWriter_Context_Close(dut);
            afPtResultWriter_Factory_Destroy(factory);

            // What the first writer writes back on closing reaches both before they close.
            string[] expected = { "factory |w.dll|rs", "dut 1", "afPt_ResultWriterContextType_Result Power", "double 2.5", "doubles 1,2",
                "note Power", "close Power", "status afPtResultWriter_rsFail", "note dut", "close dut", "destroy" };
            Assert.Equal(expected, first.Log);
            Assert.Equal(expected, second.Log);
        }
    }
}
