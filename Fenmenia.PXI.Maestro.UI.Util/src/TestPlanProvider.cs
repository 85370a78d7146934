/*
 * Defines the "Util" test plan structure provider, passing an XML structure file name to its base
 * class and reporting a fixed minimum GUI version.
 */
using System;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.Util
{
    public class TestPlanProvider : TestPlanStructureProvider
    {
        public TestPlanProvider()
            : base("UtilTestPlanStructure.xml")
        {
        }

        #region TestPlanStructureProvider Members

        public override string Name
        {
            get { return "Util"; }
        }

        public override Version MinGUIVersion
        {
            // Each read builds a new Version object, so callers never share one instance.
            get { return new Version("1.0.0.0"); }
        }

        #endregion
    }
}
