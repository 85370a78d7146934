/*
 * Declares the custom test group kinds and the delegate signatures for test plans being added,
 * removed, or about to be removed.
 */
namespace Fenmenia.PXI.Maestro.UI
{
    // Custom test group types
    internal enum CustomType
    {
        None,
        System,
        User
    }

    internal delegate void TestPlanAddedDelegate(TestPlan testPlan, int index);
    internal delegate void TestPlanRemovedDelegate(TestPlan testPlan);
    /// <summary>
    /// A handler can set cancel through the ref parameter to stop the removal.
    /// </summary>
    internal delegate void TestPlanRemovingDelegate(TestPlan testPlan, ref bool cancel);
}
