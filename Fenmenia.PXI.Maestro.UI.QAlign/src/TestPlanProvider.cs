/*
 * Registers the QAlign test plan: a TestPlanStructureProvider built from
 * QAlignTestPlanStructure.xml, reporting minimum GUI version 1.0.0.0.
 */
using System;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.QAlign
{
	public class TestPlanProvider
		: TestPlanStructureProvider
	{
		public TestPlanProvider()
			: base("QAlignTestPlanStructure.xml")
		{
		}

		public override string Name
		{
			get { return "QAlign"; }
		}

		public override Version MinGUIVersion 
		{
			get { return new Version("1.0.0.0"); }
		}
	}

}
