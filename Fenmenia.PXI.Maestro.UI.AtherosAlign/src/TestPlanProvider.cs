/*
 * Registers the AtherosAlign test plan by handing its structure XML file name to the base provider
 * and reporting a name and a minimum GUI version.
 */
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.AtherosAlign {
    public class TestPlanProvider : TestPlanStructureProvider {
        public TestPlanProvider()
            : base("AtherosAlignTestPlanStructure.xml") {

        }

        public override string Name {
            get { return "AtherosAlign"; }
        }

        public override System.Version MinGUIVersion {
            get { return new System.Version("1.0.0.0"); }
        }
    }
}
