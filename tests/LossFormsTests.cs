/*
 * These tests type into the loss calibration dialogs' controls by name and read the Enabled state
 * of okButton after every change, which shows that validation reruns on each edit. They cover
 * AddLossForm and AddLossFrequency. They also check that SelectLossCalibrationTemplateHardwareForm
 * starts at the hardware configuration named in the execution settings, and that its constructor
 * throws when no configuration exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Fenmenia.PXI.Maestro.UI;
using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The input rules of the loss calibration dialogs: OK is enabled only for input the calling
    /// loss calibration forms can use.
    /// </summary>
    public class LossFormsTests
    {
        /// <summary>
        /// The search covers nested controls. Indexing [0] assumes the name exists and throws
        /// IndexOutOfRangeException if it does not.
        /// </summary>
        static void SetText(Form form, string controlName, string text)
        {
            form.Controls.Find(controlName, true)[0].Text = text;
        }

        static bool OkEnabled(Form form)
        {
            return form.Controls.Find("okButton", true)[0].Enabled;
        }

        [Fact]
        public void AddLossTakesOneLossPerPortWithEmptyPortsAsNaN()
        {
            using (AddLossForm form = new AddLossForm())
            {
                Assert.False(OkEnabled(form));
                SetText(form, "frequencyTextBox", "2.4e9");
                // Three comma-separated fields mean three ports. The empty middle field becomes
                // NaN rather than failing validation.
                SetText(form, "lossTextBox", "0.5,,0.7");
                Assert.True(OkEnabled(form));
                Assert.Equal(2.4e9, form.Frequency);
                // Assert.Equal compares the arrays element by element with double.Equals, which
                // treats NaN as equal to NaN.
                Assert.Equal(new double[] { 0.5, double.NaN, 0.7 }, form.Loss);

                // A list made only of blanks and separators gives no usable loss, so OK is
                // disabled.
                SetText(form, "lossTextBox", " , ");
                Assert.False(OkEnabled(form));
                // A semicolon is not a separator, so "0.5;0.7" is rejected as a whole.
                SetText(form, "lossTextBox", "0.5;0.7");
                Assert.False(OkEnabled(form));
            }
        }

        [Fact]
        public void AddLossFrequencyNeedsAPositiveStepAndACountOrALastFrequencyFromTheFirst()
        {
            using (AddLossFrequency form = new AddLossFrequency())
            {
                SetText(form, "firstFrequencyTextBox", "100");
                SetText(form, "frequencyStepTextBox", "25");
                // A count of 0 is rejected. A count of 3 gives the frequencies 100, 125 and 150.
                SetText(form, "countTextBox", "0");
                Assert.False(OkEnabled(form));
                SetText(form, "countTextBox", "3");
                Assert.True(OkEnabled(form));
                Assert.True(form.UsingCount);
                Assert.Equal(3, form.Count);

                ((RadioButton)form.Controls.Find("lastFrequencyRadioButton", true)[0]).Checked = true;
                Assert.False(form.UsingCount);
                // A last frequency of 90 lies below the first frequency of 100, so it is rejected.
                // With 150 and a step of 25, the values 100, 125 and 150 reach it exactly.
                SetText(form, "lastFrequencyTextBox", "90");
                Assert.False(OkEnabled(form));
                SetText(form, "lastFrequencyTextBox", "150");
                Assert.True(OkEnabled(form));
                Assert.Equal(100, form.FirstFrequency);
                Assert.Equal(25, form.FrequencyStep);
                Assert.Equal(150, form.LastFrequency);

                // A zero step would never pass the last frequency.
                SetText(form, "frequencyStepTextBox", "0");
                Assert.False(OkEnabled(form));
            }
        }

        [Fact]
        public void TemplateHardwareSelectionStartsAtTheExecutionHardwareConfiguration()
        {
            SystemConfiguration systemConfiguration = new SystemConfiguration(null);
            UserPreferences userPreferences = new UserPreferences(null);
            // Both the system and the user configurations contain a "Bench". The execution
            // settings name Source User, so the form must pick the user instance, which
            // Assert.Same checks by reference.
            HardwareConfiguration userBench = new HardwareConfiguration("Bench", null, null, null, null, afPt_VstSelfCalMode_t.afPt_VSC_OFF, 5.0);
            systemConfiguration.HardwareConfigurations = new List<HardwareConfiguration> { new HardwareConfiguration("Bench", null, null, null, null, afPt_VstSelfCalMode_t.afPt_VSC_OFF, 5.0) };
            userPreferences.HardwareConfigurations = new List<HardwareConfiguration> { userBench };
            XmlDocument document = new XmlDocument();
            document.LoadXml("<Execution><Hardware Name=\"Bench\" Source=\"User\"/></Execution>");
            userPreferences.ExecutionSettings = new ExecutionSettings(document.DocumentElement, null);

            using (SelectLossCalibrationTemplateHardwareForm form = new SelectLossCalibrationTemplateHardwareForm(userPreferences, systemConfiguration))
            {
                Assert.Same(userBench, form.HardwareConfiguration);
            }

            // With both lists empty, constructing the form throws ApplicationException.
            systemConfiguration.HardwareConfigurations = new List<HardwareConfiguration>();
            userPreferences.HardwareConfigurations = new List<HardwareConfiguration>();
            Assert.Throws<ApplicationException>(() => new SelectLossCalibrationTemplateHardwareForm(userPreferences, systemConfiguration));
        }
    }
}
