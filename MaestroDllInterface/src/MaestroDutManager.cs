/*
 * Wraps a native DUT manager object built from a list of device definitions and from DCC,
 * power-supply and switch controllers that were built beforehand. Create builds the native object
 * once and registers each device; Initialise runs Create and then applies power and addressing
 * settings. InitComms and CloseComms bracket communication, and DestroyObject closes comms before
 * releasing the handle. IsTheSame lets a caller decide whether an existing manager can be reused
 * for a new configuration: controllers must be the very same instances, devices must match
 * structurally, and an invalidated manager never matches.
 */
using System;
using System.Collections.Generic;
using Fenmenia.PXI.Maestro.UI.Common;

namespace MaestroDllInterface
{
    public class MaestroDutManager
    {
        private string dllPath;
        private DutDefinition[] duts;
        private MaestroPSUControl psuControl;
        private MaestroSwitchControl switchControl;
        private MaestroDCC dcc;
        /// <summary>
        /// IntPtr.Zero until Create runs; Handle returns the field as is, so reading it before
        /// Initialise gives IntPtr.Zero.
        /// </summary>
        private IntPtr handle;
        private bool created;
        private bool commsInitialised;
        /// <summary>
        /// Set when a controller is unassigned and never cleared in this class, which excludes the
        /// manager from reuse through IsTheSame from then on.
        /// </summary>
        private bool invalidated;

        public MaestroDutManager(string dllPath, DutDefinition[] duts, MaestroPSUControl psuControl, MaestroDCC dcc, MaestroSwitchControl switchControl)
        {
            this.dllPath = dllPath;
            this.duts = duts;
            this.psuControl = psuControl;
            this.dcc = dcc;
            this.switchControl = switchControl;
        }

