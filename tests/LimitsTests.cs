/*
 * These tests parse a test group definition with two measurements and two limit-checked results,
 * build a plan structure from it through Shared.Structure, and load test groups from XML through
 * TestPlanLoader. The Live helper finds a result type node on a group or test point by the
 * definition's measurement order. One test checks that test points without their own limits use
 * the group's limits, and that saving and reloading yields identical XML. The other test changes
 * limit values and checks what ResultTypeNode.Validate accepts and rejects.
 */
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Limits of a test group and its test points, loaded and saved through the plan nodes.
    /// </summary>
    public class LimitsTests
    {
        /// <summary>
        /// The Measurements element names System.DayOfWeek as its typeName, and the measurement ids
        /// are values of that enum. power is a scalar checked under Monday. flatness is a double
        /// array checked under Tuesday.
        /// </summary>
        private const string StructureXml =
            "<TestGroupDefinition type='LimitsTest'>" +
            "  <Measurements typeName='System.DayOfWeek' all='Sunday'>" +
            "    <Measurement id='Monday' default='afPt_rtLive'><ResultType resultType='afPt_rtLive'/></Measurement>" +
            "    <Measurement id='Tuesday' default='afPt_rtLive'><ResultType resultType='afPt_rtLive'/></Measurement>" +
            "  </Measurements>" +
            "  <Result name='power' resultType='System.Double' measId='Monday' limitCheck='true'/>" +
            "  <Result name='flatness' resultType='System.Double[]' measId='Tuesday' limitCheck='true'/>" +
            "</TestGroupDefinition>";

        /// <summary>
        /// The group limits power to the range -70 to -20 and flatness to a high-limit array of
        /// three values. The Inheriting test point lists Monday without any GUIData. The Unchecked
        /// test point overrides Monday with comparison None.
        /// </summary>
        private const string GroupXml =
            "<TestGroup name='G' type='LimitsTest'><Measurements>" +
            "  <Measurement id='Monday' type='afPt_rtLive'><GUIData><GUILimits resultType='afPt_rtLive'>" +
            "    <Limit result='power' comparison='BothLimits' lowLimit='-70' highLimit='-20'/></GUILimits></GUIData></Measurement>" +
            "  <Measurement id='Tuesday' type='afPt_rtLive'><GUIData><GUILimits resultType='afPt_rtLive'>" +
            "    <Limit result='flatness' comparison='HighLimit' limitType='CompareAgainstArray' highLimit='1,2,3'/></GUILimits></GUIData></Measurement>" +
            "  </Measurements>" +
            "  <TestPoint name='Inheriting'><Measurements><Measurement id='Monday' type='afPt_rtLive'/></Measurements></TestPoint>" +
            "  <TestPoint name='Unchecked'><Measurements><Measurement id='Monday' type='afPt_rtLive'><GUIData><GUILimits resultType='afPt_rtLive'>" +
            "    <Limit result='power' comparison='None'/></GUILimits></GUIData></Measurement></Measurements></TestPoint>" +
            "</TestGroup>";

        private readonly TestPlanStructure.TestGroupDefinition definition;
        private readonly TestPlanStructure structure;
        /// <summary>
        /// One error log form, constructed with null, is shared by the loader and by every Validate
        /// call.
        /// </summary>
        private readonly ErrorLogForm errorLogForm = new ErrorLogForm(null);

        public LimitsTests()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(StructureXml);
            definition = new TestPlanStructure.TestGroupDefinition(document.DocumentElement, CustomType.None, null);
            structure = Shared.Structure(definition);
        }

        private TestGroup Load(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return new TestGroup(document.DocumentElement, structure, new TestPlanLoader(errorLogForm, false, null));
        }

        /// <summary>
        /// Index 0 reaches Monday (power) and index 1 reaches Tuesday (flatness), each through the
        /// measurement's first result type.
        /// </summary>
        private ResultTypeNode Live(TestPlanNodeBase groupOrPoint, int measurement)
        {
            TestPlanStructure.MeasurementDefinition measurementDefinition = definition.Measurements.Measurements[measurement];
            return groupOrPoint.Measurements.LocateMeasurement(measurementDefinition).LocateResultType(measurementDefinition.ResultTypes[0]);
        }

        [Fact]
        public void TestPointsInheritGroupLimitsAndXmlRoundTrips()
        {
            TestGroup group = Load(GroupXml);
            TestPlanNodeBase inheriting = group.Children.Find(n => n is TestPoint && ((TestPoint)n).Name == "Inheriting");
            TestPlanNodeBase unchecked_ = group.Children.Find(n => n is TestPoint && ((TestPoint)n).Name == "Unchecked");

            Limits groupLimits = Live(group, 0).Limits;
            Assert.Equal("-70 <= Result <= -20", groupLimits.GetLimitsString());
            // The Inheriting test point has no limits of its own, so the lookup resolves to the
            // group's Limits object itself.
            Assert.Same(groupLimits, Live(inheriting, 0).Limits.LocateUsedLimitsNode(null));
            Assert.Contains("Limits (Inherited): -70 <= Result <= -20", Live(inheriting, 0).DisplayText);
            // An explicit comparison of None still counts as the test point's own limits, so the
            // lookup stops at the test point.
            Assert.Same(Live(unchecked_, 0).Limits, Live(unchecked_, 0).Limits.LocateUsedLimitsNode(null));
            Assert.Contains("Limits: None", Live(unchecked_, 0).DisplayText);

            string saved = group.SaveToXml(false).OuterXml;
            Assert.Contains("<GUILimits resultType=\"afPt_rtLive\"><Limit result=\"power\" comparison=\"BothLimits\" lowLimit=\"-70\" highLimit=\"-20\" /></GUILimits>", saved);
            Assert.Contains("<Limit result=\"flatness\" comparison=\"HighLimit\" limitType=\"CompareAgainstArray\" highLimit=\"1,2,3\" />", saved);
            Assert.Contains("<Limit result=\"power\" comparison=\"None\" />", saved);
            // Splitting on "<Limit " yields one more piece than there are matches. GUILimits and
            // Limits tags do not match because of the trailing space. The expected count of 3
            // covers the group's two limits and Unchecked's one, with nothing written for
            // Inheriting.
            Assert.Equal(3, saved.Split(new[] { "<Limit " }, System.StringSplitOptions.None).Length - 1);
            // Reloading the saved XML and saving it again must reproduce it character for
            // character.
            Assert.Equal(saved, Load(saved).SaveToXml(false).OuterXml);
        }

        [Fact]
        public void ValidateRejectsUnusableLimits()
        {
            TestGroup group = Load(GroupXml);
            ResultTypeNode power = Live(group, 0);
            ResultTypeNode flatness = Live(group, 1);
            Assert.True(power.Validate(errorLogForm) && flatness.Validate(errorLogForm));

            // A low limit of -10 lies above the high limit of -20, so the pair is rejected.
            power.Limits.LowLimit = "-10";
            Assert.False(power.Validate(errorLogForm));
            power.Limits.LowLimit = "low";
            Assert.False(power.Validate(errorLogForm));

            // Switching flatness to BothLimits requires a low array. Two elements against the
            // three-element high array is rejected; three elements is accepted.
            flatness.Limits.ComparisonType = ComparisonType.BothLimits;
            flatness.Limits.LowLimit = "0,0";
            Assert.False(flatness.Validate(errorLogForm));
            flatness.Limits.LowLimit = "0,0,0";
            Assert.True(flatness.Validate(errorLogForm));
        }
    }
}
