/*
 * Wraps a native Maestro sequencer so that managed code can configure it, load and run a test
 * plan, and time each run. MaestroExecutor owns a sequencer handle and a test plan handle, and
 * every native call's status goes through ErrorCheck, which turns negative codes into exceptions.
 * The usual order is to construct the executor, assign modules and options, call LoadTestPlan, and
 * then call RunTestPlan with a MaestroDutManager. Each run adds samples to three TimerData
 * accumulators. The PSU and DCC wrappers create their native objects lazily. MaestroModuleData
 * converts module settings into the AFBOOL flags that the assign calls expect.
 */
using System.Collections.Generic;
using Fenmenia.PXI.Maestro.UI.Common;

namespace MaestroDllInterface
{
    /// <summary>
    /// Calback for Maestro progress monitoring.
    /// </summary>
    /// <param name="done">Number of test nodes completed.</param>
    /// <param name="total">Total number of test nodes that will be executed.</param>
    /// <param name="userData">User-defined data passed from InstallProgressCallback.</param>
    public delegate void ProgressCallback(uint done, uint total, System.IntPtr userData);

    /// <summary>
    /// Callback for VST self cal status indication.
    /// </summary>
    /// <param name="status">Calibration status.</param>
    /// <param name="errorCode">Error code.</param>
    /// <param name="userData">User-defined data passed from InitialiseVstSelfCal.</param>
    public delegate void VstSelfCalStatusCallback(afPt_VstSelfCalStatus_t status, int errorCode, System.IntPtr userData);

    /// <summary>
    /// Callback signature that InstallQAlignCallback hands to the native test node, with the
    /// caller's userData and resource string passed through; it returns an int status.
    /// </summary>
    public delegate int afPtQAlign_DutAlignmentComplete_Callback_t(string resourceString, System.IntPtr tgHandle, int dutIndex, System.IntPtr qmslHandle, System.IntPtr userData);

    /// <summary>
    /// Executes a Maestro Test Plan
    /// </summary>
    public class MaestroExecutor
    {
        /// <summary>
        /// Running statistics for a repeated duration: the total, minimum, maximum, mean, last
        /// value and count. Samples come in through Add, and the owner clears them with Reset.
        /// </summary>
        public class TimerData
        {
            /// <summary>
            /// Number of samples added since the last Reset; MeanTime divides by it, and Add treats
            /// 0 as meaning no sample has been seen yet.
            /// </summary>
            private int count = 0;
            private System.TimeSpan time = System.TimeSpan.Zero;
            private System.TimeSpan minTime = System.TimeSpan.Zero;
            private System.TimeSpan maxTime = System.TimeSpan.Zero;
            private System.TimeSpan lastTime = System.TimeSpan.Zero;

            /// <summary>
            /// Clears every statistic, so the next Add starts the minimum and maximum again from
            /// its own sample.
            /// </summary>
            internal void Reset()
            {
                time = System.TimeSpan.Zero;
                minTime = System.TimeSpan.Zero;
                maxTime = System.TimeSpan.Zero;
                lastTime = System.TimeSpan.Zero;
                count = 0;
            }

            /// <summary>
            /// Adds one sample. When count is 0 the first sample becomes both the minimum and the
            /// maximum, because the zero-initialised fields would otherwise hold a false minimum of
            /// zero. Example: adding 1 s, 2 s and 4 s gives Time 7 s, MinTime 1 s, MaxTime 4 s,
            /// LastTime 4 s and Count 3.
            /// </summary>
            internal void Add(System.TimeSpan t)
            {
                time += t;
                if (count == 0 || t < minTime)
                {
                    minTime = t;
                }
                if (count == 0 || t > maxTime)
                {
                    maxTime = t;
                }
                lastTime = t;
                ++count;
            }

