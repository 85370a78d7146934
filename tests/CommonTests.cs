/*
 * Checks the conversion rules that the plug-ins and the GUI share, using xUnit facts. It covers
 * enum values shown without their prefix and read back from either form, flag combinations joined
 * by commas, and unit and multiplier suffixes. It also covers struct text that parses back into an
 * equal struct, indexed objects that carry an index and a value, and finding a structure
 * definition embedded in a provider's assembly. Each fact builds its own values and shares no
 * state with the others.
 */
using System;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.AtherosAlign;
using Fenmenia.PXI.Maestro.UI.Common;
using Fenmenia.PXI.Maestro.UI.QAlign;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Common rules the plug-ins and the GUI rest on: enum display text, the struct text forms
    /// and the structure definitions embedded in the plug-ins.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// A provider of the test assembly, which embeds no structure definition.
        /// </summary>
        public class ProviderWithoutDefinition : TestPlanStructureProvider
        {
            /// <summary>
            /// Uses a resource name that a plug-in assembly embeds but the test assembly does not,
            /// so the last fact can show that the name alone finds nothing outside the provider's
            /// own assembly.
            /// </summary>
            public ProviderWithoutDefinition()
                : base("AtherosAlignTestPlanStructure.xml")
            {
            }

            /// <summary>
            /// No fact reads Name or MinGUIVersion; they only complete the provider.
            /// </summary>
            public override string Name
            {
                get { return "None"; }
            }

            public override Version MinGUIVersion
            {
                get { return new Version("1.0.0.0"); }
            }
        }

        [Fact]
        public void EnumsShowWithoutPrefixOrAsEnumTextAndConvertBack()
        {
            // The converter shows the member without its prefix, and ConvertFromString accepts
            // both the short text and the full member name, so either form maps to the same value.
            TypeConverter band = TypeDescriptor.GetConverter(typeof(afPtAtherosAlign_FreqBand_t));
            Assert.Equal("5GHz", band.ConvertToString(afPtAtherosAlign_FreqBand_t.afPtAtherosAlign_fb5GHz));
            Assert.Equal(afPtAtherosAlign_FreqBand_t.afPtAtherosAlign_fb5GHz, band.ConvertFromString("5GHz"));
            Assert.Equal(afPtAtherosAlign_FreqBand_t.afPtAtherosAlign_fb5GHz, band.ConvertFromString("afPtAtherosAlign_fb5GHz"));

            // For a flag combination, the display string joins the short names with a comma and a
            // space; ConvertStringToType must also accept the enum's own ToString form, which
            // lists the full member names.
            afPt_ResultType_t types = afPt_ResultType_t.afPt_rtLive | afPt_ResultType_t.afPt_rtMinHold;
            Assert.Equal("Live, MinHold", TypeConversion.ConvertTypeToDisplayString(types));
            Assert.Equal(types, TypeConversion.ConvertDisplayStringToType("Live, MinHold", typeof(afPt_ResultType_t)));
            Assert.Equal(types, TypeConversion.ConvertStringToType(types.ToString(), typeof(afPt_ResultType_t)));

            // Units and multipliers show as the suffix of a value, e.g. " kHz" or " %".
            Assert.Equal("kHz", TypeDescriptor.GetConverter(Multiplier.Kilo).ConvertToString(Multiplier.Kilo) +
                TypeDescriptor.GetConverter(Units.Hz).ConvertToString(Units.Hz));
            // Reading back goes from the one-letter suffix to the multiplier, here m to Milli.
            Assert.Equal(Multiplier.Milli, TypeConversion.ConvertDisplayStringToType("m", typeof(Multiplier)));
        }

        [Fact]
        public void StructTextRoundTripsThroughParse()
        {
            // A negative fraction, an AFBOOL and an integer step are set, so comparing the
            // ToString results before and after Parse checks every member the text holds, not just
            // the two asserted.
            afPtQAlign_WCdmaTxLinPaRangeSettings_t settings = new afPtQAlign_WCdmaTxLinPaRangeSettings_t();
            settings.PdmStartPower = -12.25;
            settings.HDetRequired = AFBOOL.True;
            settings.PdmStep = 4;

            afPtQAlign_WCdmaTxLinPaRangeSettings_t parsed = afPtQAlign_WCdmaTxLinPaRangeSettings_t.Parse(settings.ToString());
            Assert.Equal(settings.ToString(), parsed.ToString());
            Assert.Equal(-12.25, parsed.PdmStartPower);
            Assert.Equal(AFBOOL.True, parsed.HDetRequired);

            // A structure definition's default names only some members; the others keep their
            // defaults (Mcs is 1).
            afPtQAlign_TxFrameMatrixSlotConfig_t slot = (afPtQAlign_TxFrameMatrixSlotConfig_t)TypeConversion.ConvertStringToType(
                "{Active = True}", typeof(afPtQAlign_TxFrameMatrixSlotConfig_t));
            Assert.Equal(AFBOOL.True, slot.Active);
            Assert.Equal(1, slot.Mcs);
            // Unlike the slot text above, which lets missing members keep their defaults, this
            // Parse is expected to throw ArgumentException for text that names only Gain.
            Assert.Throws<ArgumentException>(() => afPtQAlign_GsmRxGainConfig_t.Parse("{Gain = 1}"));
        }

        [Fact]
        public void IndexedStructTextRoundTripsThroughParse()
        {
            // ChannelIndex is set from an int literal but compared with 3u, so it is unsigned;
            // -0.1 has no exact binary form and only compares equal if the text keeps enough
            // digits.
            Gsm_Da_PowerLevelsIndexedObject levels = new Gsm_Da_PowerLevelsIndexedObject();
            levels.ChannelIndex = 3;
            levels.Gsm_Da_PowerLevels = new double[] { 1.5, -0.1, 30 };
            Gsm_Da_PowerLevelsIndexedObject parsedLevels = Gsm_Da_PowerLevelsIndexedObject.Parse(levels.ToString());
            Assert.Equal(3u, parsedLevels.ChannelIndex);
            Assert.Equal(levels.Gsm_Da_PowerLevels, parsedLevels.Gsm_Da_PowerLevels);

            // The indexed value is itself a struct, so its text is nested inside the indexed text;
            // TxLeveldBm 27.5 must reach the inner struct through the outer Parse.
            Gsm_Delay_TxFrameMatrixConfigIndexedObject slot = new Gsm_Delay_TxFrameMatrixConfigIndexedObject();
            slot.SlotIndex = 2;
            slot.Gsm_Delay_TxFrameMatrixConfig = afPtQAlign_TxFrameMatrixSlotConfig_t.Parse("{Active = True, TxLeveldBm = 27.5}");
            Gsm_Delay_TxFrameMatrixConfigIndexedObject parsedSlot = Gsm_Delay_TxFrameMatrixConfigIndexedObject.Parse(slot.ToString());
            Assert.Equal(slot.ToString(), parsedSlot.ToString());
            Assert.Equal(27.5, parsedSlot.Gsm_Delay_TxFrameMatrixConfig.TxLeveldBm);

            // Text without an index takes the default index, and needs one.
            ChannelStartFreqIndexedObject freq = ChannelStartFreqIndexedObject.Parse("2412", "2_4GHz");
            // Here 2_4GHz is the default index, so the band comes from the second argument and the
            // whole text 2412 becomes the frequency.
            Assert.Equal(afPtAtherosAlign_FreqBand_t.afPtAtherosAlign_fb2_4GHz, freq.FreqBand);
            Assert.Equal(2412.0, freq.ChannelStartFreq);
            Assert.Throws<FormatException>(() => AntennaStateIndexedObject.Parse("True"));
        }

        [Fact]
        public void IndexedResultIndexIsConvertedToTheStructIndexType()
        {
            // The engine reports indexes as int; the struct holds its antenna index as uint.
            IndexedObjectBase antenna = new AntennaStateIndexedObject();
            // SetIndex receives position 0 and the int 2; GetIndexes returning 2u shows the
            // conversion happened, and ToString writes the text as index = value.
            IndexedObjectHelper.SetIndex(antenna, 0, 2);
            IndexedObjectHelper.SetValue(antenna, AFBOOL.True);
            Assert.Equal(new object[] { 2u }, IndexedObjectHelper.GetIndexes(antenna));
            Assert.Equal("2 = True", antenna.ToString());
        }

        [Fact]
        public void ProviderReadsOnlyTheDefinitionEmbeddedInItsOwnAssembly()
        {
            // The real provider finds its embedded definition; the test provider, asking for the
            // same resource name, gets null.
            Assert.NotNull(new Fenmenia.PXI.Maestro.UI.AtherosAlign.TestPlanProvider().EmbeddedTestPlanDefinition);
            Assert.Null(new ProviderWithoutDefinition().EmbeddedTestPlanDefinition);
        }
    }
}
