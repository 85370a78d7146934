/*
 * Declares the event signatures raised as results reach the results screen, covering DUT contexts
 * opening and closing, DUT information, new iterations, test groups and test points starting and
 * finishing, available results, and double-clicks on result items. Most hand the subscriber a
 * nested context object from ScreenResultWriter. ProgressCallbackDelegate is the only public one
 * and carries a plain progress string.
 */
namespace Fenmenia.PXI.Maestro.UI
{
    internal delegate void ChildUpdateDelegate(object sender, ChildUpdateEventArgs args);
    internal delegate void CloseDutContextEventHandler(object sender, ScreenResultWriter.DutContext dut);
    /// <summary>
    /// Passes the owning DUT context together with a name and data string pair.
    /// </summary>
    internal delegate void DutInformationEventHandler(object sender, ScreenResultWriter.DutContext dutContext, string name, string data);
    internal delegate void NewDutContextEventHandler(object sender, ScreenResultWriter.DutContext dut);
    /// <summary>
    /// Carries only an int index instead of a context object.
    /// </summary>
    internal delegate void NewIterationEventHandler(object sender, int firstNewResultSet);
    public delegate void ProgressCallbackDelegate(string progressString);
    internal delegate void ResultAvailableEventHandler(object sender, ScreenResultWriter.ResultTypeContext result);
    /// <summary>
    /// Adds the search option to apply to the clicked context, so one handler can serve several
    /// kinds of lookup.
    /// </summary>
    internal delegate void ResultItemDoubleClickedHandler(object sender, ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType);
    internal delegate void TestGroupFinishedEventHandler(object sender, ScreenResultWriter.TestGroupContext testGroup);
    internal delegate void TestGroupStartedEventHandler(object sender, ScreenResultWriter.TestGroupContext testGroup);
    internal delegate void TestPointFinishedEventHandler(object sender, ScreenResultWriter.TestPointContext testPoint);
    internal delegate void TestPointStartedEventHandler(object sender, ScreenResultWriter.TestPointContext testPoint);
}