            public System.TimeSpan Time { get { return time; } }
            public System.TimeSpan MinTime { get { return minTime; } }
            public System.TimeSpan MaxTime { get { return maxTime; } }
            /// <summary>
            /// The mean is the total ticks divided by count, using integer division, so any
            /// remainder tick is dropped. With no samples it returns zero instead of dividing by
            /// zero. Example: 7 s over 3 samples gives about 2.333 s.
            /// </summary>
            public System.TimeSpan MeanTime { get { return count > 0 ? new System.TimeSpan(time.Ticks / count) : System.TimeSpan.Zero; } }
            public System.TimeSpan LastTime { get { return lastTime; } }
            public int Count { get { return count; } }
        };

		/// <summary>
		/// Creates a Maestro executor, with no module digitizers/generators/runtime options assigned.
		/// </summary>
        public MaestroExecutor()
        {
            // The handle is set to zero before the call so that the native create fills it through
            // the ref parameter. A negative status throws MaestroException, since false means the
            // handle is not treated as an error log.
            sequencerHandle = System.IntPtr.Zero;
            ErrorCheck(Imports.afPtCore_Sequencer_Create(ref sequencerHandle), sequencerHandle, false);
        }

        /// <summary>
        /// Releases the native objects created by this instance.
        /// </summary>
        public void DestroyObject()
        {
            // Releases both native objects, including a test plan handle that is still zero if no
            // plan was ever loaded.
            Imports.afPtCore_DestroyObject(sequencerHandle);
            Imports.afPtCore_DestroyObject(testPlanHandle);
        }

        /// <summary>
        /// Assigns a digitizer to this executor.
        /// </summary>
        /// <param name="data">Module identification details.</param>
        public void AssignDigitizer(MaestroModuleData data)
        {
            // The module's FrequencyStandard and bool settings are converted to AFBOOL flags by
            // MaestroModuleData before the native call.
            ErrorCheck(Imports.afPtCore_Sequencer_AssignDigitizerByResource(sequencerHandle, data.ResourceString, data.InternalFrequencyStandard, data.TerminateFrequencyStandard), sequencerHandle, false);
        }

        /// <summary>
        /// Marks this executor as not digitizing.
        /// </summary>
        public void UnassignDigitizer()
        {
            ErrorCheck(Imports.afPtCore_Sequencer_UnassignDigitizer(sequencerHandle), sequencerHandle, false);
        }

        /// <summary>
        /// Assigns a generator to this executor.
        /// </summary>
        /// <param name="data">Module identification details.</param>
        public void AssignSigGen(MaestroModuleData data)
        {
            ErrorCheck(Imports.afPtCore_Sequencer_AssignSigGenByResource(sequencerHandle, data.ResourceString, data.InternalFrequencyStandard, data.TerminateFrequencyStandard), sequencerHandle, false);
        }

        /// <summary>
        /// Marks this executor as not sigloading.
        /// </summary>
        public void UnassignSigGen()
        {
            ErrorCheck(Imports.afPtCore_Sequencer_UnassignSigGen(sequencerHandle), sequencerHandle, false);
        }

        /// <summary>
        /// Installs a result writer for this executor, or removes the current one if the argument is null.
        /// </summary>
        /// <param name="dllName">DLL name.</param>
        /// <param name="resourceString">Resource string.</param>
        public void InstallResultWriter(string dllName, string resourceString)
        {
            // Only null uninstalls the writer. An empty string is not null, so it is passed to the
            // native install call as a DLL name.
            if (dllName == null)
            {
                ErrorCheck(Imports.afPtCore_Sequencer_UninstallResultWriter(sequencerHandle), sequencerHandle, false);
            }
            else
            {
                ErrorCheck(Imports.afPtCore_Sequencer_InstallResultWriter(sequencerHandle, dllName, resourceString), sequencerHandle, false);
            }
        }