        /// <summary>
        /// Guarded by created, so repeated Initialise calls reuse the same native object. The DCC
        /// is required because dcc.Handle is read unconditionally, while the PSU and switch
        /// controllers are optional. Each device gets dutIndex in definition order; for example,
        /// the third DUT gets index 2 for its PSU and DUT id settings.
        /// </summary>
        private void Create()
        {
            if (created)
            {
                return;
            }
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_Create(ref handle), IntPtr.Zero, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_DeviceDllPath_Set(handle, dllPath), handle, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_AssignDeviceConnectionCtrlByInstance(handle, dcc.Handle), handle, false);
            if (psuControl != null)
            {
                MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_AssignPSUControlByInstance(handle, psuControl.Handle), handle, false);
            }
            if (switchControl != null)
            {
                MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_AssignSwitchControlByInstance(handle, switchControl.Handle), handle, false);
            }
            int dutIndex = 0;
            foreach (DutDefinition dut in duts)
            {
                List<int> dccPortIndex = new List<int>();
                List<string> dccPortName = new List<string>();
                List<int> devicePortIndex = new List<int>();
                List<afPt_DevicePortType_t> devicePortType = new List<afPt_DevicePortType_t>();
                // All ports of one device must use DCC indexes or all must use names, because the
                // native call takes only one of the two arrays. The first port fixes the mode, and
                // any later port of the other kind throws ApplicationException. The check is per
                // device, so different devices may use different modes.
                foreach (DutDefinition.PortDefinition j in dut.Ports)
                {
                    if (j.UseDccPortName)
                    {
                        if (dccPortIndex.Count > 0)
                        {
                            throw new ApplicationException("Cannot mix DCC Port Indexes and Names");
                        }
                        dccPortName.Add(j.DccPortName);
                    }
                    else
                    {
                        if (dccPortName.Count > 0)
                        {
                            throw new ApplicationException("Cannot mix DCC Port Indexes and Names");
                        }
                        dccPortIndex.Add(j.DccPortIndex);
                    }
                    devicePortIndex.Add(j.DevicePortIndex);
                    devicePortType.Add(j.DevicePortType);
                }

                // A device with no ports leaves both lists empty and takes the by-name branch with
                // numPorts 0.
                if (dccPortIndex.Count > 0)
                {
                    MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_CreateMultiPortDeviceOnPortsByIndex(handle, devicePortIndex.Count, dccPortIndex.ToArray(), devicePortIndex.ToArray(), devicePortType.ToArray(), dut.ResourceString), handle, false);
                }
                else
                {
                    MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_CreateMultiPortDeviceOnPortsByName(handle, devicePortIndex.Count, dccPortName.ToArray(), devicePortIndex.ToArray(), devicePortType.ToArray(), dut.ResourceString), handle, false);
                }

                MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_PSUIndex_Set(handle, dutIndex, dut.PsuId), handle, false);
                MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_DutId_Set(handle, dutIndex, dut.DutId), handle, false);

                dutIndex++;
            }
            created = true;
        }

        /// <summary>
        /// Create runs first, so the settings below always apply to a live handle. The int
        /// arguments are cast to uint, so a negative value such as -1 reaches native code as
        /// 4294967295.
        /// </summary>
        public void Initialise(bool autoPsuControl, int powerOnDelay, int commsRetryCount, int commsRetryDelay, afPt_DccCtrlExtAddrSource_t dccExtAddressSource)
        {
            Create();
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_DccListModeAddressSource_Set(handle, dccExtAddressSource), handle, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_AutoPSUControlState_Set(handle, autoPsuControl ? AFBOOL.True : AFBOOL.False), handle, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_PSUOnDelay_Set(handle, (uint)powerOnDelay), handle, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_PSUOnCommsRetryCount_Set(handle, (uint)commsRetryCount), handle, false);
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_PSUOnCommsRetryDelay_Set(handle, (uint)commsRetryDelay), handle, false);
        }

        /// <summary>
        /// A second call closes the open session first, so comms are reopened rather than
        /// initialised twice. commsInitialised is set only after ErrorCheck returns.
        /// </summary>
        public void InitComms()
        {
            if (commsInitialised)
            {
                CloseComms();
            }
            MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_InitComms(handle), handle, false);
            commsInitialised = true;
        }

        /// <summary>
        /// The finally clears commsInitialised even if the close fails, so a later InitComms does
        /// not try to close again.
        /// </summary>
        public void CloseComms()
        {
            if (commsInitialised)
            {
                try
                {
                    MaestroExecutor.ErrorCheck(Imports.afPtCore_DutManager_CloseComms(handle), handle, false);
                }
                finally
                {
                    commsInitialised = false;
                }
            }
        }

        /// <summary>
        /// Errors from closing are swallowed, so the handle still reaches afPtCore_DestroyObject.
        /// </summary>
        public void DestroyObject()
        {
            try
            {
                CloseComms();
            }
            catch
            {
                //ignored
            }
            finally
            {
                Imports.afPtCore_DestroyObject(handle);
            }
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        /// <summary>
        /// Controllers compare by reference because the native manager was given their handles; an
        /// equal but separate MaestroPSUControl was never assigned to this native object.
        /// </summary>
        public bool IsTheSame(MaestroDutManager other)
        {
            if (other == null)
            {
                return false;
            }
            return
                !invalidated &&
                !other.invalidated &&
                dllPath == other.dllPath &&
                DutsEqual(duts, other.duts) &&
                ReferenceEquals(psuControl, other.psuControl) &&
                ReferenceEquals(dcc, other.dcc) &&
                ReferenceEquals(switchControl, other.switchControl);
        }

        /// <summary>
        /// Comparison tolerates null arrays, is order-sensitive and pairwise, and delegates each
        /// element to DutDefinition.IsTheSame.
        /// </summary>
        private bool DutsEqual(DutDefinition[] duts1, DutDefinition[] duts2)
        {
            if (duts1 == null && duts2 == null)
            {
                return true;
            }
            if (duts1 == null || duts2 == null)
            {
                return false;
            }
            if (duts1.Length != duts2.Length)
            {
                return false;
            }
            for (int i = 0; i < duts1.Length; i++)
            {
                if (!duts1[i].IsTheSame(duts2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Detaches the PSU controller in native code by passing IntPtr.Zero, then marks this
        /// manager as not reusable.
        /// </summary>
        public void InvalidatePSUControl()
        {
            Imports.afPtCore_DutManager_UnassignPSUControl(handle, IntPtr.Zero);
            invalidated = true;
        }

        public void InvalidateSwitchControl()
        {
            Imports.afPtCore_DutManager_UnassignSwitchControl(handle, IntPtr.Zero);
            invalidated = true;
        }
    }
}
