/*
 * Wraps one DotNetResultWriter, created with true, and keeps its own list of every writer passed
 * to AddResultWriter. ClearResultWriters can then detach exactly those writers. Writers must be
 * added and removed only through this class, or the list and the DotNetResultWriter fall out of
 * step.
 */
using System.Collections.Generic;

namespace Fenmenia.PXI.Maestro.UI
{
    using Fenmenia.PXI.Maestro.ResultWriter;

    public class ResultWriterInterface
    {
        private DotNetResultWriter dotNetResultWriter;
        private List<IResultWriter> resultWriters = new List<IResultWriter>();

        public ResultWriterInterface()
        {
            dotNetResultWriter = new DotNetResultWriter(true);
        }

        public DotNetResultWriter DotNetResultWriter
        {
            get
            {
                return dotNetResultWriter;
            }
        }

        public void AddResultWriter(IResultWriter resultWriter)
        {
            dotNetResultWriter.AddResultWriter(resultWriter);
            resultWriters.Add(resultWriter);
        }

        public void RemoveResultWriter(IResultWriter resultWriter)
        {
            dotNetResultWriter.RemoveResultWriter(resultWriter);
            resultWriters.Remove(resultWriter);
        }

        public void ClearResultWriters()
        {
            // The loop only reads the local list and clears it afterwards, because removing items
            // from a List inside its own foreach would throw.
            foreach (IResultWriter resultWriter in resultWriters)
            {
                dotNetResultWriter.RemoveResultWriter(resultWriter);
            }

            resultWriters.Clear();
        }

        public void Reset()
        {
            dotNetResultWriter.Reset();
        }
    }
}