        /// <summary>
        /// Configures stop-on-fault and retry behaviour.
        /// </summary>
        public void InitialiseStopOnFaultAndRetry(
            bool stopOnFaultEnabled,
            uint stopOnFaultCount,
            bool retryEnabled,
            uint retryCount,
            uint retryDelay,
            string retryControlDllName,
            string retryControlDllResourceString,
            bool suppressRetryAfterStopOnFault)
        {
            // The settings are applied one after another. An exception from any step leaves the
            // steps before it already applied on the sequencer.
            ErrorCheck(Imports.afPtCore_Sequencer_StopOnFault_Enabled_Set(sequencerHandle, stopOnFaultEnabled ? AFBOOL.True : AFBOOL.False), sequencerHandle, false);
            // The native threshold is one less than the caller's count. For example, a
            // stopOnFaultCount of 3 is sent as 2.
            uint count = stopOnFaultCount - 1;
            ErrorCheck(Imports.afPtCore_Sequencer_StopOnFault_Threshold_Set(sequencerHandle, count), sequencerHandle, false);
            // When retries are disabled, 0 is sent whatever retryCount holds.
            ErrorCheck(Imports.afPtCore_Sequencer_MaxRetries_Set(sequencerHandle, retryEnabled ? retryCount : 0), sequencerHandle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_RetryDelay_Set(sequencerHandle, retryDelay), sequencerHandle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_SuppressRetryAfterStopOnFault_Set(sequencerHandle, suppressRetryAfterStopOnFault ? AFBOOL.True : AFBOOL.False), sequencerHandle, false);
            // Unlike InstallResultWriter, both null and an empty string remove the retry control
            // here.
            if (string.IsNullOrEmpty(retryControlDllName))
            {
                ErrorCheck(Imports.afPtCore_Sequencer_UninstallRetryControl(sequencerHandle), sequencerHandle, false);
            }
            else
            {
                ErrorCheck(Imports.afPtCore_Sequencer_InstallRetryControl(sequencerHandle, retryControlDllName, retryControlDllResourceString), sequencerHandle, false);
            }
        }

        /// <summary>
        /// Turns on self cal for this executor, including a callback for self cal status indication.
        /// </summary>
        /// <param name="selfCalMode">Self cal mode.</param>
        /// <param name="tempDelta">Self cal temperature threshold.</param>
        /// <param name="callback">Self cal status indication callback.</param>
        /// <param name="callbackUserData">User-defined value passed to the callback.</param>
        public void InitialiseVstSelfCal(afPt_VstSelfCalMode_t selfCalMode, double tempDelta, VstSelfCalStatusCallback callback, System.IntPtr callbackUserData)
        {
            // The mode and temperature threshold are set before the status callback is installed;
            // an exception stops the later steps.
            ErrorCheck(Imports.afPtCore_Sequencer_VstSelfCal_Mode_Set(sequencerHandle, selfCalMode), sequencerHandle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_VstSelfCal_TempDelta_Set(sequencerHandle, tempDelta), sequencerHandle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_VstSelfCal_InstallStatusCallback(sequencerHandle, callback, callbackUserData), sequencerHandle, false);
        }

        /// <summary>
        /// Loads the test plan that will be executed.
        /// </summary>
        /// <param name="testPlanFileName">Full path of the test plan file.</param>
        public void LoadTestPlan(string testPlanFileName)
        {
            // Loads the plan without writing an output copy.
            LoadTestPlan(testPlanFileName, null);
        }

        /// <summary>
        /// Loads the test plan that will be executed.
        /// </summary>
        /// <param name="testPlanFileName">Full path of the test plan file.</param>
        /// <param name="outputFileName">Full path of the output file. null means no output file.</param>
        public void LoadTestPlan(string testPlanFileName, string outputFileName)
        {
            // Any previously loaded plan is released first, and its handle is zeroed so that a
            // failed load does not leave a stale handle behind.
            if (testPlanHandle != System.IntPtr.Zero)
            {
                Imports.afPtCore_DestroyObject(testPlanHandle);
                testPlanHandle = System.IntPtr.Zero;
            }
            System.IntPtr errorLogHandle = System.IntPtr.Zero;
            // The error log handle filled by the native call is passed with true, so a failure
            // throws MaestroErrorLogException carrying that log.
            ErrorCheck(Imports.afPtCore_TestPlan_CreateFromXml(testPlanFileName, ref testPlanHandle, ref errorLogHandle), errorLogHandle, true);
            if (outputFileName != null)
            {
                // Writes the freshly loaded plan back out to outputFileName. Errors here are
                // checked against the plan handle and so raise a plain MaestroException.
                ErrorCheck(Imports.afPtCore_TestPlan_WriteToXmlWithMode(testPlanHandle, outputFileName, 255u), testPlanHandle, false);
            }
        }

