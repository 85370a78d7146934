using System;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The structure definitions embedded in the plug-ins, read the way the main program reads
    /// them.
    /// </summary>
    public class StructureXmlTests
    {
        static TestPlanStructure.TestGroupDefinition ReadDefinition(Type providerType)
        {
            // The types the definitions name are found through the TypeManager, which holds the
            // types of Common and of the plug-ins.
            Shared.LoadModules();

            TestPlanStructureProvider provider = (TestPlanStructureProvider)Activator.CreateInstance(providerType);
            XmlDocument document = new XmlDocument();
            document.Load(provider.EmbeddedTestPlanDefinition);
            XmlNodeList groupNodes = document.SelectNodes("TestPlanDefinition/TestGroupDefinition");
            Assert.Equal(1, groupNodes.Count);
            return new TestPlanStructure.TestGroupDefinition(groupNodes[0], CustomType.None, null);
        }

        [Theory]
        [InlineData(typeof(Fenmenia.PXI.Maestro.UI.AtherosAlign.TestPlanProvider), "AtherosAlign", typeof(Fenmenia.PXI.Maestro.UI.AtherosAlign.afPtAtherosAlign_MeasId_t), 2)]
        [InlineData(typeof(Fenmenia.PXI.Maestro.UI.QAlign.TestPlanProvider), "QAlign", typeof(Fenmenia.PXI.Maestro.UI.QAlign.afPtQAlign_MeasId_t), 25)]
        [InlineData(typeof(Fenmenia.PXI.Maestro.UI.Util.TestPlanProvider), "Util", typeof(Fenmenia.PXI.Maestro.UI.Util.afPtUtil_MeasId_t), 0)]
        public void ProviderOffersItsTestGroupWithMeasurementsAndResults(Type providerType, string groupType, Type measurementIdType, int resultCount)
        {
            TestPlanStructure.TestGroupDefinition group = ReadDefinition(providerType);

            Assert.Equal(groupType, group.TestGroupName.TypeName);
            // Every member of the measurement id enum but its All member.
            Assert.Equal(Enum.GetNames(measurementIdType).Length - 1, group.Measurements.Measurements.Count);
            Assert.Equal(resultCount, group.Results.Count);
        }

        [Fact]
        public void QAlignGroupCarriesTheNvWriteSettingsAndTiesEachResultToAMeasurement()
        {
            TestPlanStructure.TestGroupDefinition group = ReadDefinition(typeof(Fenmenia.PXI.Maestro.UI.QAlign.TestPlanProvider));

            // TestGroup.QAlignNvOptionHolder takes these values only when they have these types.
            Assert.Equal(typeof(NVWriteMode).FullName, group.Settings.Find(s => s.Name == "NVWriteMode").Type.FullName);
            Assert.Equal(typeof(string), group.Settings.Find(s => s.Name == "NVWriteUserData").Type);
            Assert.Equal(typeof(AFBOOL).FullName, group.Settings.Find(s => s.Name == "NVWriteAbortOnError").Type.FullName);
            Assert.All(group.Results, result => Assert.NotNull(result.MeasurementDefinition));
        }
    }
}
