using System;
using System.Collections.Generic;
using Fenmenia.PXI.Maestro.ResultWriter;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// This class manages the test plans being run concurrently. The test plans themselves are
    /// nested test plans. When the 'include' feature is supported, flat test plans will be supported,
    /// and then UI will display tabbed test plans.
    /// </summary>
    class TestPlanManager
    {
        /// <summary>
        /// Passed to every TestPlanLoader this manager creates, so it has to be set before the
        /// first LoadTestPlan call.
        /// </summary>
        ErrorLogForm errorLogForm;
        TestPlan topLevelTestPlan;
        /// <summary>
        /// Each registered plan appears once here together with its user count; opening the same
        /// file again raises the count instead of adding a second entry.
        /// </summary>
        List<TestPlanIndex> testPlans = new List<TestPlanIndex>();
        /// <summary>
        /// Single shared instance, created when the class is first used; the private constructor
        /// keeps other code from making another.
        /// </summary>
        static TestPlanManager testPlanManager = new TestPlanManager();

        /// <summary>
        /// Constructor
        /// </summary>
        TestPlanManager()
        {
        }

        /// <summary>
        /// Called by TestPlanForm during initialisation
        /// </summary>
        /// <returns></returns>
        public static TestPlanManager GetInstance()
        {
            return testPlanManager;
        }

        /// <summary>
        /// The error log used when loading test plans
        /// </summary>
        public ErrorLogForm ErrorLogForm
        {
            get
            {
                return errorLogForm;
            }
            set
            {
                errorLogForm = value;
            }
        }

        /// <summary>
        /// The list of currently registered test plans
        /// </summary>
        public List<TestPlan> TestPlans
        {
            get
            {
                // Returns a new list on each call, so adding to or removing from it leaves the
                // registered plans unchanged.
                List<TestPlan> list = new List<TestPlan>();
                foreach (TestPlanIndex tpu in testPlans)
                {
                    list.Add(tpu.TestPlan);
                }
                return list;
            }
        }

        /// <summary>
        /// Raised when a test plan has been added
        /// </summary>
        public event TestPlanAddedDelegate TestPlanAdded;

        /// <summary>
        /// Raised before a test plan is removed, allowing the removal to be cancelled
        /// </summary>
        public event TestPlanRemovingDelegate TestPlanRemoving;

        /// <summary>
        /// Raised when a test plan has been removed
        /// </summary>
        public event TestPlanRemovedDelegate TestPlanRemoved;

        /// <summary>
        /// Creates a new, empty top-level test plan, closing all others
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        public TestPlan CreateTestPlan(TestPlanStructure structure)
        {
            // All registered plans are removed with force, so the removing handlers are never
            // asked and cannot cancel the close.
            Clear();
            TestPlan testPlan = new TestPlan("Test Plan 1", structure);
            AddNewTestPlan(testPlan);
            topLevelTestPlan = testPlan;
            return testPlan;
        }

        /// <summary>
        /// Loads a test plan from file. If the file is already loaded, the existing
        /// test plan is shared and its usage count incremented.
        /// </summary>
        /// <param name="topLevel">true if this is the top-level test plan</param>
        /// <param name="filename">the file to load</param>
        /// <param name="structure"></param>
        /// <param name="clearStatusLog">true to clear the error log before loading</param>
        /// <param name="userPreferences"></param>
        /// <returns></returns>
        public TestPlan LoadTestPlan(bool topLevel, string filename, TestPlanStructure structure, bool clearStatusLog, UserPreferences userPreferences)
        {
            if (!File.Exists(filename))
            {
                throw new ApplicationException(String.Format("Cannot locate file: {0}", filename));
            }
            // Saved before the top-level branch changes the working directory and restored in the
            // finally block, including when the load throws or a shared plan is returned.
            string currentDirectory = Environment.CurrentDirectory;
            if (topLevel)
            {
                Clear();
                filename = Path.GetFullPath(filename);
                // Relative paths inside the plan, such as included files, are then resolved
                // against the plan's own folder while it loads.
                Environment.CurrentDirectory = Path.GetDirectoryName(filename);
            }
            try
            {
                // Both sides are made absolute and lower-cased, so "Plans\A.xml" and
                // "c:\plans\a.xml" from the matching directory count as the same file.
                string fullPath = Path.GetFullPath(filename).ToLower();
                // check whether the test plan is already loaded
                foreach (TestPlanIndex tpu in testPlans)
                {
                    TestPlan existingTestPlan = tpu.TestPlan;
                    string existingFilename = existingTestPlan.Filename;
                    // Plans with no filename, such as one made by CreateTestPlan, are never
                    // shared.
                    if (existingFilename != null)
                    {
                        existingFilename = Path.GetFullPath(existingFilename).ToLower();
                        if (existingFilename == fullPath)
                        {
                            tpu.IncrementCount();
                            return existingTestPlan;
                        }
                    }
                }
                // The index is taken before the add, so it is the position the new plan takes at
                // the end of the list.
                int index = testPlans.Count;
                TestPlanLoader loader = new TestPlanLoader(errorLogForm, clearStatusLog, userPreferences);
                TestPlan testPlan = loader.Load(filename, structure);
                // A null result from the loader adds nothing and raises no event, yet null is
                // still returned to the caller.
                AddNewTestPlan(testPlan, index);
                if (topLevel)
                {
                    topLevelTestPlan = testPlan;
                }
                return testPlan;
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        void AddNewTestPlan(TestPlan newTestPlan)
        {
            AddNewTestPlan(newTestPlan, testPlans.Count);
        }

        void AddNewTestPlan(TestPlan newTestPlan, int index)
        {
            if (newTestPlan != null)
            {
                testPlans.Add(new TestPlanIndex(newTestPlan));
                if (TestPlanAdded != null)
                {
                    TestPlanAdded(newTestPlan, index);
                }
            }
        }

        /// <summary>
        /// used by the TestPlanForm to remove a test plan from the list of registered plans (close the plan)
        /// </summary>
        /// <param name="testPlan"></param>
        /// <returns></returns>
        public bool RemoveTestPlan(TestPlan testPlan)
        {
            return RemoveTestPlan(testPlan, false);
        }

        /// <summary>
        /// used by the TestPlanForm to remove a test plan from the list of registered plans (close the plan)
        /// or 'forcably' if closing all plans for application closure
        /// </summary>
        /// <param name="testPlan"></param>
        /// <param name="force"></param>
        /// <returns></returns>
        public bool RemoveTestPlan(TestPlan testPlan, bool force)
        {
            TestPlanIndex testPlanUsage = null;
            // locate the test plan
            foreach (TestPlanIndex tpu in testPlans)
            {
                if (tpu.TestPlan == testPlan)
                {
                    testPlanUsage = tpu;
                    break;
                }
            }
            if (testPlanUsage != null)
            {
                // The count drops first; a plan shared by two users stays loaded after the first
                // remove, which still returns true.
                testPlanUsage.DecrementCount();
                if (testPlanUsage.Count == 0 || force)
                {
                    if (!force && !CanRemoveTestPlan(testPlan))
                    {
                        // Cancelling puts the count back, so the plan keeps the user that asked to
                        // close it.
                        testPlanUsage.IncrementCount();
                        return false;
                    }
                    testPlans.Remove(testPlanUsage);
                    if (TestPlanRemoved != null)
                    {
                        TestPlanRemoved(testPlan);
                    }
                }
            }
            // Also true when the plan is not registered at all.
            return true;
        }

        bool CanRemoveTestPlan(TestPlan testPlan)
        {
            bool cancel = false;
            if (TestPlanRemoving != null)
            {
                TestPlanRemoving(testPlan, ref cancel);
            }
            return !cancel;
        }

        /// <summary>
        /// Removes all test plans
        /// </summary>
        public void Clear()
        {
            // Works on a copy because each forced remove changes the list being walked.
            TestPlanIndex[] all = testPlans.ToArray();
            foreach (TestPlanIndex tpu in all)
            {
                RemoveTestPlan(tpu.TestPlan, true);
            }
        }

        /// <summary>
        /// Locates the test plan node that produced the given result context
        /// </summary>
        /// <param name="context">the result context</param>
        /// <param name="resultSearchType">what to locate</param>
        /// <param name="subNode">the measurement or result type located, if requested</param>
        /// <returns></returns>
        public TestPlanNodeBase LocateNode(ScreenResultWriter.ContextBase context, ResultSettings.ResultSearchOption resultSearchType, out TestPlanNodeBase subNode)
        {
            List<string> path = new List<string>();
            // The walk goes from the result context up through its parents, inserting each name at
            // the front, so the path ends up ordered from the root down; contexts without a node
            // name are skipped.
            for (ScreenResultWriter.ContextBase current = context; current != null; current = current.ParentContext)
            {
                string nodeName = current.GetText(ResultFields.TestPlanNodeName, -1);
                if (nodeName != null)
                {
                    path.Insert(0, nodeName);
                }
            }
            subNode = null;
            if (testPlans.Count == 0)
            {
                return null;
            }
            TestPlanNodeBase node = topLevelTestPlan;
            // The first path element must name the top-level plan. An empty path would make
            // path[0] throw here.
            if (node.ContextName != path[0])
            {
                return null;
            }
            path.RemoveAt(0);
            while (path.Count > 0)
            {
                TestPlanNodeBase child = LocateChildNode(node, path[0]);
                if (child == null)
                {
                    return null;
                }
                node = child;
                path.RemoveAt(0);
            }
            if (node == null)
            {
                return null;
            }
            switch (resultSearchType)
            {
                case ResultSettings.ResultSearchOption.Nothing:
                    return null;
                case ResultSettings.ResultSearchOption.TestGroup:
                    // Null for a node with no parent.
                    return node.ParentNode;
                case ResultSettings.ResultSearchOption.TestPoint:
                    return node;
                case ResultSettings.ResultSearchOption.Measurement:
                    // subNode may be null when no measurement matches; the test point is still
                    // returned.
                    subNode = node.LocateMeasurement(context);
                    return node;
                case ResultSettings.ResultSearchOption.ResultType:
                    MeasurementNode measurement = node.LocateMeasurement(context);
                    if (measurement == null)
                    {
                        return null;
                    }
                    subNode = measurement.LocateResultType(context);
                    return node;
                case ResultSettings.ResultSearchOption.ResultView:
                    // Only shows the value in the result view; the caller always gets null and
                    // subNode stays null.
                    if (context.Tag != null && context.Tag is ResultListViewItem)
                    {
                        ResultListViewItem item = context.Tag as ResultListViewItem;
                        context.InspectValue(item.ResultIndex);
                    }
                    return null;
                default:
                    return null;
            }
        }

        TestPlanNodeBase LocateChildNode(TestPlanNodeBase node, string name)
        {
            foreach (TestPlanNodeBase child in node.Children)
            {
                if (child.ContextName == name)
                {
                    // An include is replaced by the plan it pulls in, so the rest of the path is
                    // searched inside the included plan.
                    TestPlanInclude include = child as TestPlanInclude;
                    if (include != null)
                    {
                        return include.IncludedTestPlan;
                    }
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// A registered test plan and the number of its users
        /// </summary>
        class TestPlanIndex
        {
            TestPlan testPlan;
            int count;

            public TestPlanIndex(TestPlan testPlan)
            {
                this.testPlan = testPlan;
                // Starts at 1 for the user that registered the plan; reaching 0 in RemoveTestPlan
                // means no users are left.
                count = 1;
            }

            public void IncrementCount()
            {
                count++;
            }

            public void DecrementCount()
            {
                count--;
            }

            public TestPlan TestPlan
            {
                get
                {
                    return testPlan;
                }
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }
        }
    }
}