        /// <summary>
        /// Executes the loaded test plan.
        /// </summary>
        /// <param name="resetTimers">Whether to reset statistics.</param>
        public void RunTestPlan(bool resetTimers, MaestroDutManager dutManager)
        {
            // When resetTimers is false, this run's samples are added to the statistics of earlier
            // runs.
            if (resetTimers)
            {
                executionTime.Reset();
                dutControlTime.Reset();
                resultWritingTime.Reset();
            }
            startTime = System.DateTime.Now;
            // Cleared before the run, so only a value given to SetVstSelfCalTime after this point
            // and before the run finishes is subtracted from this run's execution time.
            vstSelfCalTime = System.TimeSpan.Zero;
            // Both native time-logging options are switched on before Execute so that the elapsed
            // times read after the run cover it.
            ErrorCheck(Imports.afPtCore_DutManager_DutControlTimeLoggingState_Set(dutManager.Handle, AFBOOL.True), dutManager.Handle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_ResultWritingTimeLoggingState_Set(sequencerHandle, AFBOOL.True), sequencerHandle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_Execute(sequencerHandle, testPlanHandle, dutManager.Handle), sequencerHandle, false);
            // Blocks until the sequencer finishes, which makes the timing below cover the whole
            // execution.
            ErrorCheck(Imports.afPtCore_Sequencer_WaitForExecutionToComplete(sequencerHandle), sequencerHandle, false);
            // Wall-clock duration minus self-cal time. Example: 10 s elapsed with 2 s reported
            // through SetVstSelfCalTime adds an 8 s sample.
            executionTime.Add(System.DateTime.Now - startTime - vstSelfCalTime);
            double dutControlSeconds = 0;
            double resultWritingSeconds = 0;
            // The native layer reports seconds as doubles, which are converted to TimeSpan samples
            // below.
            ErrorCheck(Imports.afPtCore_DutManager_ElapsedDutControlTime_Get(dutManager.Handle, ref dutControlSeconds), dutManager.Handle, false);
            ErrorCheck(Imports.afPtCore_Sequencer_ElapsedResultsWritingTime_Get(sequencerHandle, ref resultWritingSeconds), sequencerHandle, false);
            dutControlTime.Add(System.TimeSpan.FromSeconds(dutControlSeconds));
            resultWritingTime.Add(System.TimeSpan.FromSeconds(resultWritingSeconds));
        }

        /// <summary>
        /// Installs a progress monitoring callback.
        /// </summary>
        /// <param name="callback">Callback interface.</param>
        /// <param name="userData">User-defined data to be passed in to the callback.</param>
        public void InstallProgressCallback(ProgressCallback callback, System.IntPtr userData)
        {
            // The callback receives the done and total node counts along with userData.
            ErrorCheck(Imports.afPtCore_Sequencer_InstallProgressCallback(sequencerHandle, callback, userData), sequencerHandle, false);
        }

        /// <summary>
        /// Aborts the execution of the test plan.
        /// </summary>
        public void AbortExecution()
        {
            ErrorCheck(Imports.afPtCore_Sequencer_Abort(sequencerHandle), sequencerHandle, false);
        }

        /// <summary>
        /// Returns the executor's live accumulator rather than a copy, so later runs and resets
        /// change what the caller holds.
        /// </summary>
        public TimerData GetExecutionTime()
        {
            return executionTime;
        }

        public TimerData GetDutControlTime()
        {
            return dutControlTime;
        }

        public TimerData GetResultsWritingTime()
        {
            return resultWritingTime;
        }

