using System;

namespace Fenmenia.PXI.Maestro.ResultWriter
{
    /// <summary>
    /// A result writer: creates one factory for each execution of a test plan.
    /// </summary>
    public interface IResultWriter
    {
        IFactory CreateFactory(string resourceString);
    }

    /// <summary>
    /// Creates the top context of each DUT of one execution.
    /// </summary>
    public interface IFactory
    {
        IContext CreateDutContext(int dutIndex);
        void DestroyInstance();
    }

    /// <summary>
    /// One node of the result tree (DUT, test plan, test group, result, value...). A context may
    /// return null from CreateContext when it does not keep a child.
    /// </summary>
    public interface IContext
    {
        IContext CreateContext(string contextName, Common.ResultWriterContextType contextType);
        void CloseContext();
        void WriteInteger(int value);
        void WriteInteger64(long value);
        void WriteDouble(double value);
        void WriteBoolean(bool value);
        void WriteString(string value);
        void WriteIntegerArray(int[] values);
        void WriteInteger64Array(long[] values);
        void WriteDoubleArray(double[] values);
        void WriteBooleanArray(bool[] values);
        void WriteStringArray(string[] values);
        void WriteMetaData(string name, string value);
    }

    /// <summary>
    /// A context that is told the native context handle just before it closes, so it can write
    /// metadata back onto it through DotNetResultWriter.WriteMetaData.
    /// </summary>
    public interface IExtendedContext
    {
        void OnCloseContext(IntPtr userContextHandle);
    }

    /// <summary>
    /// A context that takes the DUT error code and overall result status. Each flag says whether
    /// its value is given.
    /// </summary>
    public interface IUpdateStatusContext
    {
        void OnUpdateStatus(bool updateErrorCode, int dutErrorCode, bool updateResultStatus, afPtResultWriter_ResultStatus_t resultStatus);
    }

    /// <summary>
    /// Result status of a context. The values line up with Limits.LimitsResult
    /// (NotChecked, Pass, Fail, Error).
    /// </summary>
    public enum afPtResultWriter_ResultStatus_t
    {
        afPtResultWriter_rsNotChecked = 0,
        afPtResultWriter_rsPass = 1,
        afPtResultWriter_rsFail = 2,
        afPtResultWriter_rsError = 3,
    }
}
