/*
 * Runs the loss calibration, its update form and template creation against the DCC library the
 * configurations name, writing calibration XML into a per-test folder. Saved reads the results
 * back with XPath. Message boxes and file dialogs are answered by the Shared helpers. Each test
 * builds its own inputs, so expected losses can be worked out by hand from the numbers in the
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Loss calibration run, update and template, through the program's classes over
    /// the DCC stand-in (afPtDcc) the configurations name.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private const string DccDll = "afPtDcc.dll";
        /// <summary>
        /// xUnit builds a new instance per test and disposes it afterwards, so each test has its
        /// own TestFiles.
        /// </summary>
        private readonly TestFiles files = new TestFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// The loss or uncalibrated loss the DCC file holds for a DUT port at a frequency.
        /// </summary>
        static double Saved(string file, string direction, double frequency, int port, string attribute)
        {
            XmlDocument document = new XmlDocument();
            document.Load(file);
            // The frequency is formatted into the XPath, e.g. 1e9 as 1000000000, so it must match
            // the attribute text the writer produced.
            XmlNode node = document.SelectSingleNode(string.Format(
                "/DccCalibration/CalPoints[@direction='{0}']/Point[@frequency='{1}']/Port[@index='{2}']/@{3}", direction, frequency, port, attribute));
            // The file stores numbers with a dot, so they are parsed with the invariant culture.
            return double.Parse(node.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        string Write(string name, string text)
        {
            string file = Path.Combine(files.Folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void LossCalibrationSavesEachPathsLossFromTheProgramsLossTableAtTheTemplatePoints()
        {
            string template = Write("template.xml",
                "<DccCalibration>\n<CalPoints modulation=\"WLAN\" direction=\"Uplink\" enabledPorts=\"1,1\">\n" +
                "<Point frequency=\"1000000000\"/>\n<Point frequency=\"3000000000\"/>\n</CalPoints>\n</DccCalibration>\n");
            string output = Path.Combine(files.Folder, "cal.xml");
            bool calibrated = false;

            // Nominal loss 1 dB; table 1 GHz: 0.5 / 0.7 dB, 3 GHz: 2.5 / 2.7 dB (ports 0 / 1).
            int boxes = AnsweringMessageBoxes(() => calibrated = new LossCalibration().Calibrate(DccDll, "PXI1::10", "PXI1::11", "PXI1::12", "PXI1::13",
                "RF1,RF2", null, template, output, AFBOOL.True, AFBOOL.False, AFBOOL.True, AFBOOL.False,
                1.0, new double[] { 0 }, 0.0, 0.0, 0.0,
                new double[] { 1e9, 3e9 }, new double[][] { new double[] { 0.5, 0.7 }, new double[] { 2.5, 2.7 } }, false,
                false, 0.0, new double[0], new double[0], false, false, 0.0, new double[0], new double[0], false, message => { }));

            Assert.True(calibrated);
            // Expected loss is the nominal 1 dB plus the table entry: port 0 at 1 GHz gives 1 +
            // 0.5 = 1.5 and port 1 at 3 GHz gives 1 + 2.7 = 3.7. The uncalibrated loss keeps the
            // table's 2.7.
            Assert.Equal(1.5, Saved(output, "Uplink", 1e9, 0, "loss"), 9);
            Assert.Equal(3.7, Saved(output, "Uplink", 3e9, 1, "loss"), 9);
            Assert.Equal(2.7, Saved(output, "Uplink", 3e9, 1, "uncalibratedLoss"), 9);
            // Reference, one prompt per DUT port, and the closing message.
            Assert.Equal(4, boxes);
        }

        [Fact]
        public void LossCalibrationUpdateFromItsFormAddsTheNewCableLossToTheExistingFile()
        {
            string existing = Write("cal.xml",
                "<DccCalibration>\n<CalPoints modulation=\"GSM\" direction=\"Downlink\" enabledPorts=\"1,1\">\n" +
                "<Point frequency=\"900000000\" reference=\"0\" offset=\"0\">\n" +
                "<Port index=\"0\" loss=\"2\" uncalibratedLoss=\"0.5\"/>\n<Port index=\"1\" loss=\"3\" uncalibratedLoss=\"1\"/>\n" +
                "</Point>\n</CalPoints>\n</DccCalibration>\n");
            string output = Path.Combine(files.Folder, "updated.xml");
            UserPreferences preferences = new UserPreferences(null);
            // The DCC configuration string carries the port list, then the existing calibration
            // file after a semicolon.
            preferences.HardwareConfigurations = new List<HardwareConfiguration> { new HardwareConfiguration("Station",
                new HardwareConfiguration.DigitizerConfiguration(HardwareConfiguration.DigitizerModel.Digitizer303x, "PXI1::10", "PXI1::11", FrequencyStandard.Internal, false),
                new HardwareConfiguration.SigGenConfiguration(HardwareConfiguration.SigGenModel.SigGen302x, "PXI1::12", "PXI1::13", "", FrequencyStandard.Internal, false),
                new HardwareConfiguration.DccConfiguration(DccDll, "RF1,RF2;" + existing, afPt_DccCtrlExtAddrSource_t.afPt_DccCtrlExtAddrSourceContinuousCopy),
                new HardwareConfiguration.SwitchControlConfiguration(false, "", ""), HardwareConfiguration.DefaultVstSelfCalMode, 5) };

            using (LossCalibrationUpdateForm form = new LossCalibrationUpdateForm(preferences, null))
            {
                form.Show();
                form.Controls.Find("existingFileTextBox", true)[0].Text = existing;
                form.Controls.Find("outputFileTextBox", true)[0].Text = output;
                form.Controls.Find("dutCableLossTextBox", true)[0].Text = "0.3,0.2";
                ((CheckBox)form.Controls.Find("useLossAsOffsetCheckBox", true)[0]).Checked = true;

                // A DUT cable loss file with a bad value leaves the loss table as the last import gave it.
                ((RadioButton)form.Controls.Find("variableCableLossRadioButton", true)[0]).Checked = true;
                Button import = (Button)form.Controls.Find("importButton", true)[0];
                // The first import loads one row at 900 MHz. In the second file the x makes the
                // import fail, so the list still shows only 900000000.
                AnsweringFileDialog(import.PerformClick, Write("loss.csv", "900000000,0.3,0.2\n"));
                AnsweringFileDialog(import.PerformClick, Write("bad.csv", "1000000000,0.1,0.1\n2000000000,x,0.1\n"));
                Assert.Equal(new[] { "900000000" }, ((ListView)form.Controls.Find("lossListView", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text));
                ((RadioButton)form.Controls.Find("fixedCableLossRadioButton", true)[0]).Checked = true;
                // Start runs the update with its message boxes answered.
                AnsweringMessageBoxes(((Button)form.Controls.Find("startButton", true)[0]).PerformClick);
            }

            // Each port's existing loss and uncalibrated loss gain that port's cable loss: port 0
            // gives 2 + 0.3 = 2.3 and 0.5 + 0.3 = 0.8, and port 1 gives 3 + 0.2 = 3.2.
            Assert.Equal(2.3, Saved(output, "Downlink", 9e8, 0, "loss"), 9);
            Assert.Equal(0.8, Saved(output, "Downlink", 9e8, 0, "uncalibratedLoss"), 9);
            Assert.Equal(3.2, Saved(output, "Downlink", 9e8, 1, "loss"), 9);
        }

        [Fact]
        public void LossCalibrationTemplateHoldsTheChosenFrequenciesAndPorts()
        {
            string output = Path.Combine(files.Folder, "template.xml");
            // Three DUT ports, matching the three enable flags below.
            Dcc dcc = new Dcc(DccDll, "RF1,RF2,RF3");
            try
            {
                AnsweringMessageBoxes(() => Assert.True(new LossCalibration().CreateTemplate(dcc, output, new[] {
                    new LossCalibration.TemplateData(DccCalDirection.Downlink, DccCalModulationType.LteDownlink,
                        new[] { AFBOOL.False, AFBOOL.True, AFBOOL.True }, new double[] { 7.5e8, 2.1e9 }) }, message => { })));
            }
            finally
            {
                // Destroy in finally releases the device even when the assert inside fails.
                dcc.Destroy();
            }

            XmlDocument document = new XmlDocument();
            document.Load(output);
            XmlElement points = (XmlElement)document.SelectSingleNode("/DccCalibration/CalPoints");
            Assert.Equal("LteDownlink", points.GetAttribute("modulation"));
            // Enable flags False, True, True are written as 0,1,1.
            Assert.Equal("0,1,1", points.GetAttribute("enabledPorts"));
            // Frequencies are written as whole numbers, e.g. 7.5e8 as 750000000.
            Assert.Equal(new[] { "750000000", "2100000000" }, points.SelectNodes("Point/@frequency").Cast<XmlNode>().Select(n => n.Value));
        }
    }
}
