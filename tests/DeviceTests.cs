using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using MaestroDllInterface;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Jobs U13-U15 (loss calibration run, update, template), U9's fixture auto-start and test
    /// control in a run, through the program's classes over the device stand-ins (afPtDcc,
    /// afPtFixtureControl, afPtTestControl) the configurations name.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private const string DccDll = "afPtDcc.dll";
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
            XmlNode node = document.SelectSingleNode(string.Format(
                "/DccCalibration/CalPoints[@direction='{0}']/Point[@frequency='{1}']/Port[@index='{2}']/@{3}", direction, frequency, port, attribute));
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
                AnsweringMessageBoxes(((Button)form.Controls.Find("startButton", true)[0]).PerformClick);
            }

            Assert.Equal(2.3, Saved(output, "Downlink", 9e8, 0, "loss"), 9);
            Assert.Equal(0.8, Saved(output, "Downlink", 9e8, 0, "uncalibratedLoss"), 9);
            Assert.Equal(3.2, Saved(output, "Downlink", 9e8, 1, "loss"), 9);
        }

        [Fact]
        public void LossCalibrationTemplateHoldsTheChosenFrequenciesAndPorts()
        {
            string output = Path.Combine(files.Folder, "template.xml");
            Dcc dcc = new Dcc(DccDll, "RF1,RF2,RF3");
            try
            {
                AnsweringMessageBoxes(() => Assert.True(new LossCalibration().CreateTemplate(dcc, output, new[] {
                    new LossCalibration.TemplateData(DccCalDirection.Downlink, DccCalModulationType.LteDownlink,
                        new[] { AFBOOL.False, AFBOOL.True, AFBOOL.True }, new double[] { 7.5e8, 2.1e9 }) }, message => { })));
            }
            finally
            {
                dcc.Destroy();
            }

            XmlDocument document = new XmlDocument();
            document.Load(output);
            XmlElement points = (XmlElement)document.SelectSingleNode("/DccCalibration/CalPoints");
            Assert.Equal("LteDownlink", points.GetAttribute("modulation"));
            Assert.Equal("0,1,1", points.GetAttribute("enabledPorts"));
            Assert.Equal(new[] { "750000000", "2100000000" }, points.SelectNodes("Point/@frequency").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void FixtureReportsItsDutReadyAfterInstallAndAgainAfterEachEndOfExecution()
        {
            List<uint> ready = new List<uint>();
            afPtFixtureControl_ReadyToStartCallback_t callback = dut => { lock (ready) ready.Add(dut); };
            FixtureControl fixture = new FixtureControl("afPtFixtureControl.dll", "Duts=3;ReloadMs=20", 1);
            try
            {
                fixture.InstallReadyToStartCallback(callback);
                Thread.Sleep(300);
                fixture.StartExecution(3, 103);
                fixture.EndExecution(3, 103);
                Thread.Sleep(300);
            }
            finally
            {
                fixture.Destroy();
            }
            Assert.Equal(new uint[] { 3, 3 }, ready);
            GC.KeepAlive(callback);

            Assert.Equal("Invalid resource string",
                Assert.Throws<ApplicationException>(() => new FixtureControl("afPtFixtureControl.dll", "Duts=", 1)).Message);
        }

        [Fact]
        public void TestControlSetsTheDutStatusFromCompletionAndResult()
        {
            string log = Path.Combine(files.Folder, "station.log");
            List<DutDefinition> duts = new List<DutDefinition> { new DutDefinition("DUT-A", new DutDefinition.PortDefinition[0], 0, 101),
                new DutDefinition("DUT-B", new DutDefinition.PortDefinition[0], 1, 102) };
            List<Limits.LimitsResult> results = new List<Limits.LimitsResult> { Limits.LimitsResult.Fail, Limits.LimitsResult.Error };
            TestControl testControl = new TestControl("afPtTestControl.dll", duts.Count, log);
            try
            {
                testControl.OnStartDut(0, duts);
                testControl.OnStartDut(1, duts);
                int passStatus = 5, errorStatus = 0, abortStatus = 0;
                testControl.OnEndDut(0, duts, results, false, ref passStatus);
                testControl.OnEndDut(1, duts, results, false, ref errorStatus);
                Assert.Equal(0, passStatus);
                Assert.Equal(-7, errorStatus);

                // A DUT ends only once per start; the library's text for that error is shown.
                Assert.Equal("DUT end reported without a start",
                    Assert.Throws<ApplicationException>(() => testControl.OnEndDut(1, duts, results, false, ref abortStatus)).Message);
                testControl.OnStartDut(1, duts);
                testControl.OnEndDut(1, duts, results, true, ref abortStatus);
                Assert.Equal(-6, abortStatus);
            }
            finally
            {
                testControl.Destroy();
            }
            Assert.Contains("end dut=1 id=102 completion=0 result=3 status=-7", File.ReadAllText(log));
        }
    }
}