        /// <summary>
        /// Walks down the test plan tree. Each entry in indexes selects a child of the node reached
        /// so far, and the callback is installed on the last node. With an empty list the callback
        /// goes on the test plan handle itself.
        /// </summary>
        public void InstallQAlignCallback(List<uint> indexes, afPtQAlign_DutAlignmentComplete_Callback_t callback, System.IntPtr userData, string resourceString)
        {
            List<System.IntPtr> nodes = new List<System.IntPtr>();
            try
            {
                System.IntPtr node = testPlanHandle;
                for (int i = 0; i < indexes.Count; ++i)
                {
                    ErrorCheck(Imports.afPtCore_TestPlan_GetTestNodeByIndex(node, indexes[i], ref node), node, false);
                    // Each intermediate node handle obtained by the walk is recorded so the
                    // finally block can release it, including when a later lookup or the install
                    // throws.
                    nodes.Add(node);
                }
                ErrorCheck(Imports.afPtQAlign_DutAlignmentCompleteCallback_Install(node, callback, userData, resourceString), node, false);
            }
            finally
            {
                // Only node handles obtained during the walk are released; testPlanHandle is not
                // in this list, so the plan stays loaded.
                foreach (System.IntPtr h in nodes)
                {
                    Imports.afPtCore_DestroyObject(h);
                }
            }
        }

        /// <summary>
        /// Stores the self-cal duration that RunTestPlan subtracts from the current run's execution
        /// time.
        /// </summary>
        public void SetVstSelfCalTime(System.TimeSpan time)
        {
            vstSelfCalTime = time;
        }

        /// <summary>
        /// Only negative status codes are treated as errors; zero and positive values return
        /// normally. A non-zero handle flagged as an error log produces MaestroErrorLogException
        /// with that handle, and this method does not release it. Every other failure, including
        /// any call with isErrorLogHandle false, throws MaestroException with the status alone.
        /// </summary>
        internal static void ErrorCheck(int status, System.IntPtr handle, bool isErrorLogHandle)
        {
            if (status < 0)
            {
                System.IntPtr errorLogHandle = System.IntPtr.Zero;
                if (isErrorLogHandle)
                {
                    errorLogHandle = handle;
                }
                if (errorLogHandle != System.IntPtr.Zero)
                {
                    try
                    {
                        throw new MaestroErrorLogException(status, errorLogHandle);
                    }
                    finally
                    {
                        if (!isErrorLogHandle)
                        {
                            Imports.afPtCore_DestroyObject(errorLogHandle);
                        }
                    }
                }
                else
                {
                    throw new MaestroException(status);
                }
            }
        }

        /// <summary>
        /// Created in the constructor and used by every sequencer call on this instance.
        /// </summary>
        private System.IntPtr sequencerHandle;
        /// <summary>
        /// Stays zero until LoadTestPlan succeeds, and is replaced on each later load.
        /// </summary>
        private System.IntPtr testPlanHandle = System.IntPtr.Zero;
        private System.DateTime startTime;
        /// <summary>
        /// Self-cal time to exclude from the current run, zeroed at the start of each RunTestPlan.
        /// </summary>
        private System.TimeSpan vstSelfCalTime;
        private TimerData executionTime = new TimerData();
        private TimerData dutControlTime = new TimerData();
        private TimerData resultWritingTime = new TimerData();
    }

    /// <summary>
    /// Caches the identification details for a PSU.
    /// </summary>
    public class MaestroPSUControl
    {
        /// <summary>
        /// Only stores the identifying strings. The native object is not created until Initialise
        /// or Handle is used.
        /// </summary>
        public MaestroPSUControl(string dllPath, string resourceString)
        {
            this.dllPath = dllPath;
            this.resourceString = resourceString;
        }

        /// <summary>
        /// The finalizer releases the native object if the owner never called DestroyObject.
        /// </summary>
        ~MaestroPSUControl()
        {
            DestroyObject();
        }

        /// <summary>
        /// Zeroes the handle after releasing it, so repeated calls do nothing more and a later
        /// Handle access creates a fresh object.
        /// </summary>
        public void DestroyObject()
        {
			if (handle != System.IntPtr.Zero)
			{
				Imports.afPtCore_DestroyObject(handle);
			}
			handle = System.IntPtr.Zero;
        }

        public void Initialise()
        {
            if (handle == System.IntPtr.Zero)
            {
                // A zero handle is passed to ErrorCheck, so a failed create throws a plain
                // MaestroException.
                MaestroExecutor.ErrorCheck(Imports.afPtCore_PSUControl_Create(dllPath, resourceString, ref handle), System.IntPtr.Zero, false);
            }
        }

