/*
 * Drives three DCC workflows: a full calibration from a template file, an update of an existing
 * calibration file, and creation of a template from sets of calibration points. It reports
 * progress through a caller-supplied callback and reports results and errors in message boxes.
 * Calibrate and UpdateLossCalibration follow the same path. They check the table shapes, build a
 * resource string and create a Dcc. They read the port counts and names, convert the dB tables to
 * linear values held in fields, and register fixed values and handlers on the Dcc. Then they run
 * it and save the result. The handler methods take no tables as arguments. They read the fields
 * set by the most recent entry call, so the tables, port names and queued prompts are state shared
 * between the entry methods and the handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI
{
    internal class LossCalibration
    {
        /// <summary>
        /// These delegate fields are built once in the constructor, and the same instances are
        /// handed to every install call. As fields, they stay reachable for as long as this object
        /// lives.
        /// </summary>
        private afPtDccCal_FrequencyDependentLossCallBack_t frequencyDependentLossCallBack;
        private afPtDccCal_FrequencyDependentLossCallBack_t frequencyDependentSigGenOffsetCallBack;
        private afPtDccCal_FrequencyDependentLossCallBack_t frequencyDependentDigitizerOffsetCallBack;
        private afPtDccCal_PromptCallback_DeviceToDevice_t deviceToDeviceCallback;
        private afPtDccCal_PromptCallback_DeviceToPort_t deviceToPortCallback;
        private afPtDccCal_ReadyToMeasureCallback_t readyToMeasureCallback;
        /// <summary>
        /// Set from the return of InstallReadyToMeasureCallback in Calibrate. When true, the two
        /// connection prompt handlers queue their text in storedPrompts instead of showing it at
        /// once. UpdateLossCalibration never changes this field.
        /// </summary>
        private bool usingReadyToMeasureCallback = false;
        /// <summary>
        /// Connection prompts wait here until ReadyToMeasureCallbackFunction joins them into one
        /// dialog and clears the list.
        /// </summary>
        private List<string> storedPrompts = new List<string>();
        /// <summary>
        /// Row i of dutLossTableLosses belongs to entry i here. GetInterpolatedLoss picks
        /// neighbours by position, so the frequencies are expected in ascending order.
        /// </summary>
        private double[] dutLossTableFrequencies;
        /// <summary>
        /// Losses are held in linear units, converted from dB on entry. Each row has either one
        /// value shared by all DUT ports or one value per port.
        /// </summary>
        private double[][] dutLossTableLosses;
        /// <summary>
        /// Port names per port type, read from the Dcc so that connection prompts can name ports.
        /// Rebuilt by each Calibrate or UpdateLossCalibration call.
        /// </summary>
        private Dictionary<afPtDcc_PortType_t, Dictionary<int, string>> portNames = new Dictionary<afPtDcc_PortType_t, Dictionary<int, string>>();
        private bool extrapolateDutLossValues;
        private double[] sigGenOffsetTableFrequencies;
        /// <summary>
        /// One linear offset per frequency, each wrapped in a one-element row so that
        /// GetInterpolatedLoss applies it to whatever index it is given.
        /// </summary>
        private double[][] sigGenOffsetTableOffsets;
        private bool extrapolateSigGenOffsetValues;
        private double[] digitizerOffsetTableFrequencies;
        private double[][] digitizerOffsetTableOffsets;
        private bool extrapolateDigitizerOffsetValues;

        /// <summary>
        /// Binds each callback field to its handler method. The tables and port names stay unset
        /// until Calibrate or UpdateLossCalibration runs.
        /// </summary>
        public LossCalibration()
        {
            frequencyDependentLossCallBack = GetPortLossCallback;
            frequencyDependentSigGenOffsetCallBack = GetSigGenOffsetCallback;
            frequencyDependentDigitizerOffsetCallBack = GetDigitizerOffsetCallback;
            deviceToDeviceCallback = PromptDeviceToDeviceFunction;
            deviceToPortCallback = PromptDeviceToPortFunction;
            readyToMeasureCallback = ReadyToMeasureCallbackFunction;
        }

        /// <summary>
        /// Runs a full calibration from calTemplateFile and saves the result to calOutputFile.
        /// Returns true on success, or false after showing a message on any failed check or
        /// exception. Offset tables are only read when the matching update flag is true. Each DUT
        /// loss row, and uncalibratedDutPortFixedLoss, may hold one shared value or one value per
        /// DUT port.
        /// </summary>
        public bool Calibrate(
            string dllName,
            string digitizerLoResourceString,
            string digitizerRfResourceString,
            string sigGenLoResourceString,
            string sigGenRfResourceString,
            string combinerResourceString,
            string extraDccParameters,
            string calTemplateFile,
            string calOutputFile,
            AFBOOL digitizerIsFreqStandard,
            AFBOOL digitizerIsTerminated,
            AFBOOL sigGenIsFreqStandard,
            AFBOOL sigGenIsTerminated,
            double calibratedDutPortFixedLoss,
            double[] uncalibratedDutPortFixedLoss,
            double calibratedRFInPortFixedLoss,
            double calibratedRFOutPortFixedLoss,
            double referenceFixedLoss,
            double[] dutLossTableFrequencies,
            double[][] dutLossTableLosses,
            bool extrapolateDutCableLossValues,
            bool updateSigGenOffset,
            double sigGenFixedSystemOffset,
            double[] sigGenOffsetTableFrequencies,
            double[] sigGenOffsetTableOffsets,
            bool extrapolateSigGenOffsetValues,
            bool updateDigitizerOffset,
            double digitizerFixedSystemOffset,
            double[] digitizerOffsetTableFrequencies,
            double[] digitizerOffsetTableOffsets,
            bool extrapolateDigitizerOffsetValues,
            ProgressCallbackDelegate progressCallback)
        {
			// Stored first because the interpolation handlers read these fields, not the
			// parameters, once they are installed.
			extrapolateDutLossValues = extrapolateDutCableLossValues;
            this.extrapolateSigGenOffsetValues = extrapolateSigGenOffsetValues;
            this.extrapolateDigitizerOffsetValues = extrapolateDigitizerOffsetValues;

            Dcc dcc = null;
            bool sigGenAssigned = false;
            bool digitizerAssigned = false;
            // Updated just before each step so the catch block can report which step threw. An
            // exception before the first update is reported with an empty prefix, e.g. ":
            // <message>".
            string stage = "";

            try
            {
                // Each frequency needs exactly one loss row. The length of each row can only be
                // checked later, once the Dcc reports the DUT port count.
                if (dutLossTableFrequencies.Length != dutLossTableLosses.Length)
                {
                    DisplayMessage("Invalid Loss Configuration");
                    return false;
                }

                if (updateSigGenOffset && (sigGenOffsetTableFrequencies.Length != sigGenOffsetTableOffsets.Length))
                {
                    DisplayMessage("Invalid Sig Gen Offset Configuration");
                    return false;
                }

                if (updateDigitizerOffset && (digitizerOffsetTableFrequencies.Length != digitizerOffsetTableOffsets.Length))
                {
                    DisplayMessage("Invalid Digitizer Offset Configuration");
                    return false;
                }

                // Keeps only the combiner resource text before its first ';', then appends the
                // extra parameters and the template path. For example, "A;B" with extras "x" and
                // template "t.cal" gives "A;x;t.cal".
                string resourceStr = combinerResourceString;
                int idx = resourceStr.IndexOf(';');
                if (idx >= 0)
                {
                    resourceStr = resourceStr.Substring(0, idx);
                }
                if (extraDccParameters != null)
                {
                    resourceStr += ";" + extraDccParameters;
                }
                resourceStr += ";" + calTemplateFile;

                // Checked before any Dcc is created, so a missing template costs no device setup.
                // An empty path fails here too.
                if (calTemplateFile.Length == 0 || !File.Exists(calTemplateFile))
                {
                    DisplayMessage("Calibration Template File Not Found: " + calTemplateFile);
                    return false;
                }

                progressCallback("Creating/Initializing DCC ... ");
                stage = "Failed to load/create Dcc device using \"" + resourceStr + "\"";
                // From here on, the finally block releases dcc, including on the early returns
                // below.
                dcc = new Dcc(dllName, resourceStr);

                if (updateSigGenOffset == true && dcc.CanUpdateSigGenOffsets == false)
                {
                    DisplayMessage("DCC does not contain entry points to define Sig Gen offsets");
                    return false;
                }

                if (updateDigitizerOffset == true && dcc.CanUpdateDigitizerOffsets == false)
                {
                    DisplayMessage("DCC does not contain entry points to define Digitizer offsets");
                    return false;
                }

                // Reads the port count and every port name for each port type so prompts can name
                // ports. The device-port count becomes the number of DUT ports that the loss rows
                // and the per-port setup must cover.
                int numDutPorts = 0;
                foreach (afPtDcc_PortType_t type in Enum.GetValues(typeof(afPtDcc_PortType_t)))
                {
                    ushort portCount = dcc.PortCount_Get((ushort)type);
                    Dictionary<int, string> nameDict = new Dictionary<int, string>();
                    portNames[type] = nameDict;
                    for (ushort i = 0; i < portCount; i++)
                    {
                        nameDict[i] = dcc.PortName_Get((ushort)type, i);
                    }
                    if (type == afPtDcc_PortType_t.afPtDcc_ptDevicePort)
                    {
                        numDutPorts = portCount;
                    }
                }

                this.dutLossTableFrequencies = dutLossTableFrequencies;
                {
                    List<double[]> dutLossTableLossesList = new List<double[]>();
                    foreach (double[] lossArray in dutLossTableLosses)
                    {
                        // A row of length 1 applies to every port. Any other length must equal the
                        // DUT port count, otherwise the run stops before any instrument is
                        // assigned.
                        if (lossArray.Length != 1 && lossArray.Length != numDutPorts)
                        {
                            DisplayMessage("Frequency-dependent Loss Configuration not specified for all ports");
                            return false;
                        }
                        List<double> linearLossArray = new List<double>();
                        foreach (double dbLoss in lossArray)
                        {
                            // Converts dB to linear: 3 dB becomes 10^0.3 ≈ 1.995 and 10 dB becomes
                            // 10. Interpolation then works on these linear values, and
                            // GetInterpolatedLoss converts its result back to dB.
                            linearLossArray.Add(Math.Pow(10.0, (double)dbLoss / 10.0));
                        }
                        dutLossTableLossesList.Add(linearLossArray.ToArray());
                    }
                    this.dutLossTableLosses = dutLossTableLossesList.ToArray();
                }

                // A length of 1 means one value for all ports, which the per-port loop reaches
                // through its fallback to index 0.
                if (uncalibratedDutPortFixedLoss.Length != 1 && uncalibratedDutPortFixedLoss.Length != numDutPorts)
                {
                    DisplayMessage("Uncalibrated DUT loss not specified for all ports");
                    return false;
                }

                if (updateSigGenOffset)
                {
                    this.sigGenOffsetTableFrequencies = sigGenOffsetTableFrequencies;
                    {
                        List<double[]> offsetTableOffsetsList = new List<double[]>();
                        foreach (double offsetVal in sigGenOffsetTableOffsets)
                        {
                            // Each offset becomes a one-element row in linear units, so the
                            // handlers can pass index 0 for every lookup.
                            offsetTableOffsetsList.Add(new double[] { Math.Pow(10.0, (double)offsetVal / 10.0) });
                        }
                        this.sigGenOffsetTableOffsets = offsetTableOffsetsList.ToArray();
                    }
                }

                if (updateDigitizerOffset)
                {
                    this.digitizerOffsetTableFrequencies = digitizerOffsetTableFrequencies;
                    {
                        List<double[]> offsetTableOffsetsList = new List<double[]>();
                        foreach (double offsetVal in digitizerOffsetTableOffsets)
                        {
                            offsetTableOffsetsList.Add(new double[] { Math.Pow(10.0, (double)offsetVal / 10.0) });
                        }
                        this.digitizerOffsetTableOffsets = offsetTableOffsetsList.ToArray();
                    }
                }

                // The sig gen is assigned before the digitizer. Each flag is set only after its
                // assign call returns, so the finally block unassigns only what was actually
                // assigned.
                progressCallback("Initializing Signal Generator ... ");
                stage = "Failed to assign signal generator";
                // The LO and RF resources are joined with ';' into a single string for one assign
                // call.
                string compoundResourceStr = sigGenLoResourceString + ";" + sigGenRfResourceString;
                dcc.AssignSigGenByResource(compoundResourceStr, sigGenIsFreqStandard, sigGenIsTerminated);
                sigGenAssigned = true;

                progressCallback("Initializing Digitizer ... ");
                stage = "Failed to assign digitizer";
                compoundResourceStr = digitizerLoResourceString + ";" + digitizerRfResourceString;
                dcc.AssignDigitizerByResource(compoundResourceStr, digitizerIsFreqStandard, digitizerIsTerminated);
                digitizerAssigned = true;

                progressCallback("Configuring DCC ... ");
                stage = "Failed to install device to device callback";
                // Zero is passed as user data because the prompt handlers ignore it and read
                // instance fields instead.
                dcc.InstallDeviceToDeviceCallback(
                    deviceToDeviceCallback,
                    new IntPtr(0));

                stage = "Failed to install device to port callback";
                dcc.InstallDeviceToPortCallback(
                    deviceToPortCallback,
                    new IntPtr(0));

                stage = "Failed to install ready to measure callback";
                // The returned bool decides whether connection prompts are shown one at a time or
                // queued and shown together in one ready-to-measure dialog.
                usingReadyToMeasureCallback = dcc.InstallReadyToMeasureCallback(
                    readyToMeasureCallback,
                    new IntPtr(0));

                stage = "Failed to set Reference losses";
                dcc.Reference_FixedLoss_Set(referenceFixedLoss);

                // Each DUT port gets its fixed uncalibrated loss, the frequency-dependent handler
                // when a loss table was given, and the same calibrated fixed loss as every other
                // port.
                for (ushort portIdx = 0; portIdx < numDutPorts; portIdx++)
                {
                    stage = "Failed to set Uncalibrated Port Losses";
                    // Falls back to index 0 when uncalibratedDutPortFixedLoss holds one shared
                    // value. The earlier length check leaves no other short case.
                    int lookupIdx = portIdx;
                    if (lookupIdx >= uncalibratedDutPortFixedLoss.Length)
                    {
                        lookupIdx = 0;
                    }
                    dcc.UncalibratedDutPortLosses_FixedLoss_Set(portIdx, uncalibratedDutPortFixedLoss[lookupIdx]);
                    if (this.dutLossTableFrequencies.Length > 0)
                    {
                        stage = "Failed to install Uncalibrated Port Loss Handler";
                        // The port index travels as the user-data pointer. GetPortLossCallback
                        // casts it back to pick that port's column from each multi-value loss row.
                        dcc.UncalibratedDutPortLosses_LossHandlerInstall(
                            portIdx,
                            frequencyDependentLossCallBack,
                            new IntPtr(portIdx));
                    }

                    stage = "Failed to set Calibrated Port Losses";
                    dcc.CalibratedDutPortLosses_FixedLoss_Set(
                        portIdx,
                        calibratedDutPortFixedLoss);
                }

                if (updateSigGenOffset)
                {
                    stage = "Failed to set Sig Gen Offsets";
                    dcc.UncalibratedSigGenSystemOffset_FixedOffset_Set(sigGenFixedSystemOffset);
                    // With an empty table, only the fixed offset applies and no handler is
                    // installed. The digitizer branch below follows the same rule.
                    if (this.sigGenOffsetTableFrequencies.Length > 0)
                    {
                        stage = "Failed to install Sig Gen Offset Handler";
                        dcc.UncalibratedSigGenSystemOffset_OffsetHandlerInstall(
                            frequencyDependentSigGenOffsetCallBack,
                            new IntPtr(0));
                    }
                }

                if (updateDigitizerOffset)
                {
                    stage = "Failed to set Digitizer Offsets";
                    dcc.UncalibratedDigitizerSystemOffset_FixedOffset_Set(digitizerFixedSystemOffset);
                    if (this.digitizerOffsetTableFrequencies.Length > 0)
                    {
                        stage = "Failed to install Digitizer Offset Handler";
                        dcc.UncalibratedDigitizerSystemOffset_OffsetHandlerInstall(
                            frequencyDependentDigitizerOffsetCallBack,
                            new IntPtr(0));
                    }
                }

                stage = "Failed to set Calibrated RF In Port losses";
                dcc.CalibratedRFInPortLosses_FixedLoss_Set(calibratedRFInPortFixedLoss);

                stage = "Failed to set Calibrated RF Out Port losses";
                dcc.CalibratedRFOutPortLosses_FixedLoss_Set(calibratedRFOutPortFixedLoss);

                progressCallback("Calibrating...");
                stage = "Calibration Failed";
                // Every fixed value and handler is registered before this call. The output file is
                // written only if it returns without throwing.
                dcc.Execute();

                progressCallback("Calibration complete - saving data to " + calOutputFile + "...");
                stage = "Failed to write calibration data to \"" + calOutputFile + "\"";
                dcc.SaveData(calOutputFile);

                DisplayMessage("DCC calibration process complete. Please reconnect the cables in their standard configuration.");
                return true;

            }
            catch (Exception exc)
            {
                // The message shows the last stage reached and the exception text, e.g.
                // "Calibration Failed: <message>".
                DisplayMessage(string.Format("{0}: {1}", stage, exc.Message));
                return false;
            }
            finally
            {
                // Runs on success, on failure and on early return alike. The digitizer is released
                // before the sig gen, the reverse of assignment order, and Destroy comes last.
                if (dcc != null)
                {
                    if (digitizerAssigned)
                    {
                        dcc.UnassignDigitizer();
                    }
                    if (sigGenAssigned)
                    {
                        dcc.UnassignSigGen();
                    }
                    dcc.Destroy();
                }
            }
        }

        /// <summary>
        /// Loads an existing calibration file and replaces only the parts whose update flag is
        /// true: DUT cable loss, sig gen offsets or digitizer offsets. It then saves the result to
        /// calOutputFile. No instruments are assigned and no prompt or ready-to-measure handlers
        /// are installed. Each apply-as-offset flag is passed to the matching Dcc update call.
        /// </summary>
        public bool UpdateLossCalibration(
            string dllName,
            string combinerResourceString,
            string extraDccParameters,
            string calExistingFile,
            string calOutputFile,
            bool updateDutCableLoss,
            double[] uncalibratedDutPortFixedLoss,
            double[] dutLossTableFrequencies,
            double[][] dutLossTableLosses,
            bool extrapolateDutCableLossValues,
            bool applyDutCableLossAsOffset,
            bool updateSigGenOffset,
            double sigGenFixedSystemOffset,
            double[] sigGenOffsetTableFrequencies,
            double[] sigGenOffsetTableOffsets,
            bool extrapolateSigGenOffsetValues,
            bool applySigGenOffsetsAsOffset,
            bool updateDigitizerOffset,
            double digitizerFixedSystemOffset,
            double[] digitizerOffsetTableFrequencies,
            double[] digitizerOffsetTableOffsets,
            bool extrapolateDigitizerOffsetValues,
            bool applyDigitizerOffsetsAsOffset,
            ProgressCallbackDelegate progressCallback)
        {
            extrapolateDutLossValues = extrapolateDutCableLossValues;
            this.extrapolateSigGenOffsetValues = extrapolateSigGenOffsetValues;
            this.extrapolateDigitizerOffsetValues = extrapolateDigitizerOffsetValues;

            Dcc dcc = null;
            string stage = "";

            try
            {
                // Unlike Calibrate, the DUT tables are only checked when updateDutCableLoss is
                // set, so they may be left unmatched otherwise.
                if (updateDutCableLoss && dutLossTableFrequencies.Length != dutLossTableLosses.Length)
                {
                    DisplayMessage("Invalid Loss Configuration");
                    return false;
                }

                if (updateSigGenOffset && (sigGenOffsetTableFrequencies.Length != sigGenOffsetTableOffsets.Length))
                {
                    DisplayMessage("Invalid Sig Gen Offset Configuration");
                    return false;
                }

                if (updateDigitizerOffset && (digitizerOffsetTableFrequencies.Length != digitizerOffsetTableOffsets.Length))
                {
                    DisplayMessage("Invalid Digitizer Offset Configuration");
                    return false;
                }

                string resourceStr = combinerResourceString;
                int idx = resourceStr.IndexOf(';');
                if (idx >= 0)
                {
                    resourceStr = resourceStr.Substring(0, idx);
                }
                if (extraDccParameters != null)
                {
                    resourceStr += ";" + extraDccParameters;
                }
                // Built as in Calibrate, except that the existing calibration file takes the
                // template's place.
                resourceStr += ";" + calExistingFile;

                if (calExistingFile.Length == 0 || !File.Exists(calExistingFile))
                {
                    DisplayMessage("Existing Calibration File Not Found: " + calExistingFile);
                    return false;
                }

                progressCallback("Creating/Initializing DCC ... ");
                stage = "Failed to load/create Dcc device using \"" + resourceStr + "\"";
                dcc = new Dcc(dllName, resourceStr);

                // Each requested update is checked against the Dcc's capability flags before any
                // table is converted. Returning here still reaches Destroy in finally.
                if (updateDutCableLoss == true && dcc.CanUpdateUncalibratedDutPortLosses == false)
                {
                    DisplayMessage("DCC does not contain an entry point for afPtDccCal_Calibration_UpdateUncalibratedDutPortLosses");
                    return false;
                }

                if (updateSigGenOffset == true && dcc.CanUpdateSigGenOffsets == false)
                {
                    DisplayMessage("DCC does not contain entry points to update Sig Gen offsets");
                    return false;
                }

                if (updateDigitizerOffset == true && dcc.CanUpdateDigitizerOffsets == false)
                {
                    DisplayMessage("DCC does not contain entry points to update Digitizer offsets");
                    return false;
                }

                int numDutPorts = 0;
                foreach (afPtDcc_PortType_t type in Enum.GetValues(typeof(afPtDcc_PortType_t)))
                {
                    ushort portCount = dcc.PortCount_Get((ushort)type);
                    Dictionary<int, string> nameDict = new Dictionary<int, string>();
                    portNames[type] = nameDict;
                    for (ushort i = 0; i < portCount; i++)
                    {
                        nameDict[i] = dcc.PortName_Get((ushort)type, i);
                    }
                    if (type == afPtDcc_PortType_t.afPtDcc_ptDevicePort)
                    {
                        numDutPorts = portCount;
                    }
                }

                if (updateDutCableLoss)
                {
                    this.dutLossTableFrequencies = dutLossTableFrequencies;
                    {
                        List<double[]> dutLossTableLossesList = new List<double[]>();
                        foreach (double[] lossArray in dutLossTableLosses)
                        {
                            if (lossArray.Length != 1 && lossArray.Length != numDutPorts)
                            {
                                DisplayMessage("Frequency-dependent Loss Configuration not specified for all ports");
                                return false;
                            }
                            List<double> linearLossArray = new List<double>();
                            foreach (double dbLoss in lossArray)
                            {
                                linearLossArray.Add(Math.Pow(10.0, (double)dbLoss / 10.0));
                            }
                            dutLossTableLossesList.Add(linearLossArray.ToArray());
                        }
                        this.dutLossTableLosses = dutLossTableLossesList.ToArray();
                    }

                    // Checked only when DUT loss is being updated, because the offset updates
                    // below never read this array.
                    if (uncalibratedDutPortFixedLoss.Length != 1 && uncalibratedDutPortFixedLoss.Length != numDutPorts)
                    {
                        DisplayMessage("Uncalibrated DUT loss not specified for all ports");
                        return false;
                    }
                }

                if (updateSigGenOffset)
                {
                    this.sigGenOffsetTableFrequencies = sigGenOffsetTableFrequencies;
                    {
                        List<double[]> offsetTableOffsetsList = new List<double[]>();
                        foreach (double offsetVal in sigGenOffsetTableOffsets)
                        {
                            offsetTableOffsetsList.Add(new double[] { Math.Pow(10.0, (double)offsetVal / 10.0) });
                        }
                        this.sigGenOffsetTableOffsets = offsetTableOffsetsList.ToArray();
                    }
                }

                if (updateDigitizerOffset)
                {
                    this.digitizerOffsetTableFrequencies = digitizerOffsetTableFrequencies;
                    {
                        List<double[]> offsetTableOffsetsList = new List<double[]>();
                        foreach (double offsetVal in digitizerOffsetTableOffsets)
                        {
                            offsetTableOffsetsList.Add(new double[] { Math.Pow(10.0, (double)offsetVal / 10.0) });
                        }
                        this.digitizerOffsetTableOffsets = offsetTableOffsetsList.ToArray();
                    }
                }

                progressCallback("Configuring DCC ... ");
                // The loop visits every DUT port but does nothing unless DUT loss is being
                // updated.
                for (ushort portIdx = 0; portIdx < numDutPorts; portIdx++)
                {
                    if (updateDutCableLoss)
                    {
                        stage = "Failed to set Uncalibrated Port Losses";
                        int lookupIdx = portIdx;
                        if (lookupIdx >= uncalibratedDutPortFixedLoss.Length)
                        {
                            lookupIdx = 0;
                        }
                        dcc.UncalibratedDutPortLosses_FixedLoss_Set(portIdx, uncalibratedDutPortFixedLoss[lookupIdx]);

                        if (this.dutLossTableFrequencies.Length > 0)
                        {
                            stage = "Failed to install Uncalibrated Port Loss Handler";
                            dcc.UncalibratedDutPortLosses_LossHandlerInstall(
                                portIdx,
                                frequencyDependentLossCallBack,
                                new IntPtr(portIdx));
                        }
                    }
                }

                if (updateSigGenOffset)
                {
                    stage = "Failed to set Sig Gen Offsets";
                    dcc.UncalibratedSigGenSystemOffset_FixedOffset_Set(sigGenFixedSystemOffset);
                    if (this.sigGenOffsetTableFrequencies.Length > 0)
                    {
                        stage = "Failed to install Sig Gen Offset Handler";
                        dcc.UncalibratedSigGenSystemOffset_OffsetHandlerInstall(
                            frequencyDependentSigGenOffsetCallBack,
                            new IntPtr(0));
                    }
                }

                if (updateDigitizerOffset)
                {
                    stage = "Failed to set Digitizer Offsets";
                    dcc.UncalibratedDigitizerSystemOffset_FixedOffset_Set(digitizerFixedSystemOffset);
                    if (this.digitizerOffsetTableFrequencies.Length > 0)
                    {
                        stage = "Failed to install Digitizer Offset Handler";
                        dcc.UncalibratedDigitizerSystemOffset_OffsetHandlerInstall(
                            frequencyDependentDigitizerOffsetCallBack,
                            new IntPtr(0));
                    }
                }

                // Updates run in the fixed order DUT loss, sig gen offsets, digitizer offsets,
                // each with its own apply-as-offset flag, and all of them run before the save. All
                // three share one stage text, so a failure message does not say which update
                // threw.
                if (updateDutCableLoss)
                {
                    progressCallback("Updating calibration data (DUT Cable Loss)...");
                    stage = "Calibration Update Failed";
                    dcc.UpdateUncalibratedDutPortLosses(applyDutCableLossAsOffset);
                }

                if (updateSigGenOffset)
                {
                    progressCallback("Updating calibration data (Sig Gen Offsets)...");
                    stage = "Calibration Update Failed";
                    dcc.UpdateUncalibratedSigGenOffsets(applySigGenOffsetsAsOffset);
                }

                if (updateDigitizerOffset)
                {
                    progressCallback("Updating calibration data (Digitizer Offsets)...");
                    stage = "Calibration Update Failed";
                    dcc.UpdateUncalibratedDigitizerOffsets(applyDigitizerOffsetsAsOffset);
                }

                progressCallback("Calibration Update complete - saving data to " + calOutputFile + "...");
                stage = "Failed to write calibration data to \"" + calOutputFile + "\"";
                dcc.SaveData(calOutputFile);

                DisplayMessage("DCC calibration update complete.");
                return true;

            }
            catch (Exception exc)
            {
                DisplayMessage(string.Format("{0}: {1}", stage, exc.Message));
                return false;
            }
            finally
            {
                // Only Destroy is needed here because this method assigns no instruments.
                if (dcc != null)
                {
                    dcc.Destroy();
                }
            }
        }

        /// <summary>
        /// Builds a template on a Dcc supplied by the caller; it is not destroyed here, so the
        /// caller stays responsible for it. ClearAllCalPoints runs first, so the saved file holds
        /// only the points in templateData. A false return from SetCalPoints becomes an exception,
        /// so it is reported through the same catch as a SaveData failure.
        /// </summary>
        public bool CreateTemplate(Dcc dcc, string templateOutputFile, TemplateData[] templateData, ProgressCallbackDelegate progressCallback)
        {
            string stage = "";

            try
            {
                progressCallback("Creating calibration template...");

                stage = "Calibration Template creation Failed";

                dcc.ClearAllCalPoints();

                // An empty templateData array leaves the Dcc with no points after the clear, and
                // it is saved that way.
                foreach (TemplateData data in templateData)
                {
                    bool success = dcc.SetCalPoints(data.ModulationType, data.Direction, data.EnabledPorts, data.Frequencies);
                    if (!success)
                    {
                        throw new ApplicationException(string.Format("Failed to define calibration points for {0} {1}",
                            data.ModulationType, data.Direction));
                    }
                }

                progressCallback("Calibration Template complete - saving data to " + templateOutputFile + "...");
                stage = "Failed to write calibration data to \"" + templateOutputFile + "\"";
                dcc.SaveData(templateOutputFile);

                DisplayMessage("DCC template creation complete.");
                return true;
            }
            catch (Exception exc)
            {
                DisplayMessage(string.Format("{0}: {1}", stage, exc.Message));
                return false;
            }
        }

        private void DisplayMessage(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// Blocks until the user presses OK. This dialog has no option to abort.
        /// </summary>
        private void DisplayPrompt(string prompt)
        {
            string fullMessage = prompt + "\r\n\r\nPress OK when done.";
            MessageBox.Show(fullMessage);
        }

        /// <summary>
        /// Returns false only when the user picks Cancel. That return value is what
        /// ReadyToMeasureCallbackFunction turns into its 0 result.
        /// </summary>
        private bool DisplayReadyToMeasure(string prompt)
        {
            string fullMessage = prompt + "\r\n\r\nPress OK when ready.\r\nPress Cancel to abort.";
            if (MessageBox.Show(fullMessage, "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The user data is ignored. While the ready-to-measure handler is in use, the prompt is
        /// queued; otherwise it is shown at once.
        /// </summary>
        private void PromptDeviceToDeviceFunction(IntPtr userData, afPtDccCal_DeviceType_t firstDevice, afPtDccCal_DeviceType_t secondDevice)
        {
            string prompt = "Connect " + DeviceTypeToString(firstDevice) +
                            " to " + DeviceTypeToString(secondDevice);
            if (usingReadyToMeasureCallback)
            {
                storedPrompts.Add(prompt);
                return;
            }
            DisplayPrompt(prompt);
        }

        /// <summary>
        /// Follows the same queue-or-show rule. The port text comes from portNames, which was
        /// filled from the Dcc during setup.
        /// </summary>
        private void PromptDeviceToPortFunction(IntPtr userData, afPtDccCal_DeviceType_t device, afPtDcc_PortType_t portType, ushort portIdx)
        {
            string prompt = "Connect " + DeviceTypeToString(device) +
                            " to port " + PortTypeToString(portType, portIdx);
            if (usingReadyToMeasureCallback)
            {
                storedPrompts.Add(prompt);
                return;
            }
            DisplayPrompt(prompt);
        }

        /// <summary>
        /// Joins the queued prompts with CRLF in queue order and clears the queue, or shows a
        /// generic line when nothing is queued. Returns 0 when the user cancels and -1 when the
        /// user confirms.
        /// </summary>
        private int ReadyToMeasureCallbackFunction(IntPtr userData)
        {
            string prompt = "";
            if (storedPrompts.Count > 0)
            {
                foreach (string str in storedPrompts)
                {
                    if (prompt.Length > 0)
                    {
                        prompt += "\r\n";
                    }
                    prompt += str;
                }
                storedPrompts.Clear();
            }
            else
            {
                prompt = "Ready to start measurements.";
            }
            if (!DisplayReadyToMeasure(prompt))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// The user data carries the DUT port index installed for each port. For example, IntPtr(2)
        /// selects column 2 of every multi-value row.
        /// </summary>
        private double GetPortLossCallback(IntPtr userData, double frequency)
        {
            return GetInterpolatedLoss((int)userData, frequency, dutLossTableFrequencies, dutLossTableLosses, extrapolateDutLossValues);
        }

        /// <summary>
        /// Sig gen and digitizer rows hold one value each, so index 0 is used and the user data is
        /// ignored.
        /// </summary>
        private double GetSigGenOffsetCallback(IntPtr userData, double frequency)
        {
            return GetInterpolatedLoss(0, frequency, sigGenOffsetTableFrequencies, sigGenOffsetTableOffsets, extrapolateSigGenOffsetValues);
        }

        private double GetDigitizerOffsetCallback(IntPtr userData, double frequency)
        {
            return GetInterpolatedLoss(0, frequency, digitizerOffsetTableFrequencies, digitizerOffsetTableOffsets, extrapolateDigitizerOffsetValues);
        }

        /// <summary>
        /// Interpolates a loss or offset at one frequency on linear values and returns it in dB.
        /// Entries whose value for dutIndex is missing or NaN are skipped. The remaining entries
        /// are split into those at or below the frequency and those above it. Taking the last lower
        /// and the first upper entry as neighbours relies on frequencyTable being ascending.
        /// </summary>
        private static double GetInterpolatedLoss(int dutIndex, double frequency, double[] frequencyTable, double[][] lossTable, bool extrapolateLossValues)
        {
            List<int> lowerIndexes = new List<int>();
            List<int> upperIndexes = new List<int>();
            for (int i = 0; i < frequencyTable.Length; i++)
            {
                double[] losses = lossTable[i];
                int lossIdx = dutIndex;
                if (losses.Length == 1)
                {
                    lossIdx = 0;
                }
                // A one-value row applies to every index. A row too short for dutIndex, or holding
                // NaN there, drops this frequency for that index only.
                if (lossIdx >= losses.Length || Double.IsNaN(losses[lossIdx]))
                {
                    continue;
                }

                // A frequency equal to a table entry counts as lower, so an exact hit uses that
                // entry as the left end of the line.
                if (frequency < frequencyTable[i])
                {
                    upperIndexes.Add(i);
                }
                else
                {
                    lowerIndexes.Add(i);
                }
            }

            // With no usable entries, this returns 0.0, which is already in dB and so skips the
            // log conversion below.
            if (lowerIndexes.Count == 0 && upperIndexes.Count == 0)
            {
                return 0.0;
            }

            int lowerLossIndex;
            int upperLossIndex;
            // When the frequency lies inside the table, it has neighbours on both sides. Example:
            // 1 GHz holds 1.0 (0 dB) and 2 GHz holds 10.0 (10 dB); at 1.5 GHz the lower index is 0
            // and the upper index is 1.
            if (lowerIndexes.Count != 0 && upperIndexes.Count != 0)
            {
                lowerLossIndex = lowerIndexes[lowerIndexes.Count - 1];
                upperLossIndex = upperIndexes[0];
            }
            else if (upperIndexes.Count == 0)
            {
                // Above the last usable entry: when extrapolating with two or more entries, the
                // line through the last two is extended past the end; otherwise the last value is
                // held.
                upperLossIndex = lowerIndexes[lowerIndexes.Count - 1];
                if (extrapolateLossValues && lowerIndexes.Count > 1)
                {
                    lowerLossIndex = lowerIndexes[lowerIndexes.Count - 2];
                }
                else
                {
                    lowerLossIndex = upperLossIndex;
                }
            }
            else
            {
                // Below the first usable entry: when extrapolating, the first two entries define
                // the line; otherwise the first value is held.
                lowerLossIndex = upperIndexes[0];
                if (extrapolateLossValues && upperIndexes.Count > 1)
                {
                    upperLossIndex = upperIndexes[1];
                }
                else
                {
                    upperLossIndex = lowerLossIndex;
                }
            }

            double[] lowerLosses = lossTable[lowerLossIndex];
            double lowerLoss;
            if (lowerLosses.Length == 1)
            {
                lowerLoss = lowerLosses[0];
            }
            else
            {
                lowerLoss = lowerLosses[dutIndex];
            }

            double lossSlope;
            if (lowerLossIndex != upperLossIndex)
            {
                double[] upperLosses = lossTable[upperLossIndex];
                double upperLoss;
                if (upperLosses.Length == 1)
                {
                    upperLoss = upperLosses[0];
                }
                else
                {
                    upperLoss = upperLosses[dutIndex];
                }
                // Slope times distance from the left end. In the example this is (10 − 1) × 0.5
                // GHz / 1 GHz = 4.5. Extrapolating to 3 GHz from the same two entries gives 9 × 2
                // GHz / 1 GHz = 18.
                lossSlope = (upperLoss - lowerLoss) * (frequency - frequencyTable[lowerLossIndex]) / (frequencyTable[upperLossIndex] - frequencyTable[lowerLossIndex]);
            }
            else
            {
                // When only one entry is chosen, its value is returned unchanged apart from the dB
                // conversion.
                lossSlope = 0.0;
            }

            double linearLoss = lowerLoss + lossSlope;
            // Converts back to dB: 1 + 4.5 = 5.5 gives about 7.40 dB, and 1 + 18 = 19 gives about
            // 12.79 dB. Holding at 3 GHz without extrapolation gives 10 dB.
            linearLoss = 10.0 * Math.Log10(linearLoss);
            return linearLoss;
        }

        /// <summary>
        /// Any device type other than the two named ones is shown as "(Unknown)".
        /// </summary>
        private string DeviceTypeToString(afPtDccCal_DeviceType_t deviceType)
        {
            switch (deviceType)
            {
                case afPtDccCal_DeviceType_t.afPtDccCal_dtSigGen:
                    return "SigGen";
                case afPtDccCal_DeviceType_t.afPtDccCal_dtDigitizer:
                    return "Digitizer";
                default:
                    return "(Unknown)";
            }
        }

        /// <summary>
        /// Returns "Unknown Port" when the type or index was not read from the Dcc, for example
        /// before any setup has filled portNames.
        /// </summary>
        private string PortTypeToString(afPtDcc_PortType_t portType, ushort portIdx)
        {
            if (portNames.ContainsKey(portType))
            {
                Dictionary<int, string> nameDict = portNames[portType];
                if (nameDict.ContainsKey(portIdx))
                {
                    return nameDict[portIdx];
                }
            }
            return "Unknown Port";
        }

        /// <summary>
        /// One set of calibration points for CreateTemplate: a modulation type and direction, with
        /// the enabled ports and frequencies that are passed to SetCalPoints. Direction and
        /// modulation type are fixed at construction. The two arrays are held by reference, so
        /// changes the caller makes to them later show through, and each array can be replaced
        /// through its setter.
        /// </summary>
        public class TemplateData
        {
            private DccCalDirection direction;
            private DccCalModulationType modulationType;
            private AFBOOL[] enabledPorts;
            private double[] frequencies;

            public TemplateData(DccCalDirection direction, DccCalModulationType modulationType, AFBOOL[] enabledPorts, double[] frequencies)
            {
                this.direction = direction;
                this.modulationType = modulationType;
                this.enabledPorts = enabledPorts;
                this.frequencies = frequencies;
            }

            public DccCalDirection Direction
            {
                get { return direction; }
            }

            public DccCalModulationType ModulationType
            {
                get { return modulationType; }
            }

            public AFBOOL[] EnabledPorts
            {
                get { return enabledPorts; }
                set { enabledPorts = value; }
            }

            public double[] Frequencies
            {
                get { return frequencies; }
                set { frequencies = value; }
            }
        }
    }
}
