namespace Fenmenia.PXI.Maestro.UI.Common
{
    /// <summary>
    /// Any indexed value: an IndexedObject or a DoubleIndexedObject. Read and write it through
    /// IndexedObjectHelper.
    /// </summary>
    public interface IndexedObjectBase
    {
    }

    /// <summary>
    /// A value with one index, such as a power level per channel. Implemented by structs, so a set
    /// through this interface changes the boxed copy.
    /// </summary>
    public interface IndexedObject : IndexedObjectBase
    {
        object Index { get; set; }
        object Value { get; set; }
    }

    /// <summary>
    /// A value with two indexes (index0, index1 in the structure XML).
    /// </summary>
    public interface DoubleIndexedObject : IndexedObjectBase
    {
        object Index0 { get; set; }
        object Index1 { get; set; }
        object Value { get; set; }
    }

    /// <summary>
    /// Any indexed trace. Read and write it through IndexedTraceHelper.
    /// </summary>
    public interface IndexedTraceBase
    {
    }

    /// <summary>
    /// A trace (X and Y axis values) with one index.
    /// </summary>
    public interface IndexedTrace : IndexedTraceBase
    {
        object Index { get; set; }
        double[] XAxis { get; set; }
        double[] YAxis { get; set; }
    }
}