        /// <summary>
        /// Reading the handle creates the native object on first use.
        /// </summary>
        public System.IntPtr Handle { get { Initialise(); return handle; } }

        /// <summary>
        /// Compares only the DLL path and resource string; whether either instance holds a native
        /// handle is not considered.
        /// </summary>
        public bool IsTheSame(MaestroPSUControl other)
        {
            if (other == null)
            {
                return false;
            }
            return dllPath == other.dllPath && resourceString == other.resourceString;
        }

        private string dllPath;
        private string resourceString;
        private System.IntPtr handle;
    }

    /// <summary>
    /// Caches the identification details for a DCC.
    /// </summary>
    public class MaestroDCC
    {
        /// <summary>
        /// Only stores the identifying strings; Initialise or Handle creates the native
        /// connection-control object later.
        /// </summary>
        public MaestroDCC(string dllPath, string resourceString)
        {
            this.dllPath = dllPath;
            this.resourceString = resourceString;
        }

        /// <summary>
        /// The finalizer releases the native object if DestroyObject was never called.
        /// </summary>
        ~MaestroDCC()
        {
            DestroyObject();
        }

        /// <summary>
        /// Zeroes the handle after releasing it, so calling this more than once releases nothing
        /// extra, and Handle can recreate the object.
        /// </summary>
        public void DestroyObject()
        {
            if (handle != System.IntPtr.Zero)
            {
                Imports.afPtCore_DestroyObject(handle);
            }
            handle = System.IntPtr.Zero;
        }

        public void Initialise()
        {
            if (handle == System.IntPtr.Zero)
            {
                // A failed create throws MaestroException with the status only.
                MaestroExecutor.ErrorCheck(Imports.afPtCore_ConnectionControl_Create(dllPath, resourceString, ref handle), System.IntPtr.Zero, false);
            }
        }

        /// <summary>
        /// The native object is created on first read.
        /// </summary>
        public System.IntPtr Handle { get { Initialise(); return handle; } }

        public bool IsTheSame(MaestroDCC other)
        {
            if (other == null)
            {
                return false;
            }
            return dllPath == other.dllPath && resourceString == other.resourceString;
        }

        /// <summary>
        /// Lets a caller test a DLL path and resource pair without building a second instance.
        /// </summary>
        public bool IsTheSame(string dllPath, string resourceString)
        {
            return this.dllPath == dllPath && this.resourceString == resourceString;
        }

        private string dllPath;
        private string resourceString;
        private System.IntPtr handle;
    }

    /// <summary>
    /// Caches the identification details for a digitizer or signal generator.
    /// </summary>
    public class MaestroModuleData
    {
        /// <summary>
        /// Holds the settings that AssignDigitizer and AssignSigGen pass to the native assign
        /// calls.
        /// </summary>
        public MaestroModuleData(string resourceString, FrequencyStandard frequencyStandard, bool terminateFrequencyStandard)
        {
            this.resourceString = resourceString;
            this.frequencyStandard = frequencyStandard;
            this.terminateFrequencyStandard = terminateFrequencyStandard;
        }

        public string ResourceString { get { return resourceString; } }
        public AFBOOL TerminateFrequencyStandard { get { return terminateFrequencyStandard ? AFBOOL.True : AFBOOL.False; } }
        /// <summary>
        /// True only for FrequencyStandard.Internal; every other value maps to AFBOOL.False.
        /// </summary>
        public AFBOOL InternalFrequencyStandard { get { return frequencyStandard == FrequencyStandard.Internal ? AFBOOL.True : AFBOOL.False; } }
        public bool IsTheSame(MaestroModuleData other)
        {
            if (other == null)
            {
                return false;
            }
            // Two instances match only when the resource string, termination flag and frequency
            // standard are all equal.
            return resourceString == other.resourceString && terminateFrequencyStandard == other.terminateFrequencyStandard && frequencyStandard == other.frequencyStandard;
        }

        private string resourceString;
        private FrequencyStandard frequencyStandard;
        private bool terminateFrequencyStandard;
    }
}
